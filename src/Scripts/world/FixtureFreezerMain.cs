/*
 * Runs a three-activator freeze puzzle. Each ActivateBeam call lights one activator's beam, starts
 * or restarts a ten-second countdown and speeds up the pulse sound and beam particles. Update
 * drives the rest from freezerStage: once all three beams have been lit for over a second it
 * enters stage 4, freezes the two terrator types, kills all enemies and stops the beams, and after
 * seven seconds StopFreezing returns it to stage 1. If the countdown runs out, or the XERROR
 * terrator is no longer active, the lit beams are stopped instead. FreezerMainInit must run before
 * any ActivateBeam call, because it builds the cached particle modules.
 */
using static DataStoreDB.DataFields;
using static Utils.Trace;
using UnityEngine;

public class FixtureFreezerMain : MonoBehaviour
{
    public FixtureFreezer[]   TheFreezerActivators;
    public FixtureFreezerBeam[] TheFreezerBeams;
    public ParticleSystem[] TheFixtureFreezerParticles;
    public GameObject ActivateEffect;
    public Light ActivateEffectLight;
    public bool FreezerDisabled;

    /// <summary>
    /// Only 1 and 4 are ever assigned: 1 while collecting activations, 4 while the terrators are
    /// frozen.
    /// </summary>
    private int freezerStage = 1;

    private Vector2 startPosMain;
    /// <summary>
    /// activated[b] stays true from activation until beam b's particles have fully died.
    /// stopping[b] marks a beam whose emission has stopped but which is still fading, and it keeps
    /// numActivated from being decremented twice.
    /// </summary>
    private bool[]  activated = new bool[3];
    private bool[]  stopping = new bool[3];
    /// <summary>
    /// Count of beams that are lit and not yet stopped; it sets both the pulse rate and the beam
    /// simulation speed.
    /// </summary>
    private int numActivated = 0;

    /// <summary>
    /// Indexed [beam, particle system]. A Unity MainModule is a handle onto its particle system, so
    /// setting simulationSpeed on these cached copies changes the live systems.
    /// </summary>
    private ParticleSystem.MainModule[,] TheFreezerBeamsParticlesMM;
    /// <summary>
    /// Start of the countdown, and also the time of the last activation sound; StopFreezing resets
    /// it to 0.
    /// </summary>
    private float startTime = 0;
    private float terratorFrozenTime = 0;
    private int   numBeamNumParticles;
    private float countdownTextSize;
    private float pulseSoundStart;
    private float activateEffectLightIntensity;

    public void FreezerMainInit()
    {
        startPosMain = transform.position;

        // Assumes at least three beams, each with as many particle systems as beam 0.
        numBeamNumParticles = TheFreezerBeams[0].TheFixtureFreezerBeamParticles.Length;
        TheFreezerBeamsParticlesMM = new ParticleSystem.MainModule[3, numBeamNumParticles];
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < numBeamNumParticles; j++)
                TheFreezerBeamsParticlesMM[i, j] = TheFreezerBeams[i].TheFixtureFreezerBeamParticles[j].main;

