/*
 * Handles game start-up and shutdown. Awake can turn on alpha mode from the command line and hooks
 * exception reporting. Start then creates folders, loads settings, waits for the sprite atlases,
 * copies or upgrades stored data by version and shows the main menu disabled. A second later
 * WaitForCalm checks the data folders, fades in and hands control through EnableTheGame to
 * EnableTheGame2, which shows the demo panel, runs the alpha report or re-enables the menu.
 * ApplicationQuitStatus is shared state: it starts at 1, ExitGame sets 3 just before quitting, and
 * OnApplicationQuit sends it in the alpha quit report.
 */
using System;
using System.IO;
using UnityEngine.AddressableAssets;
using UnityEngine.Networking;
using UnityEngine.ResourceManagement.Diagnostics;
using UnityEngine.U2D;
using Microsoft.Win32;
using System.Collections;
using UnityEngine;

public class StartUp : MonoBehaviour
{
	/// <summary>
	/// Settings version read when UpgradeThem ran; it stays 0 unless an upgrade happened this
	/// session, and it is sent in every OutputSettings report.
	/// </summary>
	float upgradedThemFrom;

	/// <summary>
	/// Count of sprite atlases still to be handed to Unity; LoadSpriteAtlas sets it to 3, each
	/// delivered atlas lowers it, and the coroutine waits for 0.
	/// </summary>
	int waitForSpriteAtlas;

	/// <summary>
	/// Exit reason sent by OnApplicationQuit: 1 from Awake until something stores another value, 3
	/// after ExitGame.
	/// </summary>
	public int ApplicationQuitStatus;

	/// <summary>
	/// Further quit-status values; neither is assigned anywhere in this class.
	/// </summary>
	public static class AppQuitActions
	{
		public const int SHOP_EXIT_OUT = 4;
		public const int SHOP_EXIT_OUT2 = 7;
	}

	private void Awake()
	{
		// The -beta argument can only switch alpha mode on; without it the value already in
		// Consts.ENV_ALPHA stands.
		if (Utils.ChkCommandLineArg("-beta"))
		{
			Consts.ENV_ALPHA = true;
		}

		if (Consts.ENV_ALPHA)
        {
			// Both the main-thread and the threaded log events are hooked, so exceptions logged on
			// any thread reach logMsgRecv.
			Application.logMessageReceived += logMsgRecv;
			Application.logMessageReceivedThreaded += logMsgRecv;
		}

		ApplicationQuitStatus = 1;      // Unknown

		Globals.Startup = this;
		Cursor.visible = false;

		// The fade overlay is turned on here so it covers start-up loading; WaitForCalm later
		// calls Fade before the game is enabled.
		Globals.GUIController._ScreenFade.gameObject.SetActive(true);
	}

	public void logMsgRecv(string _condition, string _stackTrace, LogType _type)
    {
		// Only exceptions are reported, each as one immediate TYPE98 upload of condition and stack
		// trace, with no queue and no retry.
		if (_type == LogType.Exception)
		{
			StartCoroutine(Globals.StatsServer.UploadStatsInstant("TYPE98|" + Globals.DataStoreGeneral.Settings.SerialKey + "|" + _condition + "|" + _stackTrace));
		}
	}

