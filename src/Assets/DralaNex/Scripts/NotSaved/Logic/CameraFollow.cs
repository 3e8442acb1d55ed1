/*
 * Drives a 2D camera every LateUpdate by tracking the player's x and y while keeping its own z,
 * with an optional timed random shake. Once FollowCart is called, the camera instead tracks a
 * dolly cart along a track whose ends are moved to the player. While the cart runs, passing set
 * points on the track breaks three freezers' ice, and reaching the last waypoint ends the ride.
 * Separately, after AnalogGlitchStart arms it, a scanline and colour-drift glitch fades in, holds
 * and fades out at random intervals, with sound pitch changes, and is held off during the cart
 * ride and in one terrator puzzle area.
 */
using Cinemachine;
using Kino;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public CinemachineSmoothPath TheDollyTrackAuraFinal;
    public CinemachineDollyCart TheDollyCart;
    public AnalogGlitch AnalogGlitch;

    /// <summary>
    /// Seconds of shake left. It counts down only in frames where the camera follows the player,
    /// and StartShake is ignored while it is above zero.
    /// </summary>
    float shakeDuration;
    float shakeAmount;
    bool followCart;

    /// <summary>
    /// Peak values the glitch fades to: the effect lerps from zero up to these and back down.
    /// </summary>
    float analogGlitchJitter = 0.3f;
    float analogGlitchColorDrift = 0.05f;
    /// <summary>
    /// Time the current glitch stage began; 0 means no glitch is running.
    /// </summary>
    float analogGlitchStart;
    float analogGlitchDur;
    /// <summary>
    /// Fade factor from 0 to 1, stepped by Time.deltaTime, so each fade lasts about one second.
    /// </summary>
    float analogGlitchLerp;
    int analogGlitchStage;
    /// <summary>
    /// Scheduling state: -1 asks the next frame to pick a start time, 0 means a glitch is in
    /// progress, and any other value is the Time.time after which the next glitch begins.
    /// </summary>
    float analogGlitchNext;
    /// <summary>
    /// Set by AnalogGlitchStart; until then no glitch logic runs.
    /// </summary>
    bool doGlitch;
    public bool DEBUG_START_GLITCH;

    /// <summary>
    /// Starts a shake only when none is running, so a stronger call during a shake is dropped. The
    /// amount is scaled by the user setting, so amt 0.5 with a multiplier of 0 gives no movement.
    /// </summary>
    public void StartShake(float dur, float amt)
    {
        if (shakeDuration <= 0.0f)
        {
            shakeDuration = dur;
            shakeAmount = amt * Globals.DataStoreGeneral.Settings.ShakeEffectMul;
        }
    }

    public void FollowCart()
    {
        followCart = true;
        TheDollyCart.m_Speed = 7;

        // Moves the first and last waypoints to the player's offset from the track's transform,
        // with z flattened to 0, so the ride begins and ends at the player. The distance cache
        // must be invalidated or the path keeps its old length.
        Vector3 diff = Globals.PlayerController.PlayerInfo.TheBody.transform.position - TheDollyTrackAuraFinal.transform.position;
        Vector3 finalPos = new Vector3(diff.x, diff.y, 0.0f);
        TheDollyTrackAuraFinal.m_Waypoints[0].position = finalPos;
        TheDollyTrackAuraFinal.m_Waypoints[TheDollyTrackAuraFinal.m_Waypoints.Length - 1].position = finalPos;
        TheDollyTrackAuraFinal.InvalidateDistanceCache();
    }

    private void LateUpdate()
    {
        // While paused nothing moves, and the shake and glitch timers don't advance.
        if (Time.timeScale == 0.0f)
        {
            return;
        }

        bool didGlitch = false;
        // Standing in this puzzle area of a terrator level suppresses the glitch just as the cart
        // ride does.
        if (Globals.DataStoreGeneral.IsTerratorLevel && Globals.Blocks.GetPuzzleAreaGroupID((int)Globals.PlayerController.PlayerInfo.TheBody.transform.position.x, (int)Globals.PlayerController.PlayerInfo.TheBody.transform.position.y) == (int)PUZZLE_AREA_GROUP.TERRATOR_USE_24_CART)
        {
            didGlitch = true;
        }

        if (doGlitch)
        {
            if (followCart || didGlitch)
            {
                // Each suppressed frame resets the schedule to -1 and stops the pitch wobble, so a
                // fresh 30 to 90 second wait starts once suppression ends.
                analogGlitchNext = -1.0f;

                Globals.SoundController.StopPitchRandom();
            }

            if (!followCart && !didGlitch)
            {
                if (analogGlitchNext != 0.0f)
                {
                    if (analogGlitchNext == -1.0f)
                    {
                        analogGlitchNext = Time.time + Random.Range(30.0f, 90.0f);
                    }
                    else
                    {
                        // DEBUG_START_GLITCH acts only once a time has been scheduled, which is
                        // one frame after the -1 state, and it is cleared when used.
                        if (Time.time > analogGlitchNext || DEBUG_START_GLITCH)
                        {
                            DEBUG_START_GLITCH = false;
                            analogGlitchStart = Time.time;
                            analogGlitchDur = Random.Range(1.0f, 3.0f);
                            // 0 stops further scheduling until stage 2 sets -1 again.
                            analogGlitchNext = 0.0f;
                            analogGlitchStage = 0;
                            analogGlitchLerp = 0;

                            Globals.SoundController.PlaySound(SOUND_INDEX.SkullGlitch);

                            // The pitch wobble is applied only to freezing sounds that are already
                            // playing when the glitch starts.
                            if (Globals.SoundController.IsPlaying(SOUND_INDEX.EventLiquidFreezing))
                            {
                                Globals.SoundController.ChangePitchRandom(SOUND_INDEX.EventLiquidFreezing);
                            }

                            if (Globals.SoundController.IsPlaying(SOUND_INDEX.EventLiquidFreezing2))
                            {
                                Globals.SoundController.ChangePitchRandom(SOUND_INDEX.EventLiquidFreezing2);
                            }
                        }
                    }
                }

                if (analogGlitchStart != 0.0f)
                {
                    switch (analogGlitchStage)
                    {
                        // Stage 0 fades in: the effect is enabled on the first frame (lerp 0), and
                        // after about one second of deltaTime the peak values are pinned and the
                        // hold timer starts.
                        case 0:
                            if (analogGlitchLerp == 0.0f)
                            {
                                AnalogGlitch.enabled = true;
                            }
                            AnalogGlitch.scanLineJitter = Mathf.Lerp(0.0f, analogGlitchJitter, analogGlitchLerp);
                            AnalogGlitch.colorDrift = Mathf.Lerp(0.0f, analogGlitchColorDrift, analogGlitchLerp);
                            analogGlitchLerp += Time.deltaTime;
                            if (analogGlitchLerp > 1.0f)
                            {
                                AnalogGlitch.scanLineJitter = analogGlitchJitter;
                                AnalogGlitch.colorDrift = analogGlitchColorDrift;
                                analogGlitchStage++;
                                analogGlitchStart = Time.time;
                            }
                            break;
                        // Stage 1 holds at peak for analogGlitchDur seconds, measured from the end
                        // of the fade in. With a duration of 2, a glitch lasts about 1 + 2 + 1 = 4
                        // seconds.
                        case 1:
                            if (Time.time - analogGlitchStart > analogGlitchDur)
                            {
                                analogGlitchStage++;
                                analogGlitchStart = Time.time;
                                analogGlitchLerp = 1.0f;
                            }
                            break;
                        // Stage 2 fades back out, then turns the effect off and returns to -1 so
                        // the next glitch gets scheduled.
                        case 2:
                            AnalogGlitch.scanLineJitter = Mathf.Lerp(0.0f, analogGlitchJitter, analogGlitchLerp);
                            AnalogGlitch.colorDrift = Mathf.Lerp(0.0f, analogGlitchColorDrift, analogGlitchLerp);
                            analogGlitchLerp -= Time.deltaTime;
                            if (analogGlitchLerp < 0.0f)
                            {
                                AnalogGlitch.scanLineJitter = 0.0f;
                                AnalogGlitch.horizontalShake = 0.0f;
                                AnalogGlitch.colorDrift = 0.0f;
                                analogGlitchStart = 0.0f;
                                analogGlitchNext = -1.0f;
                                AnalogGlitch.enabled = false;

                                Globals.SoundController.StopPitchRandom();
                            }
                            break;
                    }
                }
            }
        }

        // Tracks the PlayerController's transform, not the body position used for the area check
        // and FollowCart.
        if (Globals.PlayerController.PlayerInfo.CameraFollow)
        {
            Vector3 nCamPos = new Vector3(Globals.PlayerController.transform.position.x, Globals.PlayerController.transform.position.y, transform.position.z);

            if (shakeDuration > 0.0f)
            {
                // The offset is a random point within a circle of radius shakeAmount, picked anew
                // each frame.
                Vector2 r = (Vector2)nCamPos + Random.insideUnitCircle * shakeAmount;
                nCamPos = new Vector3(r.x, r.y, nCamPos.z);
                shakeDuration -= Time.deltaTime;
            }

            transform.position = nCamPos;
        }

        // This runs after the player follow, so the cart's x and y win for the frame.
        if (followCart)
        {
            transform.position = new Vector3(TheDollyCart.transform.position.x, TheDollyCart.transform.position.y, transform.position.z);

            // Treats the cart's m_Position as a distance and converts it to path units, where each
            // whole number is a waypoint index, so 1.3 lies between waypoints 1 and 2 (0-based).
            float currPos = TheDollyTrackAuraFinal.ToNativePathUnits(TheDollyCart.m_Position, CinemachinePathBase.PositionUnits.Distance);
            // Each freezer breaks once the cart passes its point on the path; the IsFrozen check
            // stops repeat breaks.
            if (Globals.LevelController.TheFreezers[(int)FREEZER_TYPE.MiddleBig].IsFrozen() && currPos >= 1.3f)
            {
                Globals.LevelController.TheFreezers[(int)FREEZER_TYPE.MiddleBig].BreakFreezeIce();
            }
            if (Globals.LevelController.TheFreezers[(int)FREEZER_TYPE.MiddleSmall].IsFrozen() && currPos >= 3.0f)
            {
                Globals.LevelController.TheFreezers[(int)FREEZER_TYPE.MiddleSmall].BreakFreezeIce();
            }
            if (Globals.LevelController.TheFreezers[(int)FREEZER_TYPE.LastMiddle].IsFrozen() && currPos >= 5.0f)
            {
                Globals.LevelController.TheFreezers[(int)FREEZER_TYPE.LastMiddle].BreakFreezeIce();
            }

            // The last waypoint's index marks the end, so a track with 8 waypoints ends the ride
            // at 7.0.
            if (currPos >= TheDollyTrackAuraFinal.m_Waypoints.Length - 1)
            {
                followCart = false;
            }
        }
    }

    /// <summary>
    /// Snaps to the player without shake, and only when player follow is on.
    /// </summary>
    public void SyncCameraPos()
    {
        if (Globals.PlayerController.PlayerInfo.CameraFollow)
        {
            transform.position = new Vector3(Globals.PlayerController.transform.position.x, Globals.PlayerController.transform.position.y, transform.position.z);
        }
    }

    public bool IsCartMoving()
    {
        return followCart;
    }

    public void StopShake()
    {
        shakeDuration = 0.0f;
    }

    /// <summary>
    /// Arms the glitch cycle: a start of 0 means no glitch is running, and a next time of -1 makes
    /// the next unsuppressed LateUpdate pick a start 30 to 90 seconds ahead.
    /// </summary>
    public void AnalogGlitchStart()
    {
        analogGlitchStart = 0.0f;
        analogGlitchNext = -1.0f;
        doGlitch = true;
    }
}