        countdownTextSize = Globals.PlayerController.FreezerCountdownText.fontSize;
        activateEffectLightIntensity = ActivateEffectLight.intensity;

    }

    /// <summary>
    /// Time at which all three beams were first seen lit; 0 means not yet timed.
    /// </summary>
    float littlePauseStart = 0;

    public void ActivateBeam(int b)
    {
        // Activations are ignored while the terrators are frozen.
        if (freezerStage != 1) return;

        // This runs before the activated check, so touching an already lit activator at least a
        // second later still plays the sound and restarts the ten-second countdown.
        if (Time.time - startTime >= 1)
        {
            Globals.SoundController.PlaySound(127);
            startTime = Time.time;
        }

        if (activated[b]) return;
        activated[b] = true;
        stopping[b] = false;

        numActivated++;
        freezerStage = 1;

        // The first lit beam starts the shared particles, resets the text to full size and starts
        // the looping sound at normal pitch.
        if (numActivated == 1)
        {
            pulseSoundStart = 0;
            transform.position = startPosMain; // Force it back to the start position - so it doesn't drift overtime

            for (int i = 0; i < TheFixtureFreezerParticles.Length; i++)
                TheFixtureFreezerParticles[i].Play();

            Globals.PlayerController.FreezerCountdownText.text = "10";
            Globals.PlayerController.FreezerCountdownText.fontSize = countdownTextSize;
            Globals.PlayerController.FreezerCountdownText.gameObject.SetActive(true);
            Globals.SoundController.SetPitch(Consts.SoundFile.SND_FREEZER_2POINTO, 1);
            Globals.SoundController.PlaySound(Consts.SoundFile.SND_FREEZER_2POINTO);

        }

        if (numActivated == 2)
            Globals.SoundController.SetPitch(Consts.SoundFile.SND_FREEZER_2POINTO, 1.5f);

        TheFreezerActivators[b].SetFreezerAnim(1);
        // Every beam's particles run at numActivated times normal speed, for example 3 with all
        // beams lit. Only beam b is started, and only once per particle system because of the i ==
        // 0 test.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < numBeamNumParticles; j++)
            {
                TheFreezerBeamsParticlesMM[i, j].simulationSpeed = numActivated;
                if (i == 0) TheFreezerBeams[b].TheFixtureFreezerBeamParticles[j].Play(true);
            }
        }

        littlePauseStart = 0;
    }

    void Update()
    {


        // The pulse interval is 1 / numActivated seconds: 1 s with one beam, 0.5 s with two, about
        // 0.33 s with three. A zero pulseSoundStart fires at once.
        if ((freezerStage == 1 || freezerStage == 2) && numActivated != 0 && (pulseSoundStart == 0 || Time.time - pulseSoundStart >= (1f / (float)numActivated)))
        {
            pulseSoundStart = Time.time;
            Globals.SoundController.PlaySound(Consts.SoundFile.SND_FREEZER_3POINTO);
        }



        if (freezerStage == 1)
        {
            if (numActivated == 3)
            {
                // All three beams must stay lit for just over a second before the freeze starts.
                if (littlePauseStart == 0) littlePauseStart = Time.time;
                if (Time.time - littlePauseStart > 1)
                {
                    freezerStage = 4;
                    for (int i = 0; i < TheFixtureFreezerParticles.Length; i++)
                        TheFixtureFreezerParticles[i].Stop(false, ParticleSystemStopBehavior.StopEmitting);

                    Globals.PlayerController.FreezerCountdownText.gameObject.SetActive(false);
                    Globals.SoundController.StopSound(Consts.SoundFile.SND_FREEZER_2POINTO);
                    Globals.SoundController.PlaySound(129);

                    if (Globals.LevelController.TerratorSpawner.IsSpecificTerratorActive(TerratorSpawner.TERRATOR_TYPE_EYETERROR))
                        Globals.LevelController.TerratorSpawner.FreezeTerrator(TerratorSpawner.TERRATOR_TYPE_EYETERROR, true);
                    if (Globals.LevelController.TerratorSpawner.IsSpecificTerratorActive(TerratorSpawner.TERRATOR_TYPE_XTERROR))
                        Globals.LevelController.TerratorSpawner.FreezeTerrator(TerratorSpawner.TERRATOR_TYPE_XTERROR, true);
                    terratorFrozenTime = Time.time;

                    Globals.SoundController.PlaySound(Consts.SoundFile.SND_FREEZER_4POINTO);
                    ActivateEffectLight.intensity = activateEffectLightIntensity;
                    ActivateEffect.SetActive(true);

                    // Stopping all three beams brings numActivated to 0, so the terrator check
                    // below no longer calls StopAll.
                    for (int i = 0; i < 3; i++)
                        StopBeamParticls(i);

                    Globals.EnemyController.KillAll();

                }
            }
            else
            if (numActivated != 0)
            {

                // The countdown expired before all three beams were lit. The lit beams are stopped
                // and fade out, and freezerStage stays 1.
                if (Time.time - startTime >= 10)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (activated[i])
                            StopBeamParticls(i);
                    }
                    Globals.PlayerController.FreezerCountdownText.gameObject.SetActive(false);
                    Globals.SoundController.StopSound(Consts.SoundFile.SND_FREEZER_2POINTO);
                    Globals.SoundController.PlaySound(124);
                    freezerStage = 1;
                }
                else
                {
                    // Example: 3.4 s after startTime, timeLeft is 6.6, the text shows 7 and vv is
                    // 6.6 - 6 = 0.6. Within each second the number therefore shrinks from full
                    // size toward zero.
                    float timeLeft = 10 - (Time.time - startTime);
                    float timeLeftInt = Mathf.CeilToInt(timeLeft);
                    Globals.PlayerController.FreezerCountdownText.text = timeLeftInt.ToString();
                    float vv = timeLeft - (timeLeftInt - 1);
                    Globals.PlayerController.FreezerCountdownText.fontSize = countdownTextSize * vv;
                }

            }
        }


        // Lit beams are cancelled once the XERROR terrator is no longer active, except while a
        // world is loading or a terrator start is being delayed.
        if (numActivated > 0 && !Globals.LevelController.TerratorSpawner.IsTerratorActive(TerratorSpawner.TERRATOR_TYPE_XERROR) && !Globals.DataStoreGeneral.LoadingWorld && !Globals.LevelController.TerratorSpawner.IsAnyDelayingStart())
        {
            StopAll();
        }

        // Final clean-up of a stopped beam waits until its first particle system, children
        // included, has no live particles left.
        for (int i = 0; i < 3; i++)
        {
            if (activated[i] && stopping[i] && !TheFreezerBeams[i].TheFixtureFreezerBeamParticles[0].IsAlive(true))
            {
                if (!FreezerDisabled) TheFreezerActivators[i].SetFreezerAnim(2);
                activated[i] = false;
                stopping[i] = false;
                // The shared particles stop here only when the last beam fades out during
                // collection; in stage 4 they were already stopped.
                if (numActivated == 0 && freezerStage == 1)
                {
                    for (int j = 0; j < TheFixtureFreezerParticles.Length; j++)
                        TheFixtureFreezerParticles[j].Stop(false, ParticleSystemStopBehavior.StopEmitting);
                }
            }
        }

        // The frozen phase lasts seven seconds from terratorFrozenTime.
        if (freezerStage == 4)
        {

            if (Time.time - terratorFrozenTime >= 7f)
                StopFreezing();

        }

    }

    /// <summary>
    /// Because it also calls StopFreezing, this unfreezes the terrators and resets the stage even
    /// when called during collection.
    /// </summary>
    void StopAll()
    {

        for (int i = 0; i < 3; i++)
        {
            if (activated[i])
                StopBeamParticls(i);
        }
        Globals.PlayerController.FreezerCountdownText.gameObject.SetActive(false);
        Globals.SoundController.StopSound(Consts.SoundFile.SND_FREEZER_2POINTO);
        StopFreezing();

    }

    /// <summary>
    /// Leaves the beams and numActivated untouched. Resetting startTime to 0 lets the next
    /// ActivateBeam play its sound and restart the countdown straight away.
    /// </summary>
    public void StopFreezing()
    {
        if (Globals.LevelController.TerratorSpawner.IsSpecificTerratorActive(TerratorSpawner.TERRATOR_TYPE_EYETERROR))
            Globals.LevelController.TerratorSpawner.FreezeTerrator(TerratorSpawner.TERRATOR_TYPE_EYETERROR, false);
        if (Globals.LevelController.TerratorSpawner.IsSpecificTerratorActive(TerratorSpawner.TERRATOR_TYPE_XTERROR))
            Globals.LevelController.TerratorSpawner.FreezeTerrator(TerratorSpawner.TERRATOR_TYPE_XTERROR, false);


        for (int i = 0; i < TheFixtureFreezerParticles.Length; i++)
            TheFixtureFreezerParticles[i].Stop(false, ParticleSystemStopBehavior.StopEmitting);

        Globals.SoundController.StopSound(Consts.SoundFile.SND_FREEZER_4POINTO);

        ActivateEffect.SetActive(false);

        freezerStage = 1;
        startTime = 0;
    }

    public bool IsFreezing() { return freezerStage == 4; }

    /// <summary>
    /// Decrements numActivated once per beam. activated[b] is cleared later in Update, after the
    /// particles die.
    /// </summary>
    void StopBeamParticls(int b)
    {
        if (stopping[b]) return;

        numActivated--;
        for (int i = 0; i < numBeamNumParticles; i++)
            TheFreezerBeams[b].TheFixtureFreezerBeamParticles[i].Stop(true, ParticleSystemStopBehavior.StopEmitting);
        stopping[b] = true;
    }


}