	private void OnApplicationQuit()
	{
		if (!Consts.ENV_ALPHA)
		{
			return;
		}

		// Records how the quit happened. 0 means left Alt is not held, 1 means Alt is held, 2
		// means F4 went down this frame and 3 means F4 is held. Each later check overwrites the
		// earlier value.
		int keys = 0;
		if (Input.GetKey(KeyCode.LeftAlt))
		{
			keys = 1;
			if (Input.GetKeyDown(KeyCode.F4))
			{
				keys = 2;
			}
			if (Input.GetKey(KeyCode.F4))
			{
				keys = 3;
			}
		}

		int gid = -2;   // Non logical
		int wid = 2;    // Non logical
		// Each ID read has its own try block, so one lookup that throws still lets the report go
		// out.
		try
		{ 
			gid = Globals.DataStoreGeneral.CurrGameID; 
		} 
		catch
		{ 
			wid = -3; 
		}
		try
		{ 
			wid = Globals.DataStoreGeneral.CurrWorldID; 
		} 
		catch
		{ 
			wid = -3; 
		}

		// Uses the immediate upload rather than the queue, so this report does not wait behind
		// queued stats.
		StartCoroutine(Globals.StatsServer.UploadStatsInstant("TYPE97|" + Globals.DataStoreGeneral.Settings.SerialKey + "|" + ApplicationQuitStatus + "|" + keys + "|" + gid + "|" + wid));
	}

