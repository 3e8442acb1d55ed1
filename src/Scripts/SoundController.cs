/*
 * Mixes every sound in a Unity scene through one array of AudioSources, where each sound is
 * addressed by its integer index into Audio. Awake registers the component in Globals and
 * allocates parallel per-index arrays for base volume, settings-scaled volume, current multiplier,
 * and fade, pause and pitch state, so Awake must run before any other call. The play methods set a
 * source's volume from AdjustedBaseVol times a multiplier, and AdjustVolAll recomputes that from
 * the player's settings. Coroutines run fades, pitch glides, random pitch wobble and voice chatter
 * that pauses at punctuation. Flags such as StopFading and StopPitchChanging let a newer call
 * cancel a coroutine already running on the same index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using UnityEngine;

public class SoundController : MonoBehaviour{

    /// <summary>
    /// These values are stored per index in AudioType. AdjustVolAll has no case for BUTTON_CLICK,
    /// so a source of that type gets only the master volume.
    /// </summary>
    public static class AUDIO_TYPES
    {
        public const int EFFECTS = 0;
        public const int MUSIC = 1;
        public const int BUTTON_CLICK = 2;
        public const int VOICES = 3;
    }

    // Index of a sound in Audio (Consts.SOUNDS).
    public static class SND
    {
        public const int MUSIC_LEVEL_05_SHIP = Consts.SOUNDS.MUSIC_MENU;
        public const int LOOP_TELEPORT_UP = Consts.SOUNDS.TELEPORT_START;
        public const int LOOP_TELEPORT_COMPLETE = Consts.SOUNDS.TELEPORT_END;
        public const int LOOP_TELEPORT_DOWN = Consts.SOUNDS.MUSIC_AI;
        public const int LOOP_DEATH = Consts.SOUNDS.TELEPORT_DEATH;
    }

    public enum SOUNDS
    {
        UI_SELECT_2 = Consts.SOUNDS.UI_CLICK
    }

    public static class GameSounds
    {
        public const int NEWMSG_ALERT = Consts.SOUNDS.NEW_MESSAGE;
    }

    /// <summary>
    /// Audio and AudioType are parallel. AudioType must be at least as long as Audio, because
    /// AdjustVolAll and the pause methods index it for every non-null source.
    /// </summary>
    public AudioSource[] Audio;
    public int[] AudioType;
    /// <summary>
    /// When set, the PlaySound overloads that check it return before playing anything.
    /// PlaySoundForce bypasses it.
    /// </summary>
    public bool NoSounds;
    /// <summary>
    /// Set by MusicStart when a MUSIC-type index is played. It stays -1 until then.
    /// </summary>
    public int CurrMusic = -1;
    public float LastMusicChangeTime;

    /// <summary>
    /// Holds the inspector volume captured in Awake. Nothing here changes it later, so every
    /// recomputed volume is scaled from it.
    /// </summary>
    private float[] BaseVol;
    private float[] AdjustedBaseVol; // the multipled vol
    private float[] CurrVolAdj;      // what vol we are swtiching to
    /// <summary>
    /// FadeOut sets Fading and FadeOutCO clears it. Setting StopFading makes a running FadeOutCO
    /// quit without stopping the source or touching its volume.
    /// </summary>
    private bool[] Fading;
    private bool[] StopFading;
    private bool[] Paused;
    private float[] DefaultPitch;
    /// <summary>
    /// Counts overlapping requests made through PlaySound(int, bool). StopSound stops the source
    /// only when the count falls to zero.
    /// </summary>
    private int[] MultiPlay;
    /// <summary>
    /// These two arrays allow one ChangePitchCO per index: a new glide raises StopPitchChanging
    /// until the old one clears PitchChanging.
    /// </summary>
    private bool[] PitchChanging;
    private bool[] StopPitchChanging;
    /// <summary>
    /// Only one chatter runs at a time, whatever its index. These flags are shared across all
    /// sources.
    /// </summary>
    private bool isChatting = false;
    private bool isChattingPause = false;
    private bool stopChat = false;
    /// <summary>
    /// A single flag shared by every ChangePitchRandomCO, so StopPitchRandom ends all running
    /// wobbles at once.
    /// </summary>
    private bool stopPitchChange = false;



    /// <summary>
    /// Null slots are skipped, which leaves their entries at zero. CurrVolAdj starts at 1, so full
    /// volume is the default.
    /// </summary>
    void Awake(){

        Globals.SoundController = this;
        BaseVol = new float[Audio.Length];
        Fading = new bool[Audio.Length];
        StopFading = new bool[Audio.Length];
        Paused = new bool[Audio.Length];
        AdjustedBaseVol = new float[Audio.Length];
        CurrVolAdj = new float[Audio.Length];
        DefaultPitch = new float[Audio.Length];
        MultiPlay = new int[Audio.Length];
        PitchChanging = new bool[Audio.Length];
        StopPitchChanging = new bool[Audio.Length];

        for (int i = 0; i < Audio.Length; i++) {
            if (Audio[i] != null) {
                BaseVol[i] = Audio[i].volume;
                DefaultPitch[i] = Audio[i].pitch;
                AdjustedBaseVol[i] = BaseVol[i];
                CurrVolAdj[i] = 1f;
            }
        }
    }

    /// <summary>
    /// Sets each source to BaseVol × settings multiplier × CurrVolAdj. For example, BaseVol 0.8
    /// with master 0.5, music 0.5 and a paused-game CurrVolAdj of 0.3 gives a volume of 0.06 and an
    /// AdjustedBaseVol of 0.2. Keeping CurrVolAdj out of AdjustedBaseVol lets later play calls
    /// apply their own multiplier.
    /// </summary>
    public void AdjustVolAll() {
        for (int i = 0; i < Audio.Length; i++) {
            if (Audio[i] != null) {
                float multiplier = Globals.DataStoreGeneral.Settings.AudioVolMaster;
                switch (AudioType[i]) {
                    case AUDIO_TYPES.EFFECTS:
                        // Index 9 uses the button-click setting only when that setting differs
                        // from 1. Otherwise it drops through to the mining check and then to the
                        // effects volume.
                        if (Globals.DataStoreGeneral.Settings.AudioVolButtonClick != 1f && i == 9) {
                            multiplier *= Globals.DataStoreGeneral.Settings.AudioVolButtonClick;
                        } else if (Globals.DataStoreGeneral.Settings.AudioVolMining != 1f && (i == 26 || i == 107 || i == 108 || i == 109 || i == 110)) {
                            multiplier *= Globals.DataStoreGeneral.Settings.AudioVolMining;
                        } else {
                            multiplier *= Globals.DataStoreGeneral.Settings.AudioVolEffects;
                        }
           
                        break;
                    case AUDIO_TYPES.MUSIC:
                        multiplier *= Globals.DataStoreGeneral.Settings.AudioVolMusic;
                        break;
                    case AUDIO_TYPES.VOICES:
                        multiplier *= Globals.DataStoreGeneral.Settings.AudioVolVoices;
                        break;
                }
                Audio[i].volume = BaseVol[i] * multiplier * CurrVolAdj[i];
                AdjustedBaseVol[i] = BaseVol[i] * multiplier;
            }
        }
    }

    /// <summary>
    /// A source started by a plain PlaySound has a count of 0. That count goes to -1, so the sound
    /// stops and the count is reset to 0.
    /// </summary>
    public void StopSound(int s) {
        MultiPlay[s]--;
        if (MultiPlay[s] <= 0) {
            Audio[s].Stop();
            MultiPlay[s] = 0;
        }
    }

    public bool IsPlaying(int s) {
        return Audio[s].isPlaying;
    }

    public void ResetPitch(int s) {
        Audio[s].pitch = DefaultPitch[s];
    }

    /// <summary>
    /// This also changes DefaultPitch, so later ResetPitch and ChangePitch calls use the new value
    /// as their base.
    /// </summary>
    public void SetPitch(int s, float pitch) {
        Audio[s].pitch = pitch;
        DefaultPitch[s] = pitch;
    }

    public void ChangePitchRandom(int s) {
        StartCoroutine(ChangePitchRandomCO(s));
    }

    public void StopPitchRandom() {
        stopPitchChange = true;
    }

    /// <summary>
    /// Each segment picks a target pitch in 0.8–1.2 and a hold time of 0–1 s. The lerp value rises
    /// by 2 per unscaled second, so it reaches the target in 0.5 s. It then becomes 2, which
    /// freezes the pitch until the hold time runs out and a new segment starts. The loop ends when
    /// the source stops or stopPitchChange is set.
    /// </summary>
    IEnumerator ChangePitchRandomCO(int s) {
        float pitchDur = -1;
        float pitchStart = -1;
        float lerp = 0;
        float lerpFrom = 0;
        float lerpTo = 0;
        stopPitchChange = false;

        while (Audio[s].isPlaying && !stopPitchChange) {
            if (pitchDur == -1) {
                lerp = 0f;
                lerpFrom = Audio[s].pitch;
                lerpTo = UnityEngine.Random.Range(0.8f, 1.2f);
                pitchDur = UnityEngine.Random.Range(0f, 1f);
                pitchStart = Time.unscaledTime;
            }
            if (Time.unscaledTime - pitchStart > pitchDur) {
                pitchDur = -1;
            }

            if (lerp != 2) {
                Audio[s].pitch = Mathf.Lerp(lerpFrom, lerpTo, lerp);
                // adjust the particles for the teleporters. THis gets called here becasue I dont know how to do you a call back for this code
                Globals.GUIController.VaryTeleporterParticleSpeed(Audio[s].pitch);
                if (lerp == 1) {
                    lerp = 2f;
                } else {
                    lerp += Time.unscaledDeltaTime * 2f;
                    if (lerp > 1) {
                        lerp = 1;
                    }
                }
            }

            yield return null;
        }

        // On exit, music runs at pitch 2 while boosts are active, and every other case returns to
        // DefaultPitch.
        if (AudioType[s] == AUDIO_TYPES.MUSIC && Globals.PlayerController.PlayerInfo.IsBoostsActive()) {
            Audio[s].pitch = 2f;
        } else {
            Audio[s].pitch = DefaultPitch[s];
        }

        stopPitchChange = false;
    }

    public void ChangePitch(int s, float multiplier) {

        StartCoroutine(ChangePitchCO(s, multiplier));
    }

    /// <summary>
    /// First waits, frame by frame, for any earlier glide on this index to see StopPitchChanging
    /// and finish. It then moves the pitch 1 unit per scaled second toward DefaultPitch ×
    /// multiplier. With a default of 1, a multiplier of 1.5 and a current pitch of 1, the glide
    /// takes 0.5 s of game time. Because it uses Time.deltaTime, the glide halts while timeScale is
    /// 0.
    /// </summary>
    IEnumerator ChangePitchCO(int s, float multiplier) {

        while (PitchChanging[s]) {
            StopPitchChanging[s] = true;
            yield return null;
        }

        StopPitchChanging[s] = false;
        PitchChanging[s] = true;

        float pitchToGoTo = DefaultPitch[s] * multiplier;

        int dir = 1;
        if (pitchToGoTo < Audio[s].pitch) {
            dir = -1;
        }

        while (((dir == 1 && Audio[s].pitch < pitchToGoTo) || (dir == -1 && Audio[s].pitch > pitchToGoTo)) && !StopPitchChanging[s]) {
            Audio[s].pitch += Time.deltaTime * dir;

            if (dir == 1) {
                if (Audio[s].pitch > pitchToGoTo) {
                    Audio[s].pitch = pitchToGoTo;
                }
            } else {
                if (Audio[s].pitch < pitchToGoTo) {
                    Audio[s].pitch = pitchToGoTo;
                }
            }

            yield return null;
        }

        // A cancelled glide leaves the pitch where it stopped, for the next glide to start from.
        if (!StopPitchChanging[s]) {
            Audio[s].pitch = pitchToGoTo;
        }
        
        PitchChanging[s] = false;
    }

    /// <summary>
    /// Only MUSIC-type indices update the current-track record.
    /// </summary>
    void MusicStart(int s) {
        if (AudioType[s] == AUDIO_TYPES.MUSIC) {
            CurrMusic = s;
            LastMusicChangeTime = Time.time;
        }
    }

    public void PlaySoundFadeInFirst(int s, float speed) {
        StartCoroutine(PlaySoundFadeInFirstCO(s, speed));
    }

    /// <summary>
    /// Waits five frames before the fade-in starts.
    /// </summary>
    IEnumerator PlaySoundFadeInFirstCO(int s, float speed) {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        MusicStart(s);
        StartCoroutine(PlaySoundFadeInCO(s, speed));
    }

    public void PlaySoundFadeIn(int s, float speed) {
        MusicStart(s);
        StartCoroutine(PlaySoundFadeInCO(s, speed));
    }

    /// <summary>
    /// If a fade-out is running, this cancels it, pauses, and waits one frame so FadeOutCO can
    /// exit. It then resumes from that volume, or from 0 otherwise, and rises at speed per unscaled
    /// second. The loop also ends as soon as Fading is set, and the last line then sets the full
    /// target.
    /// </summary>
    IEnumerator PlaySoundFadeInCO(int s, float speed) {

        float vol = 0;
        if (Fading[s]) {
            StopFading[s] = true;
            Audio[s].Pause();
            yield return null;
            vol = Audio[s].volume; // this is for when the old fade is pushed aside on a music track
        }

        Audio[s].volume = vol;
        CurrVolAdj[s] = 1;
        Audio[s].Play();

        while (Audio[s].volume < AdjustedBaseVol[s] * CurrVolAdj[s] && !Fading[s]) {
            Audio[s].volume += Time.unscaledDeltaTime * speed;

            if (Audio[s].volume > AdjustedBaseVol[s]) {
                Audio[s].volume = AdjustedBaseVol[s];
            }
            yield return null;
        }

        Audio[s].volume = AdjustedBaseVol[s] * CurrVolAdj[s];

    }

    /// <summary>
    /// Clears NoSounds for one call and then restores it.
    /// </summary>
    public void PlaySoundForce(int s) {
        bool temp = NoSounds;
        NoSounds = false;
        PlaySound(s);
        NoSounds = temp;
    }

    public void StopChat() {
        if (isChatting) {
            stopChat = true;
        }
    }

    public bool IsChatting() {
        return isChatting;
    }

    public bool IsChattingPause() {
        return isChattingPause;
    }

    /// <summary>
    /// Asks any running chatter to stop. The new coroutine waits until the old one clears
    /// isChatting before it begins.
    /// </summary>
    public void PlaySoundChatter(int s, string msg) {

        if (isChatting) {
            stopChat = true;
        }

        StartCoroutine(PlaySoundChatterCO(s, msg));

    }

    IEnumerator PlaySoundChatterCO(int s, string msg) {

        while (isChatting) {
            yield return null;
        }

        isChatting = true;
        isChattingPause = false;
        // This is the loudness below which a pause may start. Indices 153 and 154 use lower
        // thresholds.
        float noSound = 0.1f;
        if (s == 153) {
            noSound = 0.001f;
        }
        if (s == 154) {
            noSound = 0.007f;
        }

        PlaySoundForce(s);
        // Starts at a random point in the clip so repeated lines don't begin identically.
        Audio[s].time = UnityEngine.Random.Range(0f, Audio[s].clip.length);

        List<float> pauses = new List<float>();
        List<int> pausesType = new List<int>(); 
        int lastPause = 0;
        // The cleanup collapses ellipses, drops one trailing quote and then one trailing period,
        // and strips tags. Only spoken characters are left to count.
        string textToCount = msg; // remove stuff that isn't said
        textToCount = textToCount.Replace("...", ".");
        if (textToCount.Substring(textToCount.Length - 1, 1) == "\"") {
            textToCount = textToCount.Substring(0, textToCount.Length - 1);
        }
        if (textToCount.Substring(textToCount.Length - 1, 1) == ".") {
            textToCount = textToCount.Substring(0, textToCount.Length - 1);
        }
        textToCount = Regex.Replace(textToCount, "<.*?>", string.Empty);

        // Splits the text into segments. Each ., ! or ? ends a long-pause segment (type 0), each
        // comma ends a short one (type 1), and the remainder becomes the final segment (type 99).
        // For example, "Hi, there." becomes "Hi, there", which gives a 2-character segment of type
        // 1 and a 6-character segment of type 99.
        for (int i = 0; i < textToCount.Length; i++) {
            string pause = textToCount.Substring(i, 1);

            if (pause == "!" || pause == "?" || pause == ".") {
                pauses.Add(i - lastPause);
                pausesType.Add(0);
                lastPause = i + 1;
            }
            if (pause == ",") {
                pauses.Add(i - lastPause);
                pausesType.Add(1);
                lastPause = i + 1;
            }
        }
        pauses.Add(textToCount.Length - lastPause);
        pausesType.Add(99);

        int pos = 0;

        while (true) {
            float dur = 0f;
            // Each segment plays for 0.045 s per character, so the example runs 0.09 s, pauses,
            // then runs 0.27 s.
            while (dur < pauses[pos] * 0.045f && !stopChat) {
                yield return null;
                dur += Time.unscaledDeltaTime;
                
            }

            if (pausesType[pos] == 99) {
                break;
            }

            dur = 0f;
            // Waits until the clip at its current position falls below the threshold, so the pause
            // starts on a quiet stretch.
            while (getChatLoundness(s) > noSound && !stopChat) { // waiting for chat to finish
                yield return null;
            }
            Audio[s].Pause();
            isChattingPause = true;

            float pauseTime = 0;
            switch (pausesType[pos]) {
                case 0: // big pause
                    pauseTime = 0.45f;
                    break;
                case 1: // little pause
                    pauseTime = 0.3f;
                    break;
            }

            // The pause uses unscaled time, so it still runs while the game is paused.
            while (dur < pauseTime && !stopChat) {
                dur += Time.unscaledDeltaTime;
                yield return null;
            }

            Audio[s].UnPause();
            isChattingPause = false;
            pos++;
        }

        while (getChatLoundness(s) > noSound && !stopChat) { // waiting for chat to finish after all the pauses
            yield return null;
        }
        // Clearing both flags lets a queued PlaySoundChatterCO begin.
        Audio[s].Stop();
        isChatting = false;
        stopChat = false;

    }

    /// <summary>
    /// The 1024-sample buffer is reused on every call. Loudness is the mean absolute sample value
    /// read from the clip at the source's current sample position.
    /// </summary>
    private float[] clipSampleData = new float[1024];
    float getChatLoundness(int s) {
        float clipLoudness = 0;
        Audio[s].clip.GetData(clipSampleData, Audio[s].timeSamples);

        foreach (var sample in clipSampleData) {
            clipLoudness += Mathf.Abs(sample);
        }
        clipLoudness /= (int)clipSampleData.Length;

        return clipLoudness;
    }
    
    /// <summary>
    /// Plays only when the count is 0 and, if notIfAlreadyPlaying is set, the source is silent, yet
    /// the count always increments. Three stacked explosions give one Play and a count of 3, so
    /// they need three StopSound calls.
    /// </summary>
    public void PlaySound(int s, bool notIfAlreadyPlaying) { // continue to multi stack sounds (used to play explosions)
        if (MultiPlay[s] == 0) {
            if (!notIfAlreadyPlaying || !IsPlaying(s)) {
                PlaySound(s);
            }
        }
        MultiPlay[s]++;
    }

    public void PlaySoundStartPos(int s, float startPos) {
        PlaySound(s);
        // The start position is set after Play, and it is still set even when NoSounds made
        // PlaySound return early.
        Audio[s].time = startPos;
    }

    /// <summary>
    /// Cancels any fade on this index, restores the full adjusted volume and restarts the clip from
    /// the beginning.
    /// </summary>
    public void PlaySound(int s) {
        if (NoSounds) { return; }

        MusicStart(s);
        if (Fading[s]) {
            StopFading[s] = true;
        }
        Audio[s].volume = AdjustedBaseVol[s];
        CurrVolAdj[s] = 1;
        Audio[s].Play();
    }

    public void PlaySound(int s, float volAdj) {
        if (NoSounds) { return; }

        MusicStart(s);
        if (Fading[s]) {
            StopFading[s] = true;
        }
        Audio[s].volume = AdjustedBaseVol[s] * volAdj;
        CurrVolAdj[s] = volAdj;
        Audio[s].Play();
    }

    /// <summary>
    /// Pass-through to PlaySound; MonitorPlayFinish then fires the callback once the source stops
    /// playing.
    /// </summary>
    public void PlaySound(int s, Action callbackOnFinish) {
        PlaySound(s);
        StartCoroutine(MonitorPlayFinish(s, callbackOnFinish));
    }

    /// <summary>
    /// Starts at volume 0 and fades up through FadeInCO, which calls back when the target is
    /// reached.
    /// </summary>
    public void PlaySound(int s, float speed, Action callback) { // starts at zero and fades in
        if (NoSounds) { return; }

        MusicStart(s);
        if (Fading[s]) {
            StopFading[s] = true;
        }
        Audio[s].volume = 0;
        CurrVolAdj[s] = 1;
        Audio[s].Play();
        StartCoroutine(FadeInCO(s, speed, callback));
    }

    /// <summary>
    /// Within 5 units of the player the volume is full. Beyond that the multiplier is 1 − (distance
    /// − 6) / (screenVisX − 6), so screenVisX 20 and distance 13 give 0.5. An off-screen source
    /// still plays, but at volume 0.
    /// </summary>
    public void PlaySound(int s, Vector2 position, float onScreenBoarder) { // determines volume based on distance to player and if on screen at all.
        if (NoSounds) { return; }

        MusicStart(s);
        float multiplier = 1;

        float distance = Math.Abs(Vector2.Distance(Globals.PlayerController.PlayerInfo.TheBody.transform.position, position));
        if (Globals.Blocks.IsOnScreen(position, onScreenBoarder)) {
            if (distance > 5f) {
                int levelPlayableDist = Globals.LevelController.CurrInfo.screenVisX - 6;
                float relativeDist = distance - 6f;
                multiplier = 1 - (relativeDist/ levelPlayableDist);
            }
        } else {
            multiplier = 0;
        }
        
        PlaySound(s, multiplier);
    }

    /// <summary>
    /// A paused AudioSource reports isPlaying as false, so pausing the source also triggers the
    /// callback.
    /// </summary>
    IEnumerator MonitorPlayFinish(int s, Action callback) {
        while (Audio[s].isPlaying) {
            yield return null;
        }
        callback();
    }

    public float GetLength(int s) {
        return Audio[s].clip.length;
    }

    public float GetCurrentVol(int s) {
        return Audio[s].volume;
    }

    /// <summary>
    /// A multiplier of 1 restores the adjusted base. Any other value scales the current volume, so
    /// two calls with 0.5 leave a quarter of the earlier level while CurrVolAdj records 0.5.
    /// </summary>
    public void ChangeVol(int s, float multiplier) {
        if (multiplier == 1) {
            Audio[s].volume = AdjustedBaseVol[s];
        } else {
            Audio[s].volume *= multiplier;
        }
        CurrVolAdj[s] = multiplier;
    }

    /// <summary>
    /// Scales from AdjustedBaseVol rather than the current volume, so repeated calls don't
    /// compound.
    /// </summary>
    public void ChangeVolAbsolute(int s, float multiplier) {
        Audio[s].volume = AdjustedBaseVol[s] * multiplier;
        CurrVolAdj[s] = multiplier;
    }

    /// <summary>
    /// Raises the volume at speed per unscaled second, then sets the exact target and runs the
    /// callback if one was given.
    /// </summary>
    IEnumerator FadeInCO(int s, float speed, Action callback) {
        while (Audio[s].volume < AdjustedBaseVol[s] * CurrVolAdj[s]) {
            Audio[s].volume += Time.unscaledDeltaTime * speed;

            if (Audio[s].volume > AdjustedBaseVol[s]) {
                Audio[s].volume = AdjustedBaseVol[s];
            }
            yield return null;
        }

        Audio[s].volume = AdjustedBaseVol[s] * CurrVolAdj[s];
        if (callback != null) {
            callback();
        }
    }


    /// <summary>
    /// Fading is set before the coroutine starts, so a play call in the same frame already sees it
    /// and can cancel the fade.
    /// </summary>
    public void FadeOut(int s, float speed = 0.25f, Action callback = null, bool pause = false) {
        Fading[s] = true;
        StartCoroutine(FadeOutCO(s, speed, callback, pause));
    }

    /// <summary>
    /// A volume of 0.6 at speed 0.25 takes 2.4 s to reach 0. When the fade completes, the source is
    /// stopped or paused and its volume restored. When it is cancelled, the volume is left for the
    /// caller. Both paths clear the flags and run the callback.
    /// </summary>
    IEnumerator FadeOutCO(int s, float speed, Action callback, bool pause) {
        float origVol = Audio[s].volume; // do this to make sure multiple stacked fades dont permanently fade the sounds out
        while (Audio[s].volume > 0 && !StopFading[s]) {
            Audio[s].volume -= Time.unscaledDeltaTime * speed;
            yield return null;
        }

        if (!StopFading[s]) {
            if (pause) {
                Audio[s].Pause();
            } else {
                Audio[s].Stop();
                MultiPlay[s] = 0;
            }
            Audio[s].volume = origVol;
        }
        Paused[s] = false;
        Fading[s] = false;
        StopFading[s] = false;
        if (callback != null) {
            callback();
        }
    }



    /// <summary>
    /// Music is ducked to 30% and keeps playing. Other sources that are playing are paused, except
    /// the one named UI_Click.
    /// </summary>
    public void GamePause() {

        for (int i = 0; i < Audio.Length; i++) {
            if (Audio[i] != null) {
                if (AudioType[i] == AUDIO_TYPES.MUSIC) {
                    Audio[i].volume *= 0.3f;
                    CurrVolAdj[i] = 0.3f;
                } else {
                    if (Audio[i].name != "UI_Click" && Audio[i].isPlaying) {
                        Audio[i].Pause();
                        Paused[i] = true;
                    }
                }
            }
        }
        Globals.EnemyController.SoundGamePause();
    }

    public void UnPauseSound(int s) {
        if (Paused[s]) {
            Audio[s].UnPause();
            Paused[s] = false;
        }
    }

    public bool IsSoundPaused(int s) {
        return Paused[s];
    }

    public void GameUnPause() {
        for (int i = 0; i < Audio.Length; i++) {
            if (Audio[i] != null) {
                if (AudioType[i] == AUDIO_TYPES.MUSIC) {
                    // Dividing by 0.3 undoes the ducking that GamePause applied.
                    Audio[i].volume /= 0.3f;
                    CurrVolAdj[i] = 1;
                } else {
                    if (Paused[i]) {
                        Audio[i].UnPause();
                        Paused[i] = false;
                    }
                }
            }
        }
        Globals.EnemyController.SoundGameUnPause();
    }

    /// <summary>
    /// Fades at speed 0.2, doubled when the volume is above 0.5, so both 0.8 and 0.4 take 2 s to
    /// reach 0. Sources that are already paused are stopped outright. Enemy sounds are stopped only
    /// while CurrWorldID is not -1.
    /// </summary>
    public void FadeAll() { // On teleports, level changes, death all sounds fade out.

        for (int i = 0; i < Audio.Length; i++) {
            if (Audio[i] != null) {
                if (!Fading[i] && Audio[i].isPlaying) {
                    float speed = 0.2f;
                    if (Audio[i].volume > 0.5f) {
                        speed *= 2f;
                    }
                    FadeOut(i, speed, null, false);
                } else {
                    if (Paused[i]) {
                        Audio[i].Stop();                       
                        Paused[i] = false;
                    }
                }
            }
        }
        if (Globals.DataStoreGeneral.CurrWorldID != -1) {
            Globals.EnemyController.SoundStopAll();
        }
        
    }

    /// <summary>
    /// Fades at a fixed speed of 0.2 and skips index 38 so it keeps playing. Enemy sounds are
    /// handed to their own death fade.
    /// </summary>
    public void FadeAllDeath() {

        for (int i = 0; i < Audio.Length; i++) {
            if (Audio[i] != null) {
                if (!Fading[i] && Audio[i].isPlaying && i != 38) { // let the death explosion happen
                    FadeOut(i, 0.2f, null, false);
                } else {
                    if (Paused[i]) {
                        Audio[i].Stop();
                        Paused[i] = false;
                    }
                }
            }
        }
        if (Globals.DataStoreGeneral.CurrWorldID != -1) {
            Globals.EnemyController.SoundFadeAllDeath();
        }
    }


}
