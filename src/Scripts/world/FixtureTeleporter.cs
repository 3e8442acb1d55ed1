/*
 * Sends the player back to the ship. ActivateObject freezes the player and gameplay, empties the
 * backpack and starts SaveAndTeleport. That coroutine saves general data, records this teleporter
 * as current unless it is fixture type 8, waits for the level save, then teleports.
 * TeleporterSaveData stores the status and corner position. A type 8 teleporter sets the aura-seen
 * flag the first time something enters its trigger outside terrator levels.
 */
using System.Collections;
using UnityEngine;
using static DataStoreDB.DataFields;
using static DataStoreDB;
using static Utils.Trace;

public class FixtureTeleporter : MonoBehaviour
{
    public FixtureController theController;
	public GameObject         Trigger;
	public ParticleSystem     TheParticles;

	public int TeleporterStatus; // 0 - Not seen, 1 - Seen,  2 - Just Transported To

	void Start()
    {

        GetComponent<SpriteAnimator>().AnimationSetFixture();
        GetComponent<SpriteAnimator>().AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 0, 0.05f, 0f, true, false, false, 0);

	}

	public void ActivateObject()
	{
		Utils.Trace.InWorld = false;
		Globals.DataStoreStats.NumTimesTeleportedUp[Globals.DataStoreGeneral.CurrWorldID]++;
		Globals.PlayerController.PlayerInfo.FreezePlayer();
		Globals.Blocks.HideCursorBlock();
		// Gameplay is frozen and the backpack emptied before any saving starts.
		Time.timeScale = 0;// Freeze the gameplay

		Globals.DataStoreInventory.EmptyBackPack();

        StartCoroutine(SaveAndTeleport());

    }

	IEnumerator SaveAndTeleport()
	{
		// Sets the message flag so the pirate no longer nags you about messaging when you go through the door
		if (!Globals.DataStoreGeneral.MsgPirateNagPassedTutorialDoor && Globals.DataStoreGeneral.CurrWorldID == 2 && Globals.LevelController.TheDoors[Consts.Difficulty.REFLEX_FIRST_DOOR].GetComponent<FixtureDoor>().doorState != Consts.DoorStates.OPENED)
        {
            Globals.DataStoreGeneral.MsgPirateNagPassedTutorialDoor = true;
        }

        Globals.DataStoreGeneral.SaveData();
        // Only teleporters that aren't type 8 take status 2, become the current teleporter and
        // mark their 2x2 tiles seen, all before SaveLevel runs.
        if (theController.FixtureType != 8)
        {
			TeleporterStatus = 2;
			Globals.DataStoreGeneral.CurrentTeleporter = theController.FixtureID;
			Globals.Blocks.SetSeen((int)transform.position.x,     (int)transform.position.y, true, true);
			Globals.Blocks.SetSeen((int)transform.position.x - 1, (int)transform.position.y, true, true);
			Globals.Blocks.SetSeen((int)transform.position.x - 1, (int)transform.position.y - 1, true, true);
			Globals.Blocks.SetSeen((int)transform.position.x,     (int)transform.position.y - 1, true, true);
		}

		// Teleporting waits until the level save coroutine has finished.
		yield return Globals.LevelController.SaveLevel();

        if (theController.FixtureType == 8)
            Globals.GUIController.TeleportToShip(null, -1, true);
        else
			Globals.GUIController.TeleportToShip(null, -1, false);

	}

	public void TeleporterSaveData() 
	{
		// need to do this here as the pivot point is different from when loading
		int posX = (int)(transform.position.x - theController.FixtureSize.x / 2);
		// Converts the centre to a corner: position (10.5, 20.5) with size (3, 3) gives (9, 19)
		// after the int cast.
		int posY = (int)(transform.position.y - theController.FixtureSize.y / 2);
		// Only promotes 0 to 1 when that tile is seen; status 2 is kept as it is.
		if(TeleporterStatus == 0 && Globals.Blocks.IsSeen(posX, posY)) TeleporterStatus = 1;

        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameTeleporterData, new GameTeleporterData{TeleporterID = theController.FixtureID, TeleporterStatus = TeleporterStatus, TeleporterPosX = posX, TeleporterPosY = posY});
	}

	public void OnTriggerEnter2D(Collider2D collision)
	{
		// AuraSeenSecretTeleporter makes this count only once, and any collider entering the
		// trigger counts.
		if (!Globals.DataStoreGeneral.IsTerratorLevel && theController.FixtureType == 8 && !Globals.DataStoreGeneral.AuraSeenSecretTeleporter)
		{
			theController.FixtureSetSeen();
			Globals.DataStoreStats.NumTeleportersSeen[Globals.DataStoreGeneral.CurrWorldID]++;
			Globals.DataStoreGeneral.AuraSeenSecretTeleporter = true;
		}
	}

}
