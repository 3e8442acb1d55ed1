/*
 * Runs a door's state machine and animation through doorState: 4 locked, 5 unlocking, 0 unlocked
 * and shut, 2 opening, 1 open, 3 closing. UnlockDoor moves the door from 4 to 5, and its animation
 * callback then sets 0. Player contact in state 0 opens it, and leaving the trigger closes it
 * through animation callbacks. SetState jumps straight to a saved state's sprite, TempLockDoor
 * locks the door and later reopens it, and SaveData writes unlocked doors to the database.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using Cinemachine;
using Random = UnityEngine.Random;

public class FixtureDoor : MonoBehaviour
{
    public FixtureController theController;
    public BoxCollider2D theCollider;
    public GameObject TheButton;
    public ParticleSystem UnlockParticle;
    public ParticleSystem[] ParticlesNeedRotating;
    public Light TheLight;

    public GameObject ParticlesAuraTerratorUnlock;

    public GameObject TouchParticles;

    /// <summary>
    /// Starts at 4, locked and fully closed.
    /// </summary>
    public int doorState = 4;

    SpriteAnimator _anim;


    void Awake()
    {
        _anim = GetComponent<SpriteAnimator>();
        _anim.AnimationSetFixture();
        _anim.AnimationSet(11, theController.FixtureType, 0, 0.05f, 0, true, false, true, 0, false, 1, 1, 0);

    }

    /// <summary>
    /// Set while TempLockDoor holds the door locked; SaveData still stores such a door as unlocked.
    /// </summary>
    bool tempLock = false;
    int tempLockPrevState = 0;
    
    /// <summary>
    /// Locking remembers the current state and, unless the door is already locked, plays the unlock
    /// animation in reverse back to state 4. Unlocking reopens the door only when the remembered
    /// state was not 4, and always ends in state 0 even if the door had been open.
    /// </summary>
    public void TempLockDoor(bool lockDoor)
    {
        if (lockDoor)
        {
            tempLockPrevState = doorState;

            if (doorState != 4)
            {
                _anim.Reverse(true);
                _anim.InitSwapSprite(11, theController.FixtureType, 4, 0.1f);
                _anim.AnimationSet(11, theController.FixtureType, 0, 0.05f, 0, true, false, true, 0, false, 1, 1, 0);
                doorState = 4;

                tempLock = true;
            }
        }
        else
        {
            if (tempLockPrevState != 4)
            {
                _anim.Reverse(false);
                _anim.InitSwapSprite(11, theController.FixtureType, 4, 0.1f);
                _anim.AnimationSet(11, theController.FixtureType, 2, 0.05f, 0, true, false, true, 0, false, 1, 1, 0);
                doorState = 0;

                tempLock = false;
            }
        }
        
    }

    /// <summary>
    /// Called by the button when its path reaches the door. State 5 lasts until the animation's
    /// init callback sets 0, so the player cannot open the door mid-animation.
    /// </summary>
    public void UnlockDoor(int pathCommingFrom)
    {

        doorState = 5;
        _anim.InitSwapSprite(11, theController.FixtureType, 4, 0.1f);
        _anim.AnimationSet(11, theController.FixtureType, 2, 0.05f, 0, true, false, true, 0, false, 1, 1, 0);
        _anim.AnimationLightFade(TheLight.color, Consts.DOOR_OPEN_LIGHT_COLORS.COLOR[Globals.DataStoreGeneral.CurrWorldID]);

        _anim.SetInitCallBack(() =>
            {
                doorState = 0;
            });

        // A value of 1 means the path ended level with or above the door; only then are the listed
        // particles' start rotations zeroed.
        if (pathCommingFrom == 1)
        {
            for (int i = 0; i < ParticlesNeedRotating.Length; i++)
            {
                var main = ParticlesNeedRotating[i].main;
                main.startRotation = 0;

            }
        }

        theCollider.size = new Vector2(0.4f, theCollider.size.y); // weird but cant do outside...
        UnlockParticle.Play(true);

        if (Globals.DataStoreGeneral.CurrWorldID == 0 && Globals.DataStoreGeneral.IsTerratorLevel == true)
        {
            ParticlesAuraTerratorUnlock.SetActive(true);
        }

        // The minimap cell is recoloured only if the block has already been seen.
        if (Globals.Blocks.IsSeen((int)transform.position.x, (int)transform.position.y))
        {
            Globals.GUI_Hud.MiniMap.UpdateSprite((int)transform.position.x, (int)transform.position.y, Globals.LevelController.FixtureDoorOpenColorIdx);
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        // Opening starts only from state 0, so a locked, unlocking or moving door ignores the
        // player.
        if (doorState == 0)
        {
            if (coll.CompareTag("ThePlayerTag"))
            {
                OpenDoor();
            }
        }
    }

    void OpenDoor()
    {
        Globals.DataStoreStats.NumDoorsOpened[Globals.DataStoreGeneral.CurrWorldID]++;
        Globals.SoundController.PlaySound(15);
        _anim.Reverse(false);
        _anim.FreezeOnLastFrame(true);
        // If the player left during opening (state 3, set by OnTriggerExit2D), the door closes as
        // soon as it finishes opening; otherwise it stays open with the collider off.
        _anim.SetFreezeOnLastFrameCallBack( () =>
        {
            if (doorState == 3)
            {
                CloseDoor();
            }
            else
            {
                theCollider.enabled = false;
                doorState = 1;
            }
        });
      
        _anim.SwapSprite(11, theController.FixtureType, 3, 0.05f, false);
        doorState = 2;
    }

    void CloseDoor()
    {
        Globals.SoundController.PlaySound(15);
        _anim.Reverse(true);
        _anim.FreezeOnLastFrame(true);
        _anim.SetFreezeOnLastFrameCallBack(() =>
        {
            doorState = 0;
        });
        _anim.SwapSprite(11, theController.FixtureType, 3, 0.05f, false);
        // The collider is back on before the closing animation ends, which lets
        // FixtureDoor_Collider react to hits in state 3.
        theCollider.enabled = true;
        doorState = 3;
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // Any collider leaving mid-opening marks the door to close once it is open; only the
        // player leaving an already open door closes it now.
        if (doorState == 2)
        {
            doorState = 3;
        }

        if (doorState == 1)
        {
            if (coll.CompareTag("ThePlayerTag"))
            {
                CloseDoor();
            }
        }
    }

    /// <summary>
    /// Values other than 4, 0 and 1 are stored with no visual change.
    /// </summary>
    public void SetState(int state)
    {
        doorState = state;
        switch (doorState)
        {

            case 4: // locked and door full closed - no animations needed

                _anim.SwapSprite(11, theController.FixtureType, 0, 0.05f, false);
                break;


            case 0:
                _anim.SwapSprite(11, theController.FixtureType, 2, 0.05f, false);
                TheLight.color = Consts.DOOR_OPEN_LIGHT_COLORS.COLOR[Globals.DataStoreGeneral.CurrWorldID];
                if (TheButton != null)
                {
                    TheButton.GetComponent<FixtureDoorButton>().SetPressed();
                }
                if (Globals.Blocks.IsSeen((int)transform.position.x, (int)transform.position.y))
                {
                    Globals.GUI_Hud.MiniMap.UpdateSprite((int)transform.position.x, (int)transform.position.y, Globals.LevelController.FixtureDoorOpenColorIdx);
                }
                theCollider.size = new Vector2(0.4f, theCollider.size.y); // weird but cant do outside...
                break;

            case 1:
                _anim.SwapSprite(11, theController.FixtureType, 1, 0.05f, false);
                TheLight.color = Consts.DOOR_OPEN_LIGHT_COLORS.COLOR[Globals.DataStoreGeneral.CurrWorldID];
                // With no button, state 1 recolours the door's minimap cell here; with a button,
                // SetPressed recolours the cell at the button's position instead.
                if (TheButton == null)
                {
                    if (Globals.Blocks.IsSeen((int)transform.position.x, (int)transform.position.y))
                    {
                        Globals.GUI_Hud.MiniMap.UpdateSprite((int)transform.position.x, (int)transform.position.y, Globals.LevelController.FixtureDoorOpenColorIdx);
                    }
                }
                else
                {
                    TheButton.GetComponent<FixtureDoorButton>().SetPressed();
                }
                theCollider.enabled = false;
                theCollider.size = new Vector2(0.4f, theCollider.size.y); // weird but cant do outside..
                break;


        }
    }

    /// <summary>
    /// On non-Terrator levels TheButton must be assigned. A button still drawing its path is told
    /// to finish at once, and the return value reports that. Any door that is not locked, or is
    /// only temp-locked, is saved as DoorState 0, so open or mid-animation doors reload unlocked
    /// and shut; locked doors write nothing.
    /// </summary>
    public bool SaveData()
    {
        bool didForce = false;
        if (!Globals.DataStoreGeneral.IsTerratorLevel)
        {
            if (TheButton.GetComponent<FixtureDoorButton>().IsUnlocking())
            {
                TheButton.GetComponent<FixtureDoorButton>().ForceFinishImmediatly();
                didForce = true;
            }
        }

        if (doorState != 4 || tempLock == true)
        {
            Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameDoorData,  new DataStoreDB.DataFields.GameDoorData
            {
                DoorID = GetComponent<FixtureController>().FixtureID,
                DoorState = 0
            });
        }

        return didForce;
    }

}