	/// <summary>
	/// Registers a late-binding atlas handler, then waits one frame at a time until three atlases
	/// have been delivered.
	/// </summary>
	IEnumerator LoadSpriteAtlas()
	{
		// Load Sprite Atlas
		waitForSpriteAtlas = 3;
		// The handler is never removed, so atlas requests after this coroutine ends are served the
		// same way.
		SpriteAtlasManager.atlasRequested += (tag, Action) =>
		{
			string atlasName = tag;
			// Any non-zero TextureLevel adds the _SD suffix, so tag Main is loaded as Main_SD.
			if (Globals.DataStoreGeneral.Settings.TextureLevel != 0)
			{
				// Loading Small Sprites specifically
				atlasName = atlasName + "_SD";
			}
			Addressables.LoadAssetsAsync<SpriteAtlas>(atlasName, op =>
			{
				// A null result is reported through LoadSpritesError and does not lower
				// waitForSpriteAtlas.
				if (op == null)
				{
					LoadSpritesError("MainSpriteAtlas: " + atlasName);
				}
				else
				{
					// The counter drops only after the atlas has been passed to Unity's callback.
					Action(op);
					waitForSpriteAtlas--;
				}
			});
		};

		while (waitForSpriteAtlas != 0)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Set after the first report, so LoadSpritesError logs and uploads at most once per run.
	/// </summary>
	bool assetLoadErrors = false;
	private void LoadSpritesError(string type)
    {
        if (!assetLoadErrors)
        {
			Utils.Log.Write("LoadSpritesError: " + string.Format("Problems loading assets.<br><br>This indicates that there are missing or damaged files. Please check disk space and reinstall/re-extract.<br><br>If the problem persists, please contact us at <link=\"mailto:info@games.example\">info@games.example</link><br><br>Asset Path: {0}<br>Type: {1}", Application.streamingAssetsPath, type) + "|" + Globals.DataStoreDB.GetDriveSpace());

			string files = "";
			try
			{
				var di = new DirectoryInfo(Application.streamingAssetsPath);
				// Lists every file under the streaming assets folder recursively; the text is
				// built as count|name|size|..., e.g. 2|a.bundle|10|b.bundle|20|.
				var filelist = di.GetFiles("*.*", SearchOption.AllDirectories);
				files = filelist.Length.ToString() + "|";
				foreach (var file in filelist)
				{
					files += file.Name + "|" + file.Length + "|";
				}
				Globals.StatsServer.UploadStats("TYPE14|" + Globals.DataStoreGeneral.Settings.SerialKey + "|0|" + Application.streamingAssetsPath + "|" + type + "|" + Globals.DataStoreDB.GetDriveSpace() + "|" + files);
			}
			catch(Exception e)
            {
				// On any exception the TYPE15 report carries the message and whatever file text
				// was built before the throw.
				Globals.StatsServer.UploadStats("TYPE15|" + Globals.DataStoreGeneral.Settings.SerialKey + "|0|EXCEPTION|" + e.Message + "|" + Globals.DataStoreDB.GetDriveSpace() + "|" + files);
			}

			assetLoadErrors = true;
        }
    }

	IEnumerator Start()
	{
		// Folders and settings come first because the atlas handler reads TextureLevel from the
		// loaded settings.
		Globals.DataStoreDB.CreateOurFolders();
		Globals.DataStoreGeneral.LoadSettings();

		// Load Sprite Atlas
		yield return LoadSpriteAtlas();
		Destroy(DiagnosticEventCollector.FindOrCreateGlobalInstance().gameObject);

		// Version before any copy; TYPE12 and TYPE10 report it next to the reloaded value.
		float currVersion = Globals.DataStoreGeneral.Settings.VersionNum;
		bool sucCopy = true;
		// Any stored version other than 1.001 forces a data copy, e.g. 0.82 or 0. If the copy
		// fails, the cursor is shown and Start ends, so the menu and WaitForCalm are never
		// reached.
		if (Globals.DataStoreGeneral.Settings.VersionNum != 1.001f)
		{
			sucCopy = Globals.DataStoreDB.CopyData(true);
			if (!sucCopy)
            {
				Globals.GUIController.SetCursorVisible(true);
				yield break;
			}
			// Reloaded so the checks below see the values stored after the copy.
			Globals.DataStoreGeneral.LoadSettings();
		}

		// In alpha mode, a version still 0 after the reload is reported as TYPE12.
		if ((Globals.DataStoreGeneral.Settings.VersionNum == 0) || !sucCopy)
        {
			if (Consts.ENV_ALPHA)
            {
				Globals.StatsServer.UploadStats("TYPE12|" + Globals.DataStoreGeneral.Settings.SerialKey + "|" + Globals.DataStoreGeneral.Settings.VersionNum + "|" + 1.001f + "|" + currVersion + "|" + (sucCopy ? "1" : "0"));
			}
        }

		// Upgrade Data from version 
		if (((Globals.DataStoreGeneral.Settings.VersionNum != 0) && (Globals.DataStoreGeneral.Settings.VersionNum < 1.001f)) && sucCopy)
		{
			if (Consts.ENV_ALPHA)
            {
				Globals.StatsServer.UploadStats("TYPE10|" + Globals.DataStoreGeneral.Settings.SerialKey + "|" + Globals.DataStoreGeneral.Settings.VersionNum + "|" + 1.001f + "|" + currVersion);
			}

			// Reached only for versions above 0 and below 1.001: a stored 0.82 upgrades, while 0
			// and 1.001 do not.
			UpgradeThem();
		}

		Globals.SoundController.AdjustVolAll();
		Globals.GUIController.ChkForController();
		// Transform changes are no longer pushed to 2D physics at once; they sync at the next
		// simulation step or on an explicit sync call.
		Physics2D.autoSyncTransforms = false;

		// The menu is shown disabled; EnableTheGame2 or AlphaChk re-enable it later, and demo
		// builds get the demo panel instead.
		Globals.GUIController.DisplayPanel("MAIN_MENU");
		Globals.GUIController._MainMenu.GetComponent<MainMenu>().DisableMenu();

		if (Consts.ENV_DEMO)
		{
			Globals.GUIController.DEMO_Links.SetActive(true);
			Globals.GUIController.DEMO_SocialMedia.SetActive(true);
			Globals.GUIController.DemoWatermark.SetActive(true);
		}
		else
        {
            Globals.GUIController.DEMO_Links.SetActive(false);
            Globals.GUIController.DEMO_SocialMedia.SetActive(false);
            Globals.GUIController.DemoWatermark.SetActive(false);
        }

		// Invoke finds WaitForCalm by its name string, so renaming that method breaks this call
		// without a compile error.
		Invoke("WaitForCalm", 1f);
	}

	void WaitForCalm()
	{
		Globals.GUIController.SetCursorVisible(true);

		// On failure CheckData has already shown a modal whose OK exits the game, so nothing else
		// runs here.
		if (!CheckData())
        {
			return;
        }

		Globals.GUIController.ClickToCloseError.SetActive(false);

		// Turn the screen back on
		Globals.GUIController.Fade(-1, 0.5f, () =>
		{
			// The game is enabled only when the fade completes.
			EnableTheGame();
		});
	}

	void EnableTheGame()
	{
		Globals.DataStoreDB.DataGameStarted = true;

		// Set when the graphics warning is shown; EnableTheGame2 then waits for the modal's OK
		// instead of running at once.
		bool tryToRemoveIntel = false;
		// The graphics check is skipped when another modal is open or the game was started with
		// -nogc.
		if (!Globals.GUIController.IsAnyModal())
		{
			if (!Utils.ChkCommandLineArg("-nogc"))
			{
				// Matches either of the two name fragments in the device name that Unity reports.
				if ((SystemInfo.graphicsDeviceName.Contains("Intel")) || (SystemInfo.graphicsDeviceName.Contains("Integrated")))
				{
					tryToRemoveIntel = true;

					Globals.GUIController._MainMenu.GetComponent<MainMenu>().DisableMenu();

					Globals.GUIController.DisplayModalInfo(string.Format("We have detected that the game is trying to run on your Internal Graphics Card ({0}).<br><br>This will probably cause it to run slowly (FPS) as this is not a gaming graphics card. Most likely this is because you are on a Laptop and windows has automatically chosen the lowest graphics card in the system.<br><br>You can read about swapping to your dedicated card here and the game will run better: <link=\"https://www.howtogeek.com/351522/how-to-choose-which-gpu-a-game-uses-on-windows-10/\">https://www.howtogeek.com/351522/how-to-choose-which-gpu-a-game-uses-on-windows-10/</link><br><br>You could also try starting the game with the parameter -gpu 0 or -gpu 1 to select different cards.<br><br>ie 'sama.exe -gpu 0'", SystemInfo.graphicsDeviceName), new string[] { "OK" }, new Action[] { () =>
					{
						EnableTheGame2();
					} });
				}
			}
		}

		if (!tryToRemoveIntel)
		{
			EnableTheGame2();
		}
	}

	void EnableTheGame2()
	{
		// Demo mode wins over alpha mode, and in demo builds the main menu is not re-enabled here.
		if (Consts.ENV_DEMO)
		{
			Globals.GUIController.DisplayPanel("DEMO");
		}
		else if (Consts.ENV_ALPHA)
		{
			StartCoroutine(AlphaChk());
		}
		else
		{
			Globals.GUIController._MainMenu.GetComponent<MainMenu>().ReEnableMenu();
		}
	}

	/// <summary>
	/// Uploads one TYPE1 report for each raw settings row; type tells the callers apart, with 1
	/// from AlphaChk and 2 from ExitGame.
	/// </summary>
	public void OutputSettings(int type)
    {
		foreach (var data in Globals.DataStoreDB.ReadDataFileRaw(Consts.DB_INFO.Tables.SettingsData))
		{
			string dispDetails = "";
			// Always five display groups of five fields, so the field count stays fixed. With 2
			// displays, groups 3 to 5 are empty fields, and displays past the fifth are left out.
			for (var cnt = 0; cnt < 5; cnt++)
			{
				if (cnt < Display.displays.Length)
				{
					dispDetails += "" + Display.displays[cnt].systemWidth + "|" + Display.displays[cnt].systemHeight + "|" + Display.displays[cnt].renderingWidth + "|" + Display.displays[cnt].renderingHeight + "|" + Display.displays[cnt].active + "|";
				}
				else
				{
					dispDetails += "|||||";
				}
			}

			var refreshes = "";
			// Refresh rates are joined with colons and a trailing colon, e.g. 60:144:.
			foreach (var res in Screen.resolutions)
            {
				refreshes += res.refreshRate + ":";
			}

			Globals.StatsServer.UploadStats(
				"TYPE1|" 
				+ Globals.DataStoreGeneral.Settings.SerialKey + "|" 
				+ data + "|" 
				+ Globals.DataStoreGeneral.MaxResolutionForScreen() + "|" 
				+ Globals.DataStoreGeneral.Settings.Resolution + "|" 
				+ Display.displays.Length + "|" 
				+ dispDetails 
				+ Screen.width + "|" 
				+ Screen.height + "|" 
				+ Display.main.systemWidth + "|" 
				+ Display.main.systemHeight + "|" 
				+ Display.main.renderingWidth + "|" 
				+ Display.main.renderingHeight + "|" 
				+ upgradedThemFrom + "|" 
				+ SystemInfo.processorType + "|" 
				+ System.Environment.ProcessorCount + "|" 
				+ System.Environment.OSVersion.VersionString + "|"
				+ SystemInfo.operatingSystem + "|"
				+ GetRegValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ReleaseId") + "|"
				+ SystemInfo.systemMemorySize + "|" 
				+ SystemInfo.graphicsDeviceName + "|" 
				+ SystemInfo.graphicsMemorySize	+ "|" 
				+ Globals.DataStoreGeneral.Settings.Resolution + "|" 
				+ type + "|"
				+ System.Globalization.CultureInfo.CurrentCulture.Name + "|"
				+ System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator + "|"
				+ SystemInfo.graphicsDeviceType + "|"
				+ SystemInfo.graphicsDeviceVersion + "|"
				+ SystemInfo.graphicsShaderLevel + "|"
				+ SystemInfo.maxTextureSize + "|"
				+ SystemInfo.supportsInstancing + "|"
				+ Globals.DataStoreDB.FilesReset + "|"
				+ refreshes + "|"
				+ Consts.ENV_DEMO + "|"
				+ Consts.ENV_ALPHA + "|"
				+ Consts.ENV_ACHIEVEMENTS_ENABLED + "|"
				+ Consts.ENV_DEBUG_DISABLE_STEAM + "|"
				+ System.Environment.Version + "|"
				+ GetRegValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Release") + "|"
				+ GetRegValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Version")
			);
		}
	}

	/// <summary>
	/// Any exception returns TRY-CATCH. This includes calling ToString on the null that
	/// Registry.GetValue returns for a missing key.
	/// </summary>
	string GetRegValue(string keyName, string keyValue)
    {
		string res = "";
		try
		{
			res = Registry.GetValue(keyName, keyValue, "").ToString();
		}
		catch 
		{
			res = "TRY-CATCH";
		}

		return res;
	}

	/// <summary>
	/// Waits one frame before sending the report and re-enabling the menu.
	/// </summary>
	IEnumerator AlphaChk()
    {
		// Give Intel Chk a little bit of time
		yield return null;

		OutputSettings(1);
		Globals.GUIController._MainMenu.GetComponent<MainMenu>().ReEnableMenu();
	}

	public void ExitGame()
	{
		// Saves achievements and closes the log before the alpha report. ApplicationQuitStatus
		// becomes 3 before Application.Quit, so OnApplicationQuit reports a clean exit.
		Globals.Achievements.AchievementsSaveLocal();

		Utils.Log.Close();

		if (Consts.ENV_ALPHA)
			OutputSettings(2);
		Globals.Startup.ApplicationQuitStatus = 3;		// Clean Exit
		Application.Quit();
	}

	/// <summary>
	/// Steps are cumulative and keyed on the version read at entry. 0.81 wipes and re-copies the
	/// data, then enables auto-aim. 0.815 only enables auto-aim, and 0.9 only gets the version
	/// bump.
	/// </summary>
	void UpgradeThem()
	{
		// Don't convert data from a completely fresh install
		upgradedThemFrom = Globals.DataStoreGeneral.Settings.VersionNum;
		if (upgradedThemFrom == 0)
		{
			return;
		}

		if (upgradedThemFrom <= 0.814f)
		{
			// Remove that game data
			Globals.DataStoreDB.DeleteFolder(Utils.GetAbsolutePathOS(Utils.GetProductName() + Utils.GetPathSepOS()), true);

			// After the product folder is deleted, the folders, data and settings are rebuilt in
			// the same order Start uses.
			Globals.DataStoreDB.CreateOurFolders();
			Globals.DataStoreDB.CopyData(true);
			Globals.DataStoreGeneral.LoadSettings();
		}

		if (upgradedThemFrom <= 0.82f)
		{
			// Turn On Auto Aim
			Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies = true;
			Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings = true;
			Globals.DataStoreGeneral.SaveSettings();
		}

		// Set current version to CODE Version
		UpdateVersion();
	}

	/// <summary>
	/// Writes 1.001 to the stored settings table and mirrors it in memory, so later starts skip
	/// both the copy and the upgrade.
	/// </summary>
	void UpdateVersion()
	{
		DataStoreDB.DataFields.SettingsData setUpdate = new DataStoreDB.DataFields.SettingsData();
		setUpdate.VersionNum = 1.001f;
		Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.SettingsData, setUpdate);
		Globals.DataStoreGeneral.Settings.VersionNum = 1.001f;
	}

