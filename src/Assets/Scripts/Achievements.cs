/*
 * Tracks which achievements are unlocked and keeps them in step with Steam and a local database
 * table. Start builds one record per API name and one hidden UI item per achievement. It then
 * loads the saved rows, re-sends any that were unlocked but never confirmed, registers the Steam
 * callbacks and requests the current stats. Update retries the Steam request every five seconds
 * until stats arrive. The Steam callbacks and AchievementUnlock all change the same records, which
 * AchievementsSaveLocal writes back to the table. ReCheckAchievementStats re-runs the game-state
 * checks that can unlock achievements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class Achievements : MonoBehaviour
{
    public AchievementsWindow TheAchievementsWindow;
    public GameObject TheAchievementItemPrefab;
    public GameObject TheAchievementistContainer;

    // private vars.
    private Dictionary<string, AchievementData> TheAchievements = new Dictionary<string, AchievementData>();
    /// <summary>
    /// Set true by SetSteamOverlayPause and false only when Steam reports that the overlay has
    /// closed.
    /// </summary>
    private bool steamOverlayOpen = false;
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;
    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated = null;
    /// <summary>
    /// Reset to false by each GetDataFromSteam call, and set true only by a successful stats
    /// callback for this app.
    /// </summary>
    private bool gotDataFromSteam = false;
    /// <summary>
    /// Filled in by GetDataFromSteam, and used to ignore stats callbacks for other game IDs.
    /// </summary>
    private CGameID ourAppID;
    /// <summary>
    /// Time.time of the last Steam request attempt, which paces the retries in Update.
    /// </summary>
    private float lastSteamConnectTryTime = 0;

    private class AchievementData
    {
        public int AchievementID;
        public bool AchievementUnlocked;
        public int AchievementUnlockTime;
        /// <summary>
        /// Set only once Steam confirms the unlock or reports it as already unlocked;
        /// AchievementUnlock leaves it unchanged.
        /// </summary>
        public bool AchievementSentToSteam;
    }

    void Awake()
    {
        // Awake runs before any Start, so other components can reach this instance through Globals
        // from their own Start.
        Globals.Achievements = this;
    }

    void Start()
    {
        if (Consts.ENV_ACHIEVEMENTS_ENABLED == false)
        {
            // Disabling the component also stops Update, so no Steam retries run.
            enabled = false;
            return;
        }

        float achItemHTot = 0;
        int numOfAchEnabled = 0;

        // first up, lets populate the Achievements list.
        for (int a = 0; a < Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length; a++)
        {
            TheAchievements.Add(Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[a], new AchievementData { AchievementID = a });

            // also populate the Achievements Window.
            GameObject newAchievement = Instantiate(TheAchievementItemPrefab, TheAchievementistContainer.transform);
            newAchievement.GetComponent<AchievementItem>().TheAchievementWindow = TheAchievementsWindow;
            newAchievement.GetComponent<AchievementItem>().TheAchievementName.text = Consts.ACHIEVEMENTS.ACHIEVE_NAME[a];
            newAchievement.GetComponent<AchievementItem>().TheAchievementName.color = Globals.GUIController.AchievementTextGrey;
            newAchievement.GetComponent<AchievementItem>().TheAchievementDesc.text = Consts.ACHIEVEMENTS.ACHIEVE_DESC[a];
            newAchievement.GetComponent<AchievementItem>().TheAchievementDesc.color = Globals.GUIController.AchievementTextGrey;
            newAchievement.GetComponent<AchievementItem>().TheAchievementIcon.sprite = Globals.GUIController.AchievementIcons[a];

            // asign to acchievment window.
            TheAchievementsWindow.AchievementItemButtons.Add(newAchievement.GetComponent<AchievementItem>());

            // track the height of the item.
            achItemHTot = newAchievement.GetComponent<RectTransform>().sizeDelta.y;
            // Items are created inactive, so they are hidden when Start ends.
            newAchievement.SetActive(false);

            // get number of enabled achievements.
            if (Consts.ACHIEVEMENTS.ACHIEVE_ENABLED[a] == true)
            {
                // Only enabled achievements count toward the container height, although every
                // achievement gets an item.
                ++numOfAchEnabled;
            }
        }



        TheAchievementsWindow.TheAchievementTots.text = "0/0";





        // set the height of the achievements container.
        TheAchievementistContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ((numOfAchEnabled * achItemHTot) +
        (TheAchievementistContainer.GetComponent<VerticalLayoutGroup>().spacing * (numOfAchEnabled)))
        - (TheAchievementistContainer.GetComponent<VerticalLayoutGroup>().spacing) + (TheAchievementistContainer.GetComponent<VerticalLayoutGroup>().padding.top)
        /*set the padding-bottom*/+ (TheAchievementistContainer.GetComponent<VerticalLayoutGroup>().padding.bottom));

        // now get our achievements that we have already got from the local db.
        foreach (DataStoreDB.DataFields.AchievementData aRow in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.AchievementData, null, -1, -1))
        {
            // The row's AchievementID indexes the name array, so it must be below its length or
            // the lookup throws.
            if (TheAchievements.ContainsKey(Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[aRow.AchievementID]))
            {
                TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[aRow.AchievementID]].AchievementUnlocked = (aRow.AchievementUnlocked == 1 ? true : false);
                TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[aRow.AchievementID]].AchievementUnlockTime = aRow.AchievementUnlockTime;
                TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[aRow.AchievementID]].AchievementSentToSteam = (aRow.AchievementSentToSteam == 1 ? true : false);

                // if this achievement is still not sent to steam.
                if (SteamManager.Initialized == true && aRow.AchievementUnlocked == 1 && aRow.AchievementSentToSteam == 0)
                {
                    // This re-sends the unlock to Steam. It also overwrites the saved unlock time
                    // with the current time. SentToSteam stays false until
                    // OnUserAchievementReceived sees the store confirmed.
                    AchievementUnlock(aRow.AchievementID);
                }
            }
        }

        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnUserAchievementReceived);
        m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        steamOverlayOpen = false;

        // Runs after the callbacks are registered, so the stats reply can be handled.
        GetDataFromSteam();
    }

    void GetDataFromSteam()
    {
        gotDataFromSteam = false;
        // Stamped before the Initialized check, so a failed attempt still waits the full five
        // seconds before Update tries again.
        lastSteamConnectTryTime = Time.time;
        if (SteamManager.Initialized == false)
        {
            return;
        }

        ourAppID = new CGameID(SteamUtils.GetAppID());
        // The result arrives later through OnUserStatsReceived.
        SteamUserStats.RequestCurrentStats();
    }

    void Update()
    {
        // check for connection OR if we havent got data from steam.
        if (SteamManager.Initialized == false || gotDataFromSteam == false)
        {
            // if we havent connect for 5seconds, try and connect again.
            if (Time.time - lastSteamConnectTryTime > 5.0f)
            {
                // Five seconds after the last attempt, Update tries to reconnect and then requests
                // stats again. GetDataFromSteam restamps the time, which sets the retry period.
                // Once stats arrive and Steam stays initialized, Update does nothing.
                SteamManager.SAMA_Reconnect();
                GetDataFromSteam();
            }
            return;
        }
    }

    void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
        if (SteamManager.Initialized == false)
        {
            return;
        }

        if (pCallback.m_bActive != 0)
        {
            // Any nonzero m_bActive counts as the overlay opening.
            SetSteamOverlayPause();
        }
        else
        {
            steamOverlayOpen = false;
        }
    }

    public bool IsSteamOverLayOpen()
    {
        return steamOverlayOpen;
    }

    public void SetSteamOverlayPause()
    {
        steamOverlayOpen = true;
        // The escape menu opens only when a world is loaded (CurrWorldID is not -1), no world is
        // loading and no modal is open. The overlay flag is set in all cases.
        if (Globals.DataStoreGeneral.CurrWorldID != -1 && Globals.DataStoreGeneral.LoadingWorld == false &&
           Globals.GUIController.IsModalOpen() == false)
        {
            Globals.GUIController.DisplayIngameGUI("ESC_MENU");
        }
    }

    void OnUserAchievementReceived(UserAchievementStored_t pCallback)
    {
        if (SteamManager.Initialized == false)
        {
            return;
        }

        // Callbacks for other games or unknown names are ignored. The unlock time comes from
        // Steam, and the return value of the query is not checked.
        if (pCallback.m_nGameID == (ulong)ourAppID && TheAchievements.ContainsKey(pCallback.m_rgchAchievementName))
        {
            bool unlocked;
            uint unlockTime;
            SteamUserStats.GetAchievementAndUnlockTime(pCallback.m_rgchAchievementName, out unlocked, out unlockTime);
            TheAchievements[pCallback.m_rgchAchievementName].AchievementSentToSteam = true;
            TheAchievements[pCallback.m_rgchAchievementName].AchievementUnlocked = true;
            TheAchievements[pCallback.m_rgchAchievementName].AchievementUnlockTime = (int)unlockTime;
        }
    }

    // This tells us that we have all the stats from steam.
    void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (SteamManager.Initialized == false)
        {
            return;
        }

        // A result other than OK leaves gotDataFromSteam false, so Update keeps retrying.
        if (pCallback.m_nGameID == (ulong)ourAppID)
        {
            if (pCallback.m_eResult == EResult.k_EResultOK)
            {
                for (int a = 0; a < Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length; a++)
                {
                    if (Consts.ACHIEVEMENTS.ACHIEVE_ENABLED[a] == false)
                    {
                        continue;
                    }

                    bool unlocked;
                    uint unlockTime;

                    // ask steam for achievements.
                    if (SteamUserStats.GetAchievementAndUnlockTime(Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[a], out unlocked, out unlockTime) == true)
                    {
                        // Only achievements Steam reports as unlocked overwrite the local record.
                        // An achievement unlocked locally but still locked on Steam keeps its
                        // local state and stays unsent.
                        if (unlocked == true)
                        {
                            TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[a]].AchievementUnlocked = unlocked;
                            TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[a]].AchievementUnlockTime = (int)unlockTime;
                            TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[a]].AchievementSentToSteam = true;
                        }
                    }
                }

                gotDataFromSteam = true;
            }
        }
    }

    public void AchievementUnlock(int aID)
    {
        // aID indexes ACHIEVE_ENABLED and the name array, so it must be a valid achievement index.
        if (Consts.ENV_ACHIEVEMENTS_ENABLED == false || Consts.ACHIEVEMENTS.ACHIEVE_ENABLED[aID] == false)
        {
            return;
        }

        // unlock the steam achievement.
        string aName = Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[aID];
        if (SteamManager.Initialized == true)
        {
            SteamUserStats.SetAchievement(aName);
            // StoreStats pushes the change. Confirmation arrives through
            // OnUserAchievementReceived.
            SteamUserStats.StoreStats();
        }

        // update achievement record.
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Unix time in whole seconds, cast to int. Each repeat call replaces the earlier time, and
        // the local record is updated even when Steam is unavailable.
        int unlockTime = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
        TheAchievements[aName].AchievementUnlocked = true;
        TheAchievements[aName].AchievementUnlockTime = unlockTime;
    }

    public bool IsAchievementGot(string aID)
    {
        // The key is the API name, not the numeric ID. Unknown names throw.
        return TheAchievements[aID].AchievementUnlocked;
    }

    // return achievements in a string form.
    public string GetAchievementsData()
    {
        if (Consts.ENV_ACHIEVEMENTS_ENABLED == false)
        {
            // Disabled achievements return an empty string.
            return "";
        }

        string aos = "";

        for (int i = 0; i < Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length; i++)
        {
            // Each achievement, in ID order, adds "unlocked:time:sent:", with a colon after every
            // field including the last. For example, one unlocked and sent at time 500 followed by
            // a locked one gives "1:500:1:0:0:0:".
            aos +=
            /*unlocked*/ (TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementUnlocked == true ? 1 : 0) + ":" +
            /*unlock time*/ TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementUnlockTime + ":" +
            /*got sent to steam*/ (TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementSentToSteam == true ? 1 : 0) + ":";
        }

        return aos;

    }

    // did we get the data from steam ?
    public bool GotAchievementDataFromSteam()
    {
        return (gotDataFromSteam == true && SteamManager.Initialized == true);
    }

    // save all achievement data.
    public void AchievementsSaveLocal()
    {
        if (Consts.ENV_ACHIEVEMENTS_ENABLED == false)
        {
            return;
        }

        // The write must open with TableWriteInit, add the rows, and end with TableWriteClose.
        // Every ID is written, disabled ones included, so the loading loop in Start finds a row
        // for each.
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.AchievementData, -1, -1);
        for (int i = 0; i < Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length; i++)
        {
            Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.AchievementData, new DataStoreDB.DataFields.AchievementData()
            {
                AchievementID = i,
                AchievementUnlocked = TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementUnlocked == true ? 1 : 0,
                AchievementUnlockTime = TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementUnlockTime,
                AchievementSentToSteam = TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementSentToSteam == true ? 1 : 0
            });
        }
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.AchievementData);
    }

    // DEBUG FUNC.
    public void DEBUG_Relock_All_Achievements()
    {
        // relock the steam achievements.
        if (SteamManager.Initialized == true)
        {
            // The local records are cleared only while Steam is initialized. The save below runs
            // either way, so without Steam it rewrites the unchanged data.
            for (int i = 0; i < Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length; i++)
            {
                if (Consts.ACHIEVEMENTS.ACHIEVE_ENABLED[i] == false)
                {
                    continue;
                }

                SteamUserStats.ClearAchievement(Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]);
                TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementUnlocked = false;
                TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementUnlockTime = 0;
                TheAchievements[Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]].AchievementSentToSteam = false;
            }
            SteamUserStats.StoreStats();
        }

        // save the achievement data.
        AchievementsSaveLocal();
    }

    public void ReCheckAchievementStats()
    {
        if (Consts.ENV_ACHIEVEMENTS_ENABLED == false)
        {
            return;
        }

        Globals.DataStoreStats.AchievementsBlocksMinedChk();

        // terrator killed checks.
        for (int a = 0; a < Consts.TERRATOR.NUMBER_TO_SPAWN.Length; a++)
        {
            // Reads the world rows of the current game for terrator type a.
            foreach (DataStoreDB.DataFields.GameWorldData gWRow in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameWorldData, null, Globals.DataStoreGeneral.CurrGameID, a))
            {
                // The unlock needs an exact match between kills and the spawn count for that type,
                // not a count above it.
                if (gWRow.TerratorsKilled.Value == Consts.TERRATOR.NUMBER_TO_SPAWN[a])
                {
                    // Types 0 to 3 map to achievement IDs 9, 7, 6 and 8. Any higher type unlocks
                    // nothing here but still reaches the check for 22 below.
                    switch (a)
                    {
                        case 0:
                            Globals.Achievements.AchievementUnlock(9);
                            break;
                        case 1:
                            Globals.Achievements.AchievementUnlock(7);
                            break;
                        case 2:
                            Globals.Achievements.AchievementUnlock(6);
                            break;
                        case 3:
                            Globals.Achievements.AchievementUnlock(8);
                            break;
                    }
                    if(gWRow.KilledDuringBossFight.Value == false)
                    {
                        // Achievement 22 unlocks when the finished type's kills were not made
                        // during a boss fight.
                        Globals.Achievements.AchievementUnlock(22);
                    }
                }
            }
        }

        // ship network building achievement.
        Globals.ShipNetwork.AchievementsCompleteGameChk();

        // ship system achievements.
        Globals.ShipCustomize.AchievementsChkBuiltItems();

        // inventory achievements.
        Globals.DataStoreInventory.AchievementInvTotalsConsume(DataStoreInventory.INVENTORYITEM_TYPE.BATTERY);
        // Each inventory type is checked by its own call.
        Globals.DataStoreInventory.AchievementInvTotalsConsume(DataStoreInventory.INVENTORYITEM_TYPE.MATERIAL);
        Globals.DataStoreInventory.AchievementInvTotalsToShip();

        // The remaining checks are done by the stats store, which decides itself whether to call
        // AchievementUnlock.
        Globals.DataStoreStats.AchievementsUnlockedDoorsChk();
        Globals.DataStoreStats.AchievementsEaten10TimesChk();
        Globals.DataStoreStats.AchievementsEnemiesKilledChk();
        Globals.DataStoreStats.AchievementsPuzzelOrderChk();
    }

}
