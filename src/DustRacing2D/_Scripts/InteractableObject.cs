using UnityEngine;

/// <summary>
/// At most one interactable is the player's current one. The component's enabled flag marks it as
/// current, and only the current one animates and shows its sprite.
/// </summary>
public class InteractableObject : MonoBehaviour
{
    public SpriteRenderer TheSR;
    public GameObject MainGO;
    /// <summary>
    /// The array must not be empty, since Update reads from it.
    /// </summary>
    public Sprite[] TheFrames; //assumes 0 is inactive
    public float AnimationSpeed;
    public int InteractableType;
    public bool RunDuringFreeze;

    private float AnimStartTime = 0f;
    private int CurrFrame;
    private bool FreezeReturnState;

    void Update()
    {
        if (Time.timeScale == 0f && !RunDuringFreeze)
        {
            return; // we don't want the animation to change while the game is paused
        }

        var timeNow = Time.time;
        if (RunDuringFreeze)
        {
            timeNow = Time.unscaledTime; // need to use this so that we can animate during 0 timescale
        }
        // 0 means the cycle hasn't started yet. EnableThisOne resets it to 0.
        if (AnimStartTime == 0f)
        {
            AnimStartTime = timeNow;
        }
        // AnimationSpeed is seconds per frame and must be positive. For example, 0.1 with 0.35 s
        // elapsed gives 3.
        int currFrame = (int)((timeNow - AnimStartTime) / AnimationSpeed);
        if (currFrame != CurrFrame)
        {
            // Once the computed index reaches Length - 1, the cycle restarts at frame 0 with a
            // fresh start time. With one frame, frame 0 is simply reshown.
            if (currFrame >= TheFrames.Length - 1)
            { // this cycle is done, go back to the start and repeat
                CurrFrame = -1;
                AnimStartTime = timeNow;
            }
            // CurrFrame advances one step per change, not straight to the computed index.
            CurrFrame++;
            TheSR.sprite = TheFrames[CurrFrame];
        }
    }

    /// <summary>
    /// Freeze and unfreeze calls must pair. A second freeze would save false and leave the object
    /// disabled after unfreezing.
    /// </summary>
    public void AnimationFreeze(bool freeze)
    {
        if (freeze)
        {
            FreezeReturnState = enabled;
            enabled = false;
        } else
        {
            enabled = FreezeReturnState;
        }
    }

    public void EnableThisOne()
    {
        AnimStartTime = 0f;
        CurrFrame = -1;
        enabled = true;
        TheSR.enabled = true;
        Globals.PlayerController.PlayerInfo.CurrInteractableObject = this;
        // The active colour is chosen by the current world ID.
        TheSR.color = Consts.WORLD_COLORS.INTERACTABLE_ACTIVE[Globals.DataStoreGeneral.CurrWorldID];
    }

    void OnTriggerStay2D()
    {
        if(Globals.PlayerController.PlayerInfo.CurrInteractableObject && Globals.PlayerController.PlayerInfo.CurrInteractableObject != this)
        {
            // If this object is closer than the current one, that one is cleared. The check below
            // then makes this one current within the same call.
            if(Vector2.Distance(Globals.PlayerController.PlayerInfo.CurrInteractableObject.transform.position, Globals.PlayerController.transform.position) > Vector2.Distance(transform.position, Globals.PlayerController.transform.position))
            { // a closer interactable object has been found
                Globals.PlayerController.PlayerInfo.CurrInteractableObject.DisableObject();
            }
        }
        if (!enabled && !Globals.PlayerController.PlayerInfo.CurrInteractableObject)
        { // there is not one active, make this one active
            EnableThisOne();
        }
    }

    void OnTriggerExit2D()
    {
        if(Globals.PlayerController.PlayerInfo.CurrInteractableObject == this)
        { // we can only disable the current interactable if this is the current interactable
            DisableObject();
        }
    }

    void OnDisable()
    {
        // Setting enabled to false also fires OnDisable but leaves activeSelf true, so
        // DisableObject and AnimationFreeze don't reach this branch.
        if (!gameObject.activeSelf)
        { // this means that we were deactivated by the main fixture being deactivated by the object being destroyed (for example, which requires calling OnTriggerExit2D)
            OnTriggerExit2D();
        }
    }

    private void DisableObject()
    {
        enabled = false;
        TheSR.enabled = false;
        Globals.PlayerController.PlayerInfo.CurrInteractableObject = null;
    }

    public void ActivateTeleporter()
    { // this function is used to get around the ability to use objects that we're currently sitting on during the teleport sequence (there was a problem with having multiple interactable objects on the same tile)
        MainGO.GetComponent<FixtureTeleporter>().ActivateObject();
    }

    public void ActivateObject()
    {
        if (!gameObject.activeSelf)
        { // don't let the player access anything on a dying Terrator
            return;
        }

        // Type values without a case do nothing. MainGO must carry the component that matches its
        // type.
        switch (InteractableType)
        {
            case 0: // door button
                MainGO.GetComponent<FixtureDoorButton>().ActivateObject();
                break;
            case 1: // oxygen station
                MainGO.GetComponent<FixtureOxygenStation>().ActivateObject();
                break;
            case 2: // teleporter
                if (!Globals.LevelController.TerratorSpawner.IsTerratorDying())
                { // only do this if the Terrator is not dying
                    MainGO.GetComponent<FixtureTeleporter>().ActivateObject();
                }
                break;
            case 3: // pickup item
                MainGO.GetComponent<PhysObject>().PickupItem();
                break;
            case 4: // puzzle chest
                MainGO.GetComponent<FixturePuzzleChest>().ActivateObject();
                break;
            case 5: // portal
                MainGO.GetComponent<FixturePortal>().ActivateObject();
                break;
            case 6: // freezer
                MainGO.GetComponent<FixtureFreezer>().ActivateObject();
                break;
            case 7: // Lost & Confused grave marker
                MainGO.GetComponent<FixtureUnknownGrave>().ActivateObject();
                break;
        }
    }

    public void DeActivateObject()
    {
        // Only the oxygen station reacts to deactivation.
        switch (InteractableType)
        {
            case 1: // oxygen station
                MainGO.GetComponent<FixtureOxygenStation>().DeActivateObject();
                break;
        }

    }


}