	/// <summary>
	/// Requires the base folder, then creates the product, GameSaves and GameData folders as needed
	/// and copies data. Creating the product or GameData folder forces the copy; creating GameSaves
	/// alone does not.
	/// </summary>
	bool CheckData()
    {
		bool force = false;

		string basePath = Utils.GetAbsolutePathOS("");
		if (!Directory.Exists(basePath))
        {
			// The fade overlay is hidden before the error modal is shown; the modal's OK calls
			// ExitGame.
			Globals.GUIController._ScreenFade.gameObject.SetActive(false);
			Globals.GUIController.DisplayModalInfo(string.Format("Cant run game, the folder below does not exist.<br>{0}", basePath), new string[] { "OK" }, new Action[] { () =>
			{
				ExitGame();
			} });
			return false;
		}

		string path = Utils.GetAbsolutePathOS(Utils.GetProductName());
		if (!Directory.Exists(path))
        {
			try
			{
				Directory.CreateDirectory(path);
				force = true;
			}
			catch (Exception e)
			{
				Globals.GUIController._ScreenFade.gameObject.SetActive(false);
				Globals.GUIController.DisplayModalInfo(string.Format("Cant run game, error creating main game folder.<br>{0}.<br>Got error - {1}", path, e.ToString()), new string[] { "OK" }, new Action[] { () =>
				{
					ExitGame();
				} });
				return false;
			}
		}

		path = Utils.GetAbsolutePathOS(Utils.GetProductName() + Utils.GetPathSepOS() + "GameSaves");
		if (!Directory.Exists(path))
		{
			try
			{ 
				Directory.CreateDirectory(path);
			}
			catch (Exception e)
			{
				Globals.GUIController._ScreenFade.gameObject.SetActive(false);
				Globals.GUIController.DisplayModalInfo(string.Format("Cant run game, error creating sub game folder.<br>{0}.<br>Got error - {1}", path, e.ToString()), new string[] { "OK" }, new Action[] { () =>
				{
					ExitGame();
				} });
				return false;
			}
		}

		path = Utils.GetAbsolutePathOS(Utils.GetProductName() + Utils.GetPathSepOS() + "GameData");
		if (!Directory.Exists(path))
		{
			try
			{
				Directory.CreateDirectory(path);
				force = true;
			}
			catch (Exception e)
			{
				Globals.GUIController._ScreenFade.gameObject.SetActive(false);
				Globals.GUIController.DisplayModalInfo(string.Format("Cant run game, error creating sub game folder.<br>{0}.<br>Got error - {1}", path, e.ToString()), new string[] { "OK" }, new Action[] { () =>
				{
					ExitGame();
				} });
				return false;
			}
		}

		// The copy runs on every check that passes; force is true only when the product or
		// GameData folder was just created.
		Globals.DataStoreDB.CopyData(force);

		return true;
	}
}
