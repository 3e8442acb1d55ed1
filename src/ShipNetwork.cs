/*
 * Animates two entity icons that take turns chattering. At random intervals it plays an
 * alternating sequence of chatter sounds and jitters the speaking icon around its spot while the
 * sound runs. Chatter is suspended while time is frozen, a modal is open or the ship screen is
 * disabled, and a fresh random schedule is drawn on resuming. Each frame it also forwards keyboard
 * navigation to the first tab scroll view. A coroutine returns every pirate-list group's items to
 * inventory one unit at a time between two slide shows, then saves and plays end credits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShipNetwork : MonoBehaviour {
	public GameObject ShipMsgItem;
	public ShipNetTabScrollView[] TabScrollViews;
	
	public Image EntityIcon1;
	public Image EntityIcon2;

	public PanelBackgroundAI TheBackground;

	/// <summary>
	/// Speaker sequence of 0s and 1s in alternation; alientChatCurr indexes it.
	/// </summary>
	List<int> alienChatterOrder = new List<int>();
	float alienChatterNextTime;
	bool alienChatterActive;
	int alientChatCurr;
	bool doingSomething;
	/// <summary>
	/// Jitter state: the icon moves from lerpFrom toward a random point within 30 units of
	/// lerpCentral, then waits until pauseLerpEnd, where 0 means no pause has started.
	/// </summary>
	Vector2 lerpTo;
	Vector2 lerpFrom;
	float lerp;
	Vector2 lerpCentral;
	float pauseLerpEnd;
	Vector2 entityDefaultPos1;
	Vector2 entityDefaultPos2;
	/// <summary>
	/// False until the first chatter after enabling, so the first wait is 10–19 s and later ones
	/// 30–89 s.
	/// </summary>
	bool doneFirst;

	/// <summary>
	/// Registers itself globally, stores both icons' starting positions, and blacks out the second
	/// icon if the game is already complete.
	/// </summary>
	void Awake() {
		Globals.ShipNetwork = this;
		entityDefaultPos1 = EntityIcon1.GetComponent<RectTransform>().anchoredPosition;
		entityDefaultPos2 = EntityIcon2.GetComponent<RectTransform>().anchoredPosition;
		if (Globals.DataStoreInventory.IsGameComplete()) {
			DisablePirate();
		}
	}

	void OnEnable() {
		doneFirst = false;
		setupRandomChat();
		doingSomething = false;
	}

	/// <summary>
	/// Integer Random.Range excludes its max, so the first speaker is 0 or 1 and the sequence has
	/// 2–5 entries. For example, start 1 with count 3 gives [1,0,1].
	/// </summary>
	void setupRandomChat() {
		if (doneFirst) {
			alienChatterNextTime = Time.time + Random.Range(30, 90);
		} else {
			alienChatterNextTime = Time.time + Random.Range(10, 20);
		}
		alienChatterOrder.Clear();
		int curr = Random.Range(0, 2);
		int numChats = Random.Range(2, 6);
		for (int x = 0; x < numChats; x++) {
			alienChatterOrder.Add(curr);
			curr = (curr == 0 ? 1 : 0);
		}
		alientChatCurr = 0;
	}

	void OnDisable() {
		if (Globals.SoundController.IsChatting()) {
			Globals.SoundController.StopChat();
		}
	}

	void Update() {
		// Any pause sets doingSomething, so when it clears a new schedule is drawn instead of
		// firing an overdue chat at once.
		if (Time.timeScale == 0f) {
			doingSomething = true;
			return;
		}
		if (Globals.GUIController.IsModalOpen() || Globals.ShipComputer.ScreenDisable.activeInHierarchy) {
			doingSomething = true;
			return;
		}
		if (doingSomething) {
			setupRandomChat();
			doingSomething = false;
		}
		if (!Globals.DataStoreInventory.IsGameComplete()) {
			if (Time.time > alienChatterNextTime) { 
				if (!alienChatterActive) {
					int chat;
					// Speaker 0 plays one chatter id and animates EntityIcon2; speaker 1 plays the
					// other id and animates EntityIcon1.
					if (alienChatterOrder[alientChatCurr] == 0) {
						chat = 153;
						lerpCentral = EntityIcon2.GetComponent<RectTransform>().anchoredPosition;
					} else {
						chat = 154;
						lerpCentral = EntityIcon1.GetComponent<RectTransform>().anchoredPosition;
					}
					// The text is a run of 'x' of random length 20–199.
					string randomText = new string('x', Random.Range(20, 200));
					Globals.SoundController.PlaySoundChatter(chat, randomText); 
					alienChatterActive = true;
					doneFirst = true;
					lerp = 0;
				}
				// When the sound ends the next speaker is due; after the last one a new schedule
				// replaces the sequence and resets the index.
				if (alienChatterActive && !Globals.SoundController.IsChatting()) {
					alientChatCurr++;
					alienChatterActive = false;
					if (alientChatCurr >= alienChatterOrder.Count) {
						setupRandomChat();
					}
				}
			}
		}
		// Each frame lerps from the icon's current position with a rising factor, so it eases
		// toward the target over about 0.5 s of unscaled time. It then waits 0.1–0.5 s before
		// picking a new target.
		if (Globals.SoundController.IsChatting() && !Globals.SoundController.IsChattingPause()) {
			if (lerp == 0) {
				lerpTo = lerpCentral + Random.insideUnitCircle * 30;
				if (alienChatterOrder[alientChatCurr] == 0) {
					lerpFrom = EntityIcon2.GetComponent<RectTransform>().anchoredPosition;
				} else {
					lerpFrom = EntityIcon1.GetComponent<RectTransform>().anchoredPosition;
				}
			}
			lerp += Time.unscaledDeltaTime * 2f;
			if (lerp > 1f) {
				lerp = 1f;
			}
			if (alienChatterOrder[alientChatCurr] == 0) {
				lerpFrom = EntityIcon2.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(lerpFrom, lerpTo, lerp);
			} else {
				lerpFrom = EntityIcon1.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(lerpFrom, lerpTo, lerp);
			}
			if (lerp == 1) {
				if (pauseLerpEnd == 0) {
					pauseLerpEnd = Time.unscaledTime + Random.Range(.1f, .5f);
				}
				if (Time.unscaledTime > pauseLerpEnd) {
					pauseLerpEnd = 0;
					lerp = 0;
				}
			}
		}
		TabScrollViews[0].KeyBoardCheck();
	}

	/// <summary>
	/// Zeroes the count of inventory item (17, 4), clears its new-items effect if any, refreshes
	/// its display, then starts the end sequence.
	/// </summary>
	public void RansomWowium() {
		Globals.DataStoreInventory.GetItem(17, 4).ItemInvCount = 0;
		if (Globals.DataStoreInventory.GetItem(17, 4).NewItems > 0) {
			Globals.ShipInventory.ClearQtyEffect(17, 4);
		}
		Globals.ShipInventory.RefreshItem(17, 4);
		StartCoroutine(DoEndGame());
	}

	/// <summary>
	/// Does nothing unless the game is complete. It then unlocks achievement 17, adds 12 when no
	/// weapons were built, and calls two stats checks.
	/// </summary>
	public void AchievementsCompleteGameChk() {
		if (!Globals.DataStoreInventory.IsGameComplete()) {
			return;
		}
		Globals.Achievements.AchievementUnlock(17);
		if (Globals.DataStoreInventory.BuiltNoWeapons()) {
			Globals.Achievements.AchievementUnlock(12);
		}
		Globals.DataStoreStats.HasBeenEaten();
		Globals.DataStoreStats.PuzzleBeenReset();
	}

	/// <summary>
	/// Stages run in order, with each wait loop blocking until the slide show or credits finish
	/// before the next begins.
	/// </summary>
	IEnumerator DoEndGame() {
		AchievementsCompleteGameChk();

		Globals.SoundController.FadeOut(30, .1f, null);
		Globals.SoundController.PlaySoundFadeIn(103, .1f);
		Globals.ShipComputer.ScreenDisable.SetActive(true);
		Globals.ShipComputer.DialogSlideShow.StartSlideShow(1);
		Globals.DataStorePirateMessages.IssueMsg(93);
		Globals.DataStorePirateMessages.IssueMsg(94);
		Globals.DataStorePirateMessages.IssueMsg(95);
		Globals.DataStorePirateMessages.IssueMsg(96);
		Globals.DataStorePirateMessages.IssueMsg(97);

		while (Globals.ShipComputer.DialogSlideShow.gameObject.activeInHierarchy) {
			yield return null;
		}

		// Each pass returns one unit to every group still short of NeededQty, with passes spaced
		// 0.02 s apart. For example, groups needing 3 and 1 finish after three passes, plus one
		// empty pass that ends the loop. Type 20 items also go through PutAnimalBack.
		bool itemsLeft = true;
		float soundStart = 0;
		while (itemsLeft) {
			itemsLeft = false;
			for (int x = 0; x < Globals.DataStorePirateList.GetGroupsCount(); x++) {
				if (Globals.DataStorePirateList.GetGroup(x).GivenBackQty != Globals.DataStorePirateList.GetGroup(x).NeededQty) {
					Globals.DataStorePirateList.GetGroup(x).GivenBackQty++;
					int type = Globals.DataStorePirateList.GetGroup(x).ItemType;
					int itemID = Globals.DataStorePirateList.GetGroup(x).ItemIDs[0];
					if (type == 20) {
						Globals.DataStoreInventory.PutAnimalBack(itemID);
					}
					Globals.DataStoreInventory.GetItem(type, itemID).ItemInvCount++;
					Globals.ShipInventory.ClearQtyEffect(type, itemID, true);
					Globals.ShipInventory.RefreshItem(type, itemID);
					itemsLeft = true;
				}
			}
			for (int aType = 0; aType < Globals.DataStoreInventory.GetTypesCount(); aType++) {
				for (int item = 0; item < Globals.DataStoreInventory.GetItemsCount(aType); item++) {
					if (Globals.DataStoreInventory.IsTypeDisplayedInInv(aType) || aType == 20) {
						Globals.ShipInventory.ClearQtyEffect(aType, item, true);
					}
				}
			}
			yield return new WaitForSeconds(.02f);
			// The tick sound plays at most about every 0.15 s; soundStart 0 lets the first pass
			// play it.
			if (Time.time - soundStart > 0.15f) {
				Globals.SoundController.PlaySound(3);
				soundStart = Time.time;
			}
		}
		yield return new WaitForSeconds(2f);
		Globals.ShipComputer.DialogSlideShow.StartSlideShow(2);

		while (Globals.ShipComputer.DialogSlideShow.gameObject.activeInHierarchy) {
			yield return null;
		}
		Globals.ShipComputer.SaveGame();
		Globals.GUIController._EndCredits.StartEndCredits();
		while (!Globals.GUIController._EndCredits.Finished) {
			yield return null;
		}

		// Fades the screen, swaps the music back once the fade-out finishes, and then re-enables
		// the screen.
		Globals.GUIController.Fade(-1, 1f);
		Globals.SoundController.FadeOut(103, .1f, () => {
			Globals.SoundController.PlaySoundFadeIn(30, 30);
		});
		DisablePirate();
		Globals.ShipComputer.ScreenDisable.SetActive(false);
	}

	void DisablePirate() {
		EntityIcon2.color = Color.black;
	}
}
