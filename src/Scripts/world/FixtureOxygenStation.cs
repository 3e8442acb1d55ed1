/*
 * Holds an oxygen supply that the player draws from. ActivateObject moves as much oxygen as the
 * player can take, shows floating text and shrinks the supply bar. When the supply reaches zero,
 * by drawing or through SetOxygen, the station dims, its animation freezes and its minimap tiles
 * switch to the empty sprite. SaveData stores the level only when it differs from the maximum, and
 * Start shows frame 2 when the level is already empty.
 */
using UnityEngine;
using static DataStoreDB.DataFields;
using static Utils.Trace;

public class FixtureOxygenStation : MonoBehaviour
{
    public FixtureController		theController;
    public GameObject                Trigger;
    public GameObject               SupplyBar;
    public GameObject               SupplyBarLevel;
    public GameObject				Lights;
    public SpriteAnimator			_anim;
    public SpriteRenderer           TheSR;
    public ParticleSystem           TheParticles;

    float _oxygenMaxLevel =       200;	//seconds
    float _oxygenLevel = 200;
    private float _startedSound;
    private float _lastDisplayedTime;
    private float _amtSinceLastDisplay;

    /// <summary>
    /// pos is where the minimap tiles are updated if the new level is zero or below.
    /// </summary>
    public void SetOxygen(float value, Vector2 pos)
    {
        _oxygenLevel = value;
        RecalcBar();

        if (_oxygenLevel <= 0)
        {
            TheParticles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            DisableStation(pos);
        }


    }

    /// <summary>
    /// The bar scale is the used fraction. At level 150 of 200, x is 0.25 and the position becomes
    /// 0.2109375 * 0.75 / 2, about 0.079.
    /// </summary>
    void RecalcBar()
    {
        Vector3 curScale = SupplyBarLevel.transform.localScale;
        curScale.x = (_oxygenMaxLevel - _oxygenLevel) / _oxygenMaxLevel;
        SupplyBarLevel.transform.localScale = curScale;

        Vector3 curPos = SupplyBarLevel.transform.localPosition;
        curPos.x = 0.2109375f * (1f - curScale.x) / 2f;
        SupplyBarLevel.transform.localPosition = curPos;

    }

    void Start()
    {

        int frameNum = 0;
        if (_oxygenLevel <= 0)
            frameNum = 2;

        _anim.AnimationSetFixture();
        _anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 0, 0.1f, 0, true, false, false, frameNum);

    }


    public void DeActivateObject()
    {
    }

    public void ActivateObject()
    {

        // The transfer is the player's free room capped by what remains; for example, room 50 and
        // supply 30 gives 30.
        float amtAllowed = Globals.PlayerController.PlayerInfo.MaxOxygen - Globals.PlayerController.PlayerInfo.Oxygen;

        amtAllowed = Mathf.Min(amtAllowed, _oxygenLevel);

        // Zero means the player is full or the station is empty. A full player gets floating text
        // type 3 with a grunt; otherwise it is type 2 with the YIKE sound.
        if (amtAllowed == 0)
        {
            if (Globals.PlayerController.PlayerInfo.Oxygen == Globals.PlayerController.PlayerInfo.MaxOxygen)
            {
                if (Globals.LevelController.ftGroup.StartFT(SupplyBar.transform.position, 3))
                    Globals.SoundController.PlaySound(Consts.SoundFile.SND_PERSON_GRUNT);
            }
            else
                if (Globals.LevelController.ftGroup.StartFT(SupplyBar.transform.position, 2))
                    Globals.SoundController.PlaySound(Consts.SoundFile.SND_PERSON_YIKE);

        }
        else

        {

            // The text is looked up by the rounded-up amount, so 29.2 uses index 30. The sounds
            // and extra text play only when StartFT returns true.
            if (Globals.LevelController.ftGroup.StartFT(SupplyBar.transform.position, Consts.FLOATING_TEXT.TYPES.OXYGEN_COLLECT, GUIController.stringInts[(int)Mathf.Ceil(amtAllowed)]))
            {
                Globals.SoundController.PlaySound(Consts.SoundFile.SND_PERSON_GRUNT);
                // If less than 0.5 of room is left after this transfer, the full-tank text is also
                // shown.
                if (Globals.PlayerController.PlayerInfo.MaxOxygen - Globals.PlayerController.PlayerInfo.Oxygen - amtAllowed < 0.5f)
                    Globals.LevelController.ftGroup.StartFT(SupplyBar.transform.position, 3);
            }
            _oxygenLevel -= amtAllowed;

            RecalcBar();
            Globals.PlayerController.PlayerInfo.Oxygen += amtAllowed;
            Globals.DataStoreStats.NumOxygenBoost[Globals.DataStoreGeneral.CurrWorldID] += amtAllowed;

            if (_oxygenLevel <= 0)
            {
                Globals.SoundController.PlaySound(Consts.SoundFile.SND_OXYGEN_EMPTY);
                DisableStation(transform.position);
            }

        }

    }

    private void DisableStation(Vector2 pos)
    {
        if (Globals.DataStoreGeneral.CurrWorldID == 0)
            Lights.GetComponent<Light>().intensity = 0.5f;
        else
            Lights.SetActive(false);
        _anim.FreezeOnLastFrame(true);
        TheParticles.Stop(true, ParticleSystemStopBehavior.StopEmitting);

        // Updates the tile at pos and the neighbours at x - 1, y - 1 and both together, which
        // covers the 2x2 area of the station.
        Globals.GUI_Hud.MiniMap.UpdateSprite((int)pos.x, (int)pos.y, Globals.LevelController.FixtureOxygenEmptyIdx);
        Globals.GUI_Hud.MiniMap.UpdateSprite((int)pos.x - 1, (int)pos.y, Globals.LevelController.FixtureOxygenEmptyIdx);
        Globals.GUI_Hud.MiniMap.UpdateSprite((int)pos.x - 1, (int)pos.y - 1, Globals.LevelController.FixtureOxygenEmptyIdx);
        Globals.GUI_Hud.MiniMap.UpdateSprite((int)pos.x, (int)pos.y - 1, Globals.LevelController.FixtureOxygenEmptyIdx);



    }

    public bool IsOxygenStationEmpty()
    {
        return (_oxygenLevel <= 0);
    }





    public void SaveData()
    {
        // A full station writes no row.
        if (_oxygenLevel != _oxygenMaxLevel)
            Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameOxygenData, new GameOxygenData { OxygenID = theController.FixtureID, OxygenLevel = _oxygenLevel });
    }

}
