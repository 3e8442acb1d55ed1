/*
 * Acts as a switch for a FixtureFreezerMain: activating it sends this fixture's ID to
 * ActivateBeam. SetFrozen covers it in ice and disables its trigger. BreakFreezeIce plays the ice
 * breaking and re-enables the trigger. DisableFreezer shuts the switch off and sets the main
 * freezer's FreezerDisabled flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class FixtureFreezer : MonoBehaviour
{
    public FixtureController theController;
    public FixtureFreezerMain theFixtureFreezeMain;

    public GameObject Trigger;

    public SpriteAnimator TheFreezeSprite;
    public GameObject TheFreezerButtonBreakParticles;

    /// <summary>
    /// Set by SetFrozen and cleared by BreakFreezeIce; IsFrozen reports it.
    /// </summary>
    bool frozen = false;

    SpriteAnimator _anim;
    void Awake()
    {

        _anim = GetComponent<SpriteAnimator>();
        _anim.AnimationSetFixture();
        _anim.AnimationSet(11, theController.FixtureType, 2, 0.1f, 0, true, false, false, 0, false, 1, 1, 0);

        // The ice sprite stays hidden until SetFrozen.
        TheFreezeSprite.gameObject.SetActive(false);
    }

    public bool IsFrozen()
    {
        return frozen;
    }

    public void SetFrozen()
    {
        Trigger.SetActive(false);
        frozen = true;

        TheFreezeSprite.gameObject.SetActive(true);
        TheFreezeSprite.AnimationSetFixture();
        TheFreezeSprite.AnimationSet(5, 0, 7, 0.1f, 0, true, false, false, 0, false, 1, 1, 0);


        _anim.SwapSprite(11, theController.FixtureType, 0, 0.1f, false);
    }

    public void BreakFreezeIce()
    {
        Trigger.SetActive(true);
        frozen = false;
        TheFreezeSprite.AnimationSet(5, 0, 6, 0.05f, 0, false, false, false, 0, false, 1, 1, 0);
        Globals.SoundController.PlaySoundForce(86);
        _anim.SwapSprite(11, theController.FixtureType, 2, 0.1f, false);
        TheFreezerButtonBreakParticles.SetActive(true);

    }

    public void ActivateObject()
    {
        theFixtureFreezeMain.ActivateBeam(theController.FixtureID);
    }

    // when main freezer is doing thaw..
    public void SetFreezerAnim(int st)
    {
        _anim.SwapSprite(11, theController.FixtureType, st, 0.1f, false);
    }

    public void DisableFreezer()
    {
        // Unlike SetFrozen, which BreakFreezeIce can undo, nothing in this class turns the trigger
        // back on after this.
        Trigger.SetActive(false);
        theController.FixtureLight.gameObject.SetActive(false);
        _anim.SwapSprite(11, theController.FixtureType, 0, 0.1f, false);
        theFixtureFreezeMain.FreezerDisabled = true;
    }
}
