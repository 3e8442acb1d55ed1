/*
 * Unlocks a linked door by drawing a glowing path to it. ActivateObject applies tutorial blocks;
 * when the door is locked, it marks the button pressed and starts GeneratePath. GeneratePath moves
 * particles along this world's and button's waypoint list, stamps path decals on each grid cell
 * crossed, then calls UnlockDoor on the door. The unlocking flag blocks repeat activations until
 * the coroutine ends, and ForceFinishImmediatly lets saving complete the path within one frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Cinemachine;

public class FixtureDoorButton : MonoBehaviour
{
    public FixtureController theController;
    public GameObject Trigger;
    public GameObject TheDoor;
    public Light TheLight;

    public GameObject ThePathParticles;

    public int buttonID;

    SpriteAnimator _anim;

    ParticleSystem.MainModule mainPS;

    /// <summary>
    /// True from ActivateObject until GeneratePath finishes; FixtureDoor.SaveData checks it.
    /// </summary>
    bool unlocking = false;

    /// <summary>
    /// Set by ForceFinishImmediatly and read inside GeneratePath's loop, which then runs without
    /// yielding.
    /// </summary>
    bool finishPathImmediatly = false;

    void Awake()
    {

        _anim = GetComponent<SpriteAnimator>();
        _anim.AnimationSetFixture();
        _anim.AnimationSet(11, theController.FixtureType, 0, 0.1f, 0, true, false, false, 0, false, 1, 1, 0);

        mainPS = ThePathParticles.GetComponent<ParticleSystem>().main;
    }

    public void ForceFinishImmediatly()
    {
        finishPathImmediatly = true;
    }

    public bool IsUnlocking()
    {
        return unlocking;
    }

    public void ActivateObject()
    {
        if (unlocking)
        {
            return;
        }

        // TUTORIAL 2

        switch (Globals.DataStoreGeneral.TutorialStage)
        {
            case 0: // Scan terminal
                if (buttonID == 10)
                {
                    Globals.GUIController.DisplayModalInfo("Let's teleport up to the ship before continuing.", new string[] { "OK" }, new Action[] { () => { } }, 0, 0, 1);
                    return;
                }
                break;

            case 1: //Bio area
                if (buttonID == 11)
                {
                    if (!Globals.PhysBlockController.IsPuzzleComplete(0))
                    {
                        Globals.GUIController.DisplayModalInfo("We shouldn't go further until this puzzle is solved.", new string[] { "OK" }, new Action[] { () => { } }, 0, 0, 1);
                        return;
                    }

                    if (Globals.LevelController.TerratorSpawner.IsTerratorActive(1))
                    {
                        Globals.GUIController.DisplayModalInfo("Stay in the room until the creature disappears, I need to <b>scan</b> it!", new string[] { "OK" }, new Action[] { () => { } }, 0, 0, 1);
                        return;
                    }
                }

                if (buttonID == 12)
                {
                    Globals.GUIController.DisplayModalInfo("Let's teleport up to the ship before continuing.", new string[] { "OK" }, new Action[] { () => { } }, 0, 0, 1);
                    return;
                }
                break;

        }


        // Puzzle-area group of the door's cell; groups 255 and 0 are excluded from the Terrator
        // spawn below.
        int pagid = Globals.Blocks.GetPuzzleAreaGroupID((int)TheDoor.transform.position.x, (int)TheDoor.transform.position.y);


        // Only a fully locked door (state 4) starts unlocking; other states leave the button
        // untouched.
        if (TheDoor.GetComponent<FixtureDoor>().doorState == 4)
        {
            unlocking = true;
            _anim.InitSwapSprite(11, theController.FixtureType, 2, 0.035f);

            StartCoroutine(GeneratePath());

            SetPressed();

            // In world 2, before the first Terrator message and outside groups 0 and 255, a
            // Terrator spawns immediately unless the tutorial was shown.
            if (Globals.DataStoreGeneral.CurrWorldID == 2 && Globals.DataStoreGeneral.MsgFirstSeenTerrator == false && pagid != 255)
            {
                if (Globals.DataStoreGeneral.CurrWorldID == 2 && pagid == 0)
                {
                }
                else
                {
                    if (!Globals.DataStoreGeneral.TutorialWasShown)
                    {
                        Globals.EnemyController.SpawnTerratorNow();
                    }
                }
            }

            Globals.DataStoreStats.StatsIncreaseUnlockedDoors();

        }
    }

    public void SetPressed()
    {
        // Inside a puzzle area the trigger stays active.
        if (!Globals.Blocks.IsPuzzleArea((int)TheDoor.transform.position.x, (int)TheDoor.transform.position.y))
        {
            Trigger.SetActive(false);
        }

        Globals.GUI_Hud.MiniMap.UpdateSprite((int)transform.position.x, (int)transform.position.y, Globals.LevelController.FixtureDoorOpenColorIdx);

        TheLight.enabled = true;
        _anim.SwapSprite(11, theController.FixtureType, 1, 0.1f, false);
    }

    /// <summary>
    /// Speed is 5 units per second along each segment: t grows by 5 * deltaTime / length. A 10-unit
    /// segment at 0.02 s frames gains 0.01 per frame and takes 100 frames. Lerp clamps t above 1,
    /// so each segment ends exactly on its end waypoint.
    /// </summary>
    IEnumerator GeneratePath()
    {
        // Reset so that a request from an earlier run does not skip this one.
        finishPathImmediatly = false;

        int currWP = 0;
        float speed = 5;

        // Decal update mode passed to UpdateDoorPathDecal: 2 while animating, 0 once forced to
        // finish.
        int decalUpdType = 2;

        Globals.SoundController.PlaySound(31);

        ThePathParticles.SetActive(true);
        mainPS.loop = true;

        ThePathParticles.transform.position = Consts.BUTTON_PATHS.THE_PATH[Globals.DataStoreGeneral.CurrWorldID][buttonID][0];
        ThePathParticles.GetComponent<ParticleSystem>().Play();

        int lastX = (int)Consts.BUTTON_PATHS.THE_PATH[Globals.DataStoreGeneral.CurrWorldID][buttonID][0].x;
        int lastY = (int)Consts.BUTTON_PATHS.THE_PATH[Globals.DataStoreGeneral.CurrWorldID][buttonID][0].y;

        // Direction from the second waypoint back to the button, so the first cell's comparison
        // starts from the button's side.
        Vector2 enteredFrom = new Vector2(transform.position.x - Consts.BUTTON_PATHS.THE_PATH[Globals.DataStoreGeneral.CurrWorldID][buttonID][1].x, transform.position.y - Consts.BUTTON_PATHS.THE_PATH[Globals.DataStoreGeneral.CurrWorldID][buttonID][1].y).normalized;

        yield return null;

        while (currWP < Consts.BUTTON_PATHS.THE_PATH[Globals.DataStoreGeneral.CurrWorldID][buttonID].Count - 1)
        {

            Vector2 startPoint = Consts.BUTTON_PATHS.THE_PATH[Globals.DataStoreGeneral.CurrWorldID][buttonID][currWP];
            Vector2 endPoint = Consts.BUTTON_PATHS.THE_PATH[Globals.DataStoreGeneral.CurrWorldID][buttonID][currWP + 1];

            int dir = 0;
            // Segments with equal x are vertical and give straight decals direction 1; all others
            // give 0.
            if (startPoint.x == endPoint.x)
            {
                dir = 1;
            }


            var distance = Vector2.Distance(startPoint, endPoint);

            var t = 0f;
            while (t < 1)
            {

                t += (speed * (Time.deltaTime / distance));

                // Forcing adds 0.1 per pass and skips yields, so a segment completes within ten
                // passes in a single frame while the particles stop moving.
                if (finishPathImmediatly)
                {
                    t += 0.1f;
                    decalUpdType = 0;
                }

                Vector2 getPos = Vector2.Lerp(startPoint, endPoint, t);

                if (!finishPathImmediatly)
                {
                    ThePathParticles.transform.position = getPos;
                }



                // Decals are written for the cell just left, each time the integer cell changes.
                if ((int)getPos.x != lastX || (int)getPos.y != lastY)
                {


                    int pathAction = 0;
                    int pathDir = dir;

                    // Points from the new cell back to the previous one, matching enteredFrom
                    // while the path runs straight.
                    Vector2 newPost = new Vector2(lastX - (int)getPos.x, lastY - (int)getPos.y);

                    Vector2 enterTo = newPost.normalized;

                    // A change of direction marks a corner, with pathDir 0 to 3 chosen from the
                    // pair of incoming and outgoing directions.
                    if (enterTo != enteredFrom)
                    {
                        pathAction = 1; // corner
                        if ((enteredFrom.x == -1 && enterTo.y == -1) || (enteredFrom.y == +1 && enterTo.x == +1))
                        {
                            pathDir = 0;
                        }
                        if ((enteredFrom.x == +1 && enterTo.y == -1) || (enteredFrom.y == +1 && enterTo.x == -1))
                        {
                            pathDir = 1;
                        }
                        if ((enteredFrom.y == -1 && enterTo.x == -1) || (enteredFrom.x == 1 && enterTo.y == 1))
                        {
                            pathDir = 2;
                        }
                        if ((enteredFrom.y == -1 && enterTo.x == 1) || (enteredFrom.x == -1 && enterTo.y == 1))
                        {
                            pathDir = 3;
                        }

                    }

                    Globals.Blocks.UpdateDoorPathDecal(lastX, lastY, pathAction, pathDir, decalUpdType);

                    enteredFrom = enterTo;
                }

                lastX = (int)getPos.x;
                lastY = (int)getPos.y;

                if (!finishPathImmediatly)
                {
                    yield return null;
                }
            }

            currWP++;
        }

        // Forced runs skip the end sounds and leave the particle loop setting as it was.
        if (!finishPathImmediatly)
        {
            Globals.SoundController.StopSound(31);
            Globals.SoundController.PlaySound(32);
            mainPS.loop = false;

            yield return null;

            Globals.SoundController.PlaySound(34);
        }

        int pathCommingFrom = 0;
        // Particles below the door give -1, otherwise 1; in a forced run they sit where the last
        // animated frame left them.
        if (ThePathParticles.transform.position.y < TheDoor.transform.position.y)
        {
            pathCommingFrom = -1;
        }
        else
        {
            pathCommingFrom = 1;
        }

        TheDoor.GetComponent<FixtureDoor>().UnlockDoor(pathCommingFrom);

        unlocking = false;
    }
}
