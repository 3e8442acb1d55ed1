/*
 * Fills the stats panel from DataStoreStats when it opens, shows it as a modal, and closes it on
 * Escape, a click or controller cancel. As in MiniMapHelp, Update skips the opening frame. Most
 * counters are per-planet arrays added up by Total. Deaths and upward teleports come from the
 * totals DataStoreStats computes itself. GotAllDemoItems does not touch the panel; it only reads
 * the inventory.
 */
using UnityEngine;
using TMPro;

// The STATS panel: the passive statistics that DataStoreStats keeps, summed over the planets
public class Statistics : MonoBehaviour
{
    public TextMeshProUGUI TheStats;

    private int openedFrame;

    void Update()
    {
        if (Time.frameCount == openedFrame)
        {
            return;
        }
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.KeyBoardMouseClick() || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            CloseWindow();
        }
    }

    public void OpenWindow()
    {
        openedFrame = Time.frameCount;
        DataStoreStats stats = Globals.DataStoreStats;
        float playTime = 0f;
        // Only planets 0 to 3 are summed here, while Total adds however many entries each array
        // holds.
        for (int p = 0; p < 4; p++)
        {
            playTime += stats.GetPlayTime(p);
        }
        // Converts seconds to whole minutes, then splits them into hours and minutes. For example,
        // 8130.5 s gives 135 min, shown as "2h 15m"; the partial minute is dropped.
        int minutes = (int)(playTime / 60f);

        TheStats.text = "Play time: " + (minutes / 60) + "h " + (minutes % 60).ToString("00") + "m\n" +
                        "Blocks mined: " + Total(stats.NumBlocksMined) + "\n" +
                        "Blocks seen: " + Total(stats.NumBlocksSeen) + "\n" +
                        "Enemies killed: " + Total(stats.NumEnemiesKilled) + "\n" +
                        "Times eaten: " + Total(stats.NumTimesEaten) + "\n" +
                        "Times died: " + stats.TotalTimesDied() + "\n" +
                        "Times teleported up: " + stats.TotalTimesTeleportedUp() + "\n" +
                        "Puzzles completed: " + Total(stats.NumPuzzlesCompleted) + "\n" +
                        "Puzzles reset: " + Total(stats.NumTimesResetPuzzle) + "\n" +
                        "Doors unlocked: " + Total(stats.NumDoorsUnlocked) + "\n" +
                        "Teleporters found: " + Total(stats.NumTeleportersSeen) + "\n" +
                        "Oxygen stations found: " + Total(stats.NumOxygenStationsSeen);

        gameObject.SetActive(true);
        Globals.GUIController.ModalShow(gameObject);
    }

    public void CloseWindow()
    {
        if (Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            Globals.LevelController.UnPauseGame();
        }
        gameObject.SetActive(false);
        Globals.GUIController.ModalHide();
        Globals.GUIController.PanelClosed();
    }

    // Demo: every collectable item found on the demo's planet (Metis)
    public bool GotAllDemoItems()
    {
        // Returns false at the first item that is shown in the inventory, has the Metis bit set in
        // ItemDistribution and is still unknown. If no type is displayed, the result is true.
        for (int t = 0; t < Globals.DataStoreInventory.GetTypesCount(); t++)
        {
            if (!Globals.DataStoreInventory.IsTypeDisplayedInInv(t))
            {
                continue;
            }
            for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(t); i++)
            {
                if (Utils.IsBitSet(Globals.DataStoreInventory.GetItem(t, i).ItemDistribution, Consts.WORLDS.WORLD_METIS) && Globals.DataStoreInventory.IsUnknown(t, i))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// An empty array gives 0.
    /// </summary>
    private int Total(int[] stat)
    {
        int total = 0;
        for (int p = 0; p < stat.Length; p++)
        {
            total += stat[p];
        }
        return total;
    }
}
