// The engine's part: builds the game's scene in code, runs its player loop and feeds it the player's typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class GameHost
{
	/// <summary>
	/// One engine frame, about 0.0167 seconds. Frames turns a time into a whole number of these
	/// steps, and each typed command runs at least one.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	// The scene's top objects and the scripts on them, woken in this order (the HUD reads the data stores, StartUp reads Globals.GUIController).
	static readonly (string name, Type[] scripts)[] Roots =
	{
		("EventSystem", new[] { typeof(EventSystem) }),
		("Managers", new[] { typeof(DataStoreDB), typeof(DataStoreGeneral), typeof(DataStoreInventory), typeof(DataStoreStats), typeof(SoundController), typeof(StatsServer), typeof(Achievements) }),
		("GameManagers", new[] { typeof(DataStorePirateList), typeof(DataStorePirateMessages), typeof(DataStoreEnemy) }),
		("GUI", new[] { typeof(GUIController), typeof(Canvas) }),
		("StartUp", new[] { typeof(StartUp) }),
	};

	// What the code looks up on the objects the scene gives a field (by GetComponent on them), keyed "Owner.field".
	static readonly Dictionary<string, Type[]> Parts = new Dictionary<string, Type[]>
	{
		{ "GUIController._MainMenu", new[] { typeof(MainMenu) } },
		{ "GUIController._TheHud", new[] { typeof(GUI_Hud), typeof(Camera) } },
		{ "GUIController._InfoBox", new[] { typeof(InfoBox) } },
		{ "GUIController._ModalFade", new[] { typeof(Image) } },
		{ "GUIController.ClickToCloseError", new[] { typeof(ClickToCloseGameError), typeof(Image) } },
		{ "InfoBox.TheButtons", new[] { typeof(ControllerButtonController) } },
		{ "GUIController._EscMenu", new[] { typeof(EscMenu), typeof(PanelBackground) } },
		{ "EscMenu.EscMenuButtons", new[] { typeof(ControllerButtonController), typeof(Image) } },
		{ "PanelBackground.BackgroundImage", new[] { typeof(RawImage) } },
		{ "PanelBackground.BackgroundImage2", new[] { typeof(RawImage) } },
		{ "GUIController.TeleportParticleTerrator", new[] { typeof(ParticleSystem) } },
		{ "PlayerController.PortalParticle", new[] { typeof(ParticleSystem) } },
		{ "ControllerButton.TheButton", new[] { typeof(Image) } },
		{ "MainMenu.MainMenuButtons", new[] { typeof(ControllerButtonController) } },
		{ "MainMenuGameSelect.GameSelectList", new[] { typeof(VerticalLayoutGroup) } },
		{ "MainMenuGameSelect.GameButtonPrefab", new[] { typeof(MainMenuGSItemButton) } },
		{ "Achievements.TheAchievementItemPrefab", new[] { typeof(AchievementItem) } },
		{ "GUIController._DevConsole", new[] { typeof(DevConsole), typeof(PanelBackground) } },
		{ "GUIController._DEMO", new[] { typeof(DEMO), typeof(PanelBackground) } },
		{ "GUIController._GDPR_Testing", new[] { typeof(GDPR_Testing), typeof(PanelBackground) } },
		{ "GUIController._GDPR_DEMO", new[] { typeof(GDPR_DEMO), typeof(PanelBackground) } },
		{ "AchievementsWindow.AchievementListContainer", new[] { typeof(VerticalLayoutGroup) } },
		{ "GUIController._Achievements", new[] { typeof(PanelBackground) } },
		{ "AchievementsWindow.SelectedAchievementOverlay", new[] { typeof(Image) } },
		{ "AchievementsWindow.CloseButton", new[] { typeof(AchievementsWindowGSButton), typeof(Image) } },
		{ "GUIController._GameDifficulty", new[] { typeof(GameDifficulty), typeof(PanelBackground) } },
		{ "GameDifficulty.GameDifficultyButtons", new[] { typeof(ControllerButtonController), typeof(Image) } },
		{ "DevConsole.DevConsoleButtons", new[] { typeof(Image) } },
		{ "DataStorePirateList.GroupPrefab", new[] { typeof(ShipListGroup) } },
		{ "ShipListGroup.ShipListItemsContainer", new[] { typeof(HorizontalLayoutGroup) } },
		{ "ShipInventory.ShipInvItem", new[] { typeof(ShipInvItem) } },
		{ "GUIController.TeleportParticleRenderTexture", new[] { typeof(RawImage) } },
		{ "TeleportTextAnimate.theCounter", new[] { typeof(TextMeshProUGUI) } },
		{ "ShipTeleportButton.TheText", new[] { typeof(TextPulse) } },
		{ "ColliderGen.TheObject", new[] { typeof(ProjectileAI) } },
		{ "ProjectileAI.TheImpact", new[] { typeof(ProjectileImpact) } },
		{ "ProjectileImpact.TheLight", new[] { typeof(Light), typeof(ProjectileImpactLight) } },
		{ "GUI_Hud.HealthSegmentsPulse", new[] { typeof(Image) } },
		{ "GUI_Hud.OxygenSegmentsPulse", new[] { typeof(Image) } },
		{ "GUI_Hud.DevicePowerOutline", new[] { typeof(Image) } },
		{ "GUI_Hud.DevicePowerFiller", new[] { typeof(Image) } },
		{ "MiniMapController.spr", new[] { typeof(Image) } },
		{ "MiniMapController.ItemIcons", new[] { typeof(Image) } },
		{ "MiniMapController.MiniMapItemsContainer", new[] { typeof(VerticalLayoutGroup) } },
		{ "MainMenu.PanelGameSelect", new[] { typeof(PanelBackground) } },
		{ "MainMenuGameSelect.RemoveButton", new[] { typeof(MainMenuGSButton) } },
		{ "MainMenuGameSelect.RenameButton", new[] { typeof(MainMenuGSButton) } },
		{ "MainMenuGameSelect.LoadButton", new[] { typeof(MainMenuGSButton) } },
		{ "MainMenuGameSelect.CancelButton", new[] { typeof(MainMenuGSButton) } },
		{ "MainMenuGameSelect.SelectedItemOverlay", new[] { typeof(Image) } },
		{ "GUIController._Settings", new[] { typeof(PanelBackground) } },
		{ "GUIController._KeyBindings", new[] { typeof(KeyBindings), typeof(PanelBackground) } },
		{ "GUIController._KeyBindSet", new[] { typeof(KeyBindSet), typeof(PanelBackground) } },
		{ "KeyBindings.KeyBindingsButtons", new[] { typeof(Image) } },
		{ "KeyBindings.KeyItemsContainer", new[] { typeof(VerticalLayoutGroup) } },
		{ "KeyBindings.SelectedKeyOverlay", new[] { typeof(Image) } },
		{ "KeyBindingsKeyButton.KeyAssignedButtonMod", new[] { typeof(Image) } },
		{ "KeyBindingsKeyButton.KeyAssignedButton", new[] { typeof(Image) } },
		{ "ShipTeleporter.PlanetTokens", new[] { typeof(ShipPlanetToken) } },
		{ "ShipTeleporter.TabScrollViews", new[] { typeof(ScrollRect) } },
		{ "ShipPlanet.SelectedSelectedPlanetOverlay", new[] { typeof(Image) } },
		{ "ShipTeleporter.PanelsBackgroundImgs", new[] { typeof(PanelBackgroundAI) } },
		{ "ShipPlanetTokenItem.ItemIcon", new[] { typeof(ImageRawPulse) } },
		{ "ShipPlanetToken.TokenAnimation", new[] { typeof(RawImage) } },
		{ "ShipPlanet.TheLockBreak", new[] { typeof(Image) } },
		{ "ShipPlanetTabScrollView.SelectedItemOverlay", new[] { typeof(Image) } },
		{ "PanelBackgroundAI.BackgroundImage", new[] { typeof(RawImage) } },
		{ "GUIController._Packet", new[] { typeof(Packet), typeof(PanelBackground) } },
		{ "Packet.PacketItemPrefab", new[] { typeof(PacketItem) } },
		{ "Packet.PacketItemsContainer", new[] { typeof(GridLayoutGroup) } },
		{ "Packet.PacketButtons", new[] { typeof(Image) } },
		{ "PacketItem.Selected", new[] { typeof(Image) } },
		{ "FixtureOxygenStation.Trigger", new[] { typeof(InteractableObject) } },
		{ "FixtureOxygenStation.Lights", new[] { typeof(Light) } },
		{ "FixtureTeleporter.Trigger", new[] { typeof(InteractableObject) } },
		{ "FixtureDoorButton.Trigger", new[] { typeof(InteractableObject) } },
		{ "FixtureDoorButton.ThePathParticles", new[] { typeof(ParticleSystem) } },
		{ "FixtureDoor.TouchParticles", new[] { typeof(ParticleSystem) } },
		{ "FixturePuzzleChest.Trigger", new[] { typeof(InteractableObject) } },
		{ "FixturePuzzleChest.Lights", new[] { typeof(Light) } },
		{ "FixturePuzzleChest.Particles", new[] { typeof(ParticleSystem) } },
		{ "FixturePuzzleChest._frozenAnim", new[] { typeof(SpriteAnimatorSimple) } },
		{ "FixturePortal.Trigger", new[] { typeof(InteractableObject) } },
		{ "FixtureFreezer.Trigger", new[] { typeof(InteractableObject) } },
		{ "FixtureUnknownGrave.Trigger", new[] { typeof(InteractableObject) } },
		{ "FixtureUnknownGrave.Particles", new[] { typeof(ParticleSystem) } },
		{ "ShipInventory.TabScrollViews", new[] { typeof(ScrollRect) } },
		{ "ShipInventory.EnergyTotal", new[] { typeof(TextPulse) } },
		{ "ShipInvItem.ItemAmt", new[] { typeof(TextPulse) } },
		{ "ShipInvTabScrollView.SelectedItemOverlay", new[] { typeof(Image) } },
		{ "ShipInvBackpack.TheIcons", new[] { typeof(RawImage) } },
		{ "ShipNetwork.ShipMsgItem", new[] { typeof(ShipMsgItem), typeof(VerticalLayoutGroup) } },
		{ "ShipNetwork.TabScrollViews", new[] { typeof(ScrollRect) } },
		{ "ShipNetTabScrollView.ScrollViewContent", new[] { typeof(VerticalLayoutGroup) } },
		{ "ShipNetTabScrollView.SelectedItemOverlay", new[] { typeof(Image) } },
		{ "GUI_Messages.MessageContainer", new[] { typeof(MyContentSizeFitter), typeof(VerticalLayoutGroup) } },
		{ "GUI_Messages.HUDMsgItemPrefab", new[] { typeof(HUDMsgItem), typeof(HUDMsgFlash) } },
		{ "GUI_Messages.SelectedItemOverlay", new[] { typeof(Image) } },
		{ "ShipInvSubItem.Amt", new[] { typeof(TextPulse) } },
		{ "WheelButton.TheText", new[] { typeof(ImagePulse) } },
		{ "GUIController._ShipDialogue", new[] { typeof(ShipDialogue), typeof(CanvasGroup) } },
		{ "ShipDialogue.TheCloseButton", new[] { typeof(ShipDialogueButton), typeof(Image) } },
		{ "DialogSlideShow.TextBoxBut", new[] { typeof(DialogSlideShowButton) } },
		{ "DialogSlideShow.SkipBut", new[] { typeof(DialogSlideShowButton) } },
		{ "WheelController.fader", new[] { typeof(Image) } },
		{ "Liquid.LiquidLine", new[] { typeof(Water2DTool.Water2D_Tool), typeof(MeshRenderer) } },
		{ "Liquid.LiquidColour", new[] { typeof(MeshRenderer) } },
		{ "LevelController.physObjectsGroup", new[] { typeof(PhysObjectController) } },
		{ "PhysObject.TheBody", new[] { typeof(SpriteAnimator), typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D) } },
		{ "PhysObject.PickupTrigger", new[] { typeof(BoxCollider2D), typeof(PhysObjectPickupTrigger) } },
		{ "GUIController.prefabMiniMapIconsItemTitle", new[] { typeof(TextMeshProUGUI) } },
		{ "GUIController.prefabMiniMapIconsItem", new[] { typeof(TextMeshProUGUI), typeof(MiniMapIconsItem) } },
		{ "GUI_Hud.TheMessagesRef", new[] { typeof(ScrollRect) } },
		{ "MiniMapIconsItem.TheChkBox", new[] { typeof(FocusControlHUD) } },
		{ "MiniMapIconsItem.TheIcon", new[] { typeof(Image) } },
		{ "GUIController._WorldMap", new[] { typeof(WorldMap), typeof(PanelBackground) } },
		{ "WorldMap.WorldMapButtons", new[] { typeof(Image) } },
		{ "WorldMap.TeleporterMarker", new[] { typeof(MarkerController) } },
		{ "WorldMap.ItemScannerDisable", new[] { typeof(WorldMapItemScannerDisabled) } },
		{ "GUIController.prefabWorldMapIconsItemTitle", new[] { typeof(TextMeshProUGUI) } },
		{ "GUIController.prefabWorldMapIconsItem", new[] { typeof(TextMeshProUGUI), typeof(WorldMapIconsItem), typeof(FocusControlWorldMap) } },
		{ "WorldMapIconsItem.TheIcon", new[] { typeof(Image) } },
		{ "GUI_Hud.TabOrder", new[] { typeof(FocusControlHUD) } },
		{ "LevelController.MiningLaserParticle", new[] { typeof(ParticleSystem) } },
		{ "GUI_Backpack.BackPackItemPrefab", new[] { typeof(BackPackItem) } },
		{ "GUI_Backpack.BackPackContainer", new[] { typeof(GridLayoutGroup) } },
		{ "GUI_Hud.TheDevice", new[] { typeof(DeviceInfo) } },
		{ "GUI_Hud.HelperIcons", new[] { typeof(Image), typeof(ImageFade) } },
		{ "PickupTokenEffect.TheToken", new[] { typeof(MeshFilter), typeof(MeshRenderer) } },
	};

	// Lengths of the arrays the code indexes (others load empty, as the engine loads an unset array).
	static readonly Dictionary<string, Func<int>> Counts = new Dictionary<string, Func<int>>
	{
		{ "GUIController.MainBackgrounds", () => 4 },
		{ "GUIController.AchievementIcons", () => Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length },
		{ "GUIController.AchievementIconsGray", () => Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length },
		{ "GUIController.ControllerButtons", () => 11 },
		{ "ControllerButton.TheButton", () => 10 },
		{ "DevConsole.DevConsoleButtons", () => 2 },
		{ "GUIController.PanelBackgrounds", () => 4 },
		{ "MainMenu.MainMenuButtons", () => Names["MainMenu.MainMenuButtons"].Length },
		{ "MainMenu.MainBackgroundImg", () => 2 },
		{ "InfoBox.TheButtons", () => 3 },
		{ "EscMenu.EscMenuButtons", () => Names["EscMenu.EscMenuButtons"].Length },
		{ "SoundController.Audio", SoundCount },
		{ "SoundController.AudioType", SoundCount },
		{ "ShipCustomize.CustDevices", () => 7 },
		{ "ShipNetwork.TabScrollViews", () => 1 },
		{ "GUI_Hud.PlanetIcons", () => 4 },
		{ "GUI_Hud.ScalePanels", () => 4 },
		{ "GUI_Hud.ActiveDeviceIcons", () => Consts.RESOURCES.PREFABS.PLAYER_PROJECTILES.Length },
		{ "GUI_Hud.HealthSegments", () => 8 },
		{ "GUI_Hud.HealthSegmentsAmt", () => 8 },
		{ "GUI_Hud.HealthSegmentsPulse", () => 8 },
		{ "GUI_Hud.OxygenSegments", () => 8 },
		{ "GUI_Hud.OxygenSegmentsPulse", () => 8 },
		{ "GUI_Hud.OxygenSegmentsAmt", () => 8 },
		{ "GUI_Hud.FuelSegmentsAmt", () => 8 },
		{ "GUI_Hud.HelperIcons", () => typeof(Consts.SCANNER_MODULES).GetFields().Length },
		{ "KeyBindings.KeyBindingsButtons", () => Names["KeyBindings.KeyBindingsButtons"].Length },
		{ "KeyBindings.ControllerButtonImgs", () => Consts.CONTROLLERS.TYPE_NAMES.Length },
		{ "GUIController.ControllerButtonImgs", () => Consts.CONTROLLERS.TYPE_NAMES.Length },
		{ "ControllerButtonImg.TheImage", () => (int)ControllerButtons.DisplayCount },
		{ "GameDifficulty.GameDifficultyButtons", () => Names["GameDifficulty.GameDifficultyButtons"].Length },
		{ "ShipTeleporter.TabScrollViews", () => 9 },
		{ "ShipTeleporter.BackgroundImg", () => 2 },
		{ "ShipTeleporter.AnimalIcons", () => 12 },
		{ "ShipInventory.AnimalIcons", () => 12 },
		{ "ShipTeleporter.EnemyIcons", () => Consts.ENEMY.TERRATOR.ID + Consts.LEVELS.MAX_GAME_WORLDS },
		{ "PanelBackgroundAI.BackgroundImage", () => 2 },
		{ "Packet.PacketButtons", () => Names["Packet.PacketButtons"].Length },
		{ "InteractableObject.TheFrames", () => 2 },
		{ "FixtureMagBlock.Particles", () => 4 },
		{ "SpriteAnimator.AnimIndLights", () => 3 },
		{ "SpriteAnimatorSimpleSync.TheSRs", () => 2 },
		{ "GUI_Hud.TabOrder", () => 14 },
		{ "MiniMapController.ItemIcons", ScannerIcons },
		{ "MiniMapController.ItemNumbers", () => 3 },
		{ "MiniMapController.IconItemIcon", () => 3 },
		{ "SpriteAnimatorSimpleSync.TheFrames", () => 2 },
		{ "DialogSlideShow.Images", () => Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT.Length },
		{ "GUIController.UIHighlighters", () => 7 },
		{ "UIHighlighter.Arrows", () => 5 },
		{ "ShipTeleporter.TutorialInitHighlightItems", () => 7 },
		{ "WorldMap.WorldMapButtons", () => Names["WorldMap.WorldMapButtons"].Length },
		{ "WorldMap.ItemNumbers", () => 3 },
		{ "WorldMap.ItemScannerNums", () => 3 },
		{ "MarkerController.TheImages", () => 3 },
		{ "WorldMapHelp.ColorsOnMap", () => 15 },
		{ "PlayerController.TheWalkingDust", () => 2 },
		{ "GUI_FloatingTextController.ftObjects", () => 10 },
		{ "ColliderGen._TheColliders", () => 1 },
	};

	// Where a field's object hangs when not right under its owner, and which of them are active when the scene loads.
	static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
	{
		{ "GUIController.GUI_FPS", "FPS" },
		{ "GUI_Hud.FpsCounterText", "FPS" },
		{ "ShipComputer.GUI_FPS_AI", "FPS" },
		{ "MainMenu.MainMenuButtons", "ButtonContainer" },
		{ "EndCredits.EndMarker", "TextToScroll" },
		{ "InfoBox.TheButtons", "ButtonContainer" },
		{ "GUIController.TeleportText1", "TeleportTextContainer" },
		{ "GUIController.TeleportText2", "TeleportTextContainer" },
		{ "GUIController.TeleportTextDots", "TeleportTextContainer" },
		{ "GUIController.TeleportTextAnimate", "TeleportTextContainer" },
		{ "PhysObject.PickupTrigger", "TheBody" },
		{ "PhysObject.InteractObject", "TheBody" },
		{ "GUI_Hud.PosTextX", "MainPanel" },
		{ "GUI_Hud.PosTextY", "MainPanel" },
		{ "GUI_Hud.TheBackpackRef", "MainPanel" },
		{ "GUI_Hud.TheMessagesRef", "MainPanel" },
		{ "GUI_Hud.CurrentPlanetText", "MainPanel" },
		{ "GUI_Hud.ActiveDeviceName", "MainPanel" },
		{ "GUI_Hud.TheZoomLevelText", "MainPanel" },
		{ "MiniMapController.ItemIcons", "ItemsNumbersGroup" },
		{ "BackpackItemInfo.BuildingWeaponsContainer", "BuildingInfo" },
		{ "BackpackItemInfo.BuildingUpgradesContainer", "BuildingInfo" },
		{ "BackpackItemInfo.BuildingNothingEverything", "BuildingInfo" },
		{ "BackpackItemInfo.RelicInfoName", "RelicInfo" },
		{ "BackpackItemInfo.RelicInfoDesc", "RelicInfo" },
		{ "ShipInventory.InfoIcon", "SideBarBuildingInfo" },
		{ "ShipInventory.InfoBoxTitle", "SideBarBuildingInfo" },
		{ "ShipInventory.InfoBoxLine1", "SideBarBuildingInfo" },
		{ "ShipInventory.InfoQty", "SideBarBuildingInfo" },
		{ "ShipInventory.BuildingWeaponsContainer", "SideBarBuildingInfo" },
		{ "ShipInventory.BuildingUpgradesContainer", "SideBarBuildingInfo" },
		{ "ShipInventory.BuildingNothing", "SideBarBuildingInfo" },
		{ "ShipInventory.RelicsInfoIcon", "SideBarRelicInfo" },
		{ "ShipInventory.RelicsInfoName", "SideBarRelicInfo" },
		{ "ShipInventory.RelicsInfoText", "SideBarRelicInfo" },
		{ "ShipInventory.RelicsEntityIcon", "SideBarRelicInfo" },
	};
	/// <summary>
	/// MakeObject checks these keys when it makes a new object. A listed field's object starts
	/// active even when it holds a game script or is a plain GameObject, which would otherwise
	/// start inactive, so these objects show once their root is switched on.
	/// </summary>
	static readonly HashSet<string> ActiveAtLoad = new HashSet<string> { "GUIController._TheHud", "MainMenu.MainMenuButtons", "EscMenu.EscMenuButtons", "AchievementsWindow.AchievementListContainer", "GUIController.ClickToCloseError", "AchievementsWindow.CloseButton", "GUI_Hud.TheMessagesRef", "GUI_Messages.MessageContainer", "GUI_Hud.TheBackpackRef", "GUI_Hud.MiniMap", "MiniMapController.spr", "MiniMapController.MiniMapItemsContainer", "GameDifficulty.GameDifficultyButtons", "MainMenuGameSelect.GameSelectList", "MainMenuGameSelect.LoadButton", "MainMenuGameSelect.RemoveButton", "MainMenuGameSelect.RenameButton", "MainMenuGameSelect.CancelButton", "KeyBindings.KeyBindingsButtons", "KeyBindings.KeyItemsContainer", "KeyBindSet.TheCancelButton", "GUIController.ScreenScalerUI", "DevConsole.DevConsoleButtons" };

	// Fields the code fills itself on demand (the ship computer comes from Resources when first opened).
	static readonly HashSet<string> LeftEmpty = new HashSet<string> { "GUIController._Computer", "EscMenu.QuitGameButton", "Achievements.TheAchievementistContainer" };

	// Names (and labels) of array elements the player sees and clicks.
	static readonly Dictionary<string, string[]> Names = new Dictionary<string, string[]>
	{
		{ "MainMenu.MainMenuButtons", new[] { "New Game", "Load Game", "Achievements", "Settings", "Exit Game" } },
		{ "DevConsole.DevConsoleButtons", new[] { "Cancel", "Close" } },
		{ "EscMenu.EscMenuButtons", new[] { "Settings", "Quit Game", "Cancel", "Close" } },
		{ "KeyBindings.KeyBindingsButtons", new[] { "Bind", "Reset", "OK", "Cancel", "Close" } },
		{ "GameDifficulty.GameDifficultyButtons", new[] { "Easy", "Normal", "Hard", "Insane", "Start", "Cancel", "Close" } },
		{ "Packet.PacketButtons", new[] { "Take All", "Take Selected", "Close" } },
		{ "WorldMap.WorldMapButtons", new[] { "Help", "Teleport", "Cancel", "Close" } },
	};
	/// <summary>
	/// Boot requests these atlas names from SpriteAtlasManager after the first frame.
	/// </summary>
	static readonly string[] SpriteAtlases = { "UI", "Icons", "Items" };

	/// <summary>
	/// The top objects, in Roots order. FindPath starts every search from one of them, and Build
	/// clears the list before refilling it.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Every component Build adds, in the order it adds them. MakeObject looks here for a script
	/// that already exists before it makes another.
	/// </summary>
	static readonly List<Component> built = new List<Component>();

	/// <summary>
	/// The "GUI" root, set by Build. Show, DrawOrder and FocusedInput all read it, so Build must
	/// run before any command.
	/// </summary>
	public static GameObject UIRoot { get; private set; }

	// The scene as the engine loads it: every object first, then Awake/OnEnable root by root.
	public static void Build()
	{
		// The user's data folder, as a desktop has it (the game's data folder goes under it).
		Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
		// Build can run again: the loop is reset and both lists are cleared before anything is
		// made.
		EngineLoop.Reset();
		LayerCollisions();
		roots.Clear();
		built.Clear();
		BuildFightPrefabs();
		foreach (var (name, scripts) in Roots)
		{
			// Each root is switched off before its scripts are added. The engine then defers their
			// Awake and OnEnable until the roots are switched on near the end of Build, after
			// every field has been filled.
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.SetActive(false);
			// Scripts are added in the order Roots lists them, so built starts in that order.
			foreach (Type t in scripts) built.Add(go.AddComponent(t));
			roots.Add(go);
		}
		// First throws if no root is named "GUI"; Roots always has one.
		UIRoot = roots.First(r => r.name == "GUI");
		// GUI components are filled first (OrderBy is stable, so the rest keep Roots order). Their
		// objects are therefore made under the GUI root, and later fields of the same script type
		// find them in built. ToArray takes a snapshot because Fill adds to built while this loop
		// runs, and enumerating the live list would throw.
		foreach (Component c in built.OrderBy(c => c.gameObject == UIRoot ? 0 : 1).ToArray()) Fill(c, c.gameObject, 0);
		Number();
		AddButtons();
		SetColours();
		WireMenus();
		Fixtures();
		// The first root carrying a SoundController; First throws if there is none.
		SoundController sound = roots.Select(r => r.GetComponent<SoundController>()).First(s => s != null);
		// Each slot gets a silent clip named after its source. Fill named the sources "Audio (i)"
		// because Audio has no Names entry, so slot 3's clip is "Audio (3)". The click slot is
		// renamed only after its clip is made, so its clip keeps the old name.
		for (int i = 0; i < sound.Audio.Length; i++) sound.Audio[i].clip = (AudioClip)Blank(typeof(AudioClip), sound.Audio[i].name);
		// The click's source is named as the scene names it (a pause spares it by that name).
		sound.Audio[Consts.SOUNDS.UI_CLICK].name = "UI_Click";
		// The music slots play at the music volume, the chatter voices at the voices volume (Consts.SOUNDS names them).
		foreach (FieldInfo f in typeof(Consts.SOUNDS).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
			if (f.Name.StartsWith("MUSIC")) sound.AudioType[(int)f.GetValue(null)] = SoundController.AUDIO_TYPES.MUSIC;
			else if (f.Name.StartsWith("CHATTER")) sound.AudioType[(int)f.GetValue(null)] = SoundController.AUDIO_TYPES.VOICES;
		// The sound constants are read by reflection. A constant whose name starts with neither
		// MUSIC nor CHATTER leaves its AudioType at the enum's zero value, which is what Fill's
		// array held.
		AddMiscParts();
		BuildComputer();
		// The UI's drawing order the panels rely on (ModalShow puts its fade just behind the panel it opens): the ship computer's
		// screen behind the panels that open over it, the info box (a question over any panel) in front of them.
		GUIController gui = UIRoot.GetComponent<GUIController>();
		// SetAsFirstSibling gives it index 0 among its siblings, so it is drawn before, and under,
		// all of them.
		gui.ScreenScalerUI.transform.SetAsFirstSibling();
		// The info box takes the index the world map help has at this moment, so its place in the
		// drawing order is tied to that panel's place.
		gui._InfoBox.transform.SetSiblingIndex(gui._WorldMapHelp.transform.GetSiblingIndex());
		BuildTeleporter();
		WireShipPanels();
		WireWorldMap();
		// Switching the roots on in Roots order wakes each root's active tree in turn. That is the
		// order the Roots comment depends on.
		foreach (GameObject r in roots) r.SetActive(true);
		BuildAssets();
	}

	// The first frame runs StartUp.Start up to its wait for the sprite atlases, which the engine then binds.
	public static void Boot()
	{
		// The atlases are requested only after this frame, so StartUp has already reached its wait
		// when they arrive.
		EngineLoop.Frame(FrameTime);
		foreach (string atlas in SpriteAtlases) SpriteAtlasManager.RequestAtlas(atlas);
	}

	public static void Frames(float seconds)
	{
		// Frame count is ceil(seconds / FrameTime − 0.001), never less than 1. The 0.001 absorbs
		// float error, so 0.5 s gives ceil(29.999…) = 30 frames, FrameTime gives exactly 1, and 0
		// still gives 1. The loop stops early once the game asks to quit.
		for (int n = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001f)); n > 0 && !Application.QuitRequested; n--) EngineLoop.Frame(FrameTime);
	}

	// One typed command; false once the game is to end.
	public static bool Run(string command, TextWriter output)
	{
		// The line splits into at most two parts, the command word and everything after it, so
		// "hold Space 1.5" gives ["hold", "Space 1.5"].
		string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words.Length > 0 ? words[0] : "")
		{
			// A blank line runs no frame but still reports whether a quit is pending.
			case "": break;
			// Pressed for one frame, then released for one, so scripts polling for both key-down
			// and key-up see the press.
			case "key":
				Input.SetKey(ParseKey(arg), true);
				Frames(FrameTime);
				Input.SetKey(ParseKey(arg), false);
				Frames(FrameTime);
				break;
			// Changes only the held state and runs one frame. A "down" key stays held through
			// later commands until an "up".
			case "down":
			case "up":
				Input.SetKey(ParseKey(arg), words[0] == "down");
				Frames(FrameTime);
				break;
			// x and y are world coordinates. They go through the player camera to a screen point
			// at z = 0. PointerMove(null) puts the pointer off the UI, so scripts see the world
			// position.
			case "point":
				string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Camera camera = Globals.LevelController != null ? Globals.LevelController._playerCameraCamera : null;
				// Both numbers are parsed before the camera check. A bad number throws
				// FormatException and a missing one IndexOutOfRangeException, even with no camera;
				// RunAll reports either.
				Vector3 world = new Vector3(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture), 0f);
				if (camera == null) output.WriteLine("no camera shows the world");
				else
				{
					Input.SetMousePosition(camera.WorldToScreenPoint(world));
					EventSystem.PointerMove(null);
				}
				Frames(FrameTime);
				break;
			// "hold Space 0.5" holds the key for 30 frames, then releases it for one frame.
			case "hold":
				string[] kv = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				KeyCode held = ParseKey(kv[0]);
				float seconds = float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture);
				Input.SetKey(held, true);
				Frames(seconds);
				Input.SetKey(held, false);
				Frames(FrameTime);
				break;
			case "click":
			case "hover":
				// The pointer moves onto the object first, unless an open panel's fade is over it, or a group above it takes no clicks (the
				// pointer then passes it by, off the UI).
				GameObject target = FindPath(arg), cover = Cover(target);
				// A group that passes the pointer by is checked only when no fade covers the
				// target.
				CanvasGroup passed = cover == null ? PassedBy(target) : null;
				if (target == null) output.WriteLine("no active object " + arg);
				else if (passed != null)
				{
					output.WriteLine(arg + " is under " + passed.name + ", which takes no clicks: the pointer doesn't reach it");
					EventSystem.PointerMove(null);
				}
				else
				{
					// A covered target is only hovered through the fade: the pointer goes onto the
					// fade, and no click is delivered even for "click".
					if (cover != null) output.WriteLine(arg + " is behind the open panel's " + cover.name + ": the pointer doesn't reach it");
					EventSystem.PointerMove(cover ?? target);
					// Hover and click send the same move. Only "click" on an uncovered target adds
					// the click itself.
					if (cover == null && words[0] == "click") EventSystem.Click(target);
				}
				Frames(FrameTime);
				break;
			// The path is everything before the last space and the value is after it, so "slide
			// GUI/A/B 0.25" sets 0.25 on GUI/A/B. With no space, cut is −1, no handle is looked
			// up, and the message is written.
			case "slide":
				int cut = arg.LastIndexOf(' ');
				GameObject handle = cut > 0 ? FindPath(arg.Substring(0, cut)) : null;
				Slider slider = handle != null ? handle.GetComponent<Slider>() : null;
				// A slider that exists but is not interactable is refused the same way as a
				// missing one.
				if (slider == null || !slider.interactable) output.WriteLine("no active slider " + arg);
				else slider.value = float.Parse(arg.Substring(cut + 1), System.Globalization.CultureInfo.InvariantCulture);
				Frames(FrameTime);
				break;
			case "type":
				// Text goes to the focused field, or failing that the field on the selected
				// object.
				TMP_InputField field = FocusedInput();
				if (field == null) output.WriteLine("no input field has the focus");
				else field.Type(arg);
				Frames(FrameTime);
				break;
			// "wait 1" runs 60 frames, with no input change.
			case "wait":
				Frames(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "show":
				Show(output);
				break;
			// Returns at once, without running a frame.
			case "quit":
				return false;
			// An unknown word only prints the usage and runs no frame.
			default:
				output.WriteLine("commands: key <KeyCode>, down <KeyCode>, up <KeyCode>, hold <KeyCode> <seconds>, point <x> <y>, click <path>, hover <path>, slide <path> <value>, type <text>, wait <seconds>, show, quit");
				break;
		}
		// False when a script asked the game to quit during this command's frames.
		return !Application.QuitRequested;
	}

	public static void RunAll(TextReader input, TextWriter output)
	{
		// Commands run one line at a time until input ends or a command returns false.
		string line;
		while ((line = input.ReadLine()) != null)
		{
			// A line that can't be read (an unknown key, a missing or bad number) is told and passed over.
			try { if (!Run(line, output)) break; }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { output.WriteLine("cannot read '" + line + "': " + e.Message); }
		}
	}

	// The screen: every visible object under the UI root that carries text, under the active objects that lead to it.
	public static void Show(TextWriter output)
	{
		// Holds the ancestors already printed, so a parent shared by several texts appears once.
		// Indent is two spaces per level below the scene root.
		HashSet<Transform> shown = new HashSet<Transform>();
		// Without includeInactive, only texts on active objects are listed, in depth-first order
		// under the GUI root.
		foreach (TMP_Text text in UIRoot.GetComponentsInChildren<TMP_Text>())
		{
			if (string.IsNullOrEmpty(text.text) || !Visible(text)) continue;
			List<Transform> path = new List<Transform>();
			// The path runs from the scene root down to the text, so the root's name is printed
			// first, unindented.
			for (Transform t = text.transform; t != null; t = t.parent) path.Insert(0, t);
			for (int i = 0; i < path.Count - 1; i++)
				if (shown.Add(path[i])) output.WriteLine(new string(' ', 2 * i) + path[i].name);
			// Newlines become a literal \n so each text stays on one output line.
			output.WriteLine(new string(' ', 2 * (path.Count - 1)) + text.name + ": " + text.text.Replace("\n", "\\n"));
		}
	}

	// A text is seen unless a group above it is faded out, or a canvas or camera above it is off.
	static bool Visible(TMP_Text text)
	{
		// Checks every object from the text up to the scene root, the text's own object included.
		// A group at any alpha above 0 counts as seen; only alpha 0 hides.
		for (Transform t = text.transform; t != null; t = t.parent)
		{
			CanvasGroup group = t.GetComponent<CanvasGroup>();
			Canvas canvas = t.GetComponent<Canvas>();
			Camera camera = t.GetComponent<Camera>();
			if (group != null && group.alpha <= 0f || canvas != null && !canvas.enabled || camera != null && !camera.enabled) return false;
		}
		return true;
	}

	// The engine's raycaster: an open panel's fade (GUIController.ModalShow puts it just behind the panel) takes the pointer from
	// every UI object drawn before it.
	static GameObject Cover(GameObject target)
	{
		// With no GUIController, or a fade that is missing or inactive, nothing covers.
		GameObject fade = Globals.GUIController != null ? Globals.GUIController._ModalFade : null;
		if (target == null || fade == null || !fade.activeInHierarchy) return null;
		// Both draw orders are lists of sibling indexes. If either object is off the UI, nothing
		// covers.
		List<int> a = DrawOrder(target.transform), b = DrawOrder(fade.transform);
		if (a == null || b == null) return null;
		int i = 0;
		while (i < a.Count && i < b.Count && a[i] == b[i]) i++;
		// At the first difference, a lower sibling index is drawn earlier and so lies behind the
		// fade. Target [2,0,1] against fade [2,3] differs at 0 < 3, so it is covered. When one
		// path contains the other, only a shorter target counts: an ancestor of the fade is drawn
		// before it. The fade itself and its children are never covered.
		return (i < a.Count && i < b.Count ? a[i] < b[i] : a.Count < b.Count) ? fade : null;
	}

	// The engine's raycaster also passes by an object under a canvas group that blocks no raycasts (a panel the ship computer's wheel hides,
	// the HUD just after a shot).
	static CanvasGroup PassedBy(GameObject target)
	{
		// Starts at the target itself and walks up. The first enabled group with blocksRaycasts
		// off is returned, and a null target gives null.
		for (Transform t = target == null ? null : target.transform; t != null; t = t.parent)
		{
			CanvasGroup group = t.GetComponent<CanvasGroup>();
			if (group != null && group.enabled && !group.blocksRaycasts) return group;
		}
		return null;
	}

	// An object's place in the order the UI is drawn (a parent before its children, a child before its later siblings); null off the UI.
	static List<int> DrawOrder(Transform t)
	{
		// Sibling indexes from the top down, leaving out the scene root. A target at child 4, then
		// that object's child 1, gives [4, 1].
		List<int> order = new List<int>();
		for (; t.parent != null; t = t.parent) order.Insert(0, t.GetSiblingIndex());
		// The walk ends at an object with no parent; only when that is the GUI root is the order
		// returned.
		return t == UIRoot.transform ? order : null;
	}

	// "GUI/_MainMenu/ButtonContainer/New Game": a root's name, then the path under it; "Name[n]" is the n-th child of that name.
	// A name may hold "/" itself ("Push / Pull Block"): the longest run of the path's parts that names a child is taken.
	public static GameObject FindPath(string path)
	{
		// Slashes at either end are trimmed; parts[0] must name a root.
		string[] parts = path.Trim('/').Split('/');
		// The `r &&` test uses the engine's object truth test, so a destroyed root is skipped.
		GameObject root = roots.FirstOrDefault(r => r && r.name == parts[0]);
		Transform found = root == null ? null : root.transform;
		for (int i = 1; i < parts.Length && found != null;)
		{
			Transform next = null;
			int end = parts.Length;
			// Tries the longest run first, from part i to the end, and shortens it by one part
			// until a child matches. "GUI/_X/Push / Pull Block" tries "_X/Push / Pull Block", then
			// "_X/Push ", then "_X", which matches. The next pass finds the child "Push / Pull
			// Block".
			for (; end > i && next == null; end--) next = ChildNamed(found, string.Join("/", parts, i, end - i));
			found = next;
			// The loop's final decrement leaves end one below the matched run's exclusive end, so
			// i lands on the first unmatched part. When nothing matches, next is null and the
			// outer loop ends.
			i = end + 1;
		}
		// An object that exists but sits under an inactive parent gives the same null as a missing
		// one.
		return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
	}

	static Transform ChildNamed(Transform parent, string name)
	{
		// "Button[2]" means the third child named "Button", counting from 0 in sibling order. A
		// bracket at position 0, or text inside the brackets that isn't a number, leaves the name
		// whole and nth at 0.
		int nth = 0, open = name.LastIndexOf('[');
		if (name.EndsWith("]") && open > 0 && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out nth)) name = name.Substring(0, open);
		// Inactive children are searched too; FindPath's final check handles activity.
		return parent.Cast<Transform>().Where(c => c.name == name).Skip(nth).FirstOrDefault();
	}

	static TMP_InputField FocusedInput()
	{
		// Only fields on active objects are found. A field whose focus flag is set wins over the
		// selected object's field.
		TMP_InputField[] fields = UIRoot.GetComponentsInChildren<TMP_InputField>();
		GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
		return fields.FirstOrDefault(f => f.isFocused) ?? fields.FirstOrDefault(f => f.gameObject == selected);
	}

	// A controller button typed means a controller is plugged in, which the engine then lists.
	static KeyCode ParseKey(string name)
	{
		// Case-insensitive, so "space" works. An unknown name throws ArgumentException, which
		// RunAll reports.
		KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		// Only the first controller key sets the list; later ones find it non-empty.
		if (key >= KeyCode.JoystickButton0 && Input.GetJoystickNames().Length == 0) Input.SetJoystickNames(new[] { "Controller" });
		return key;
	}

	// The sound slots: every SoundController constant and every number the code plays (up to 160).
	static int SoundCount() { return SoundConsts().Select(f => (int)f.GetValue(null)).Append(160).Max() + 1; }
	/// <summary>
	/// SoundCount is the largest of these constants and 160, plus one. A top constant of 40 gives
	/// 161 slots; one of 200 gives 201. AUDIO_TYPES is left out because its values are kinds of
	/// sound, not slots.
	/// </summary>
	static IEnumerable<FieldInfo> SoundConsts()
	{
		return typeof(SoundController).GetNestedTypes().Where(t => t != typeof(SoundController.AUDIO_TYPES)).SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(f => f.IsLiteral && f.FieldType == typeof(int));
	}

	// As loading a scene leaves no serialized reference empty: each empty field gets an object (a child named after the
	// field, with the field's component), a blank asset, an empty array or a new serializable value.
	static void Fill(object owner, GameObject host, int depth)
	{
		// Caps recursion through objects whose own fields make further objects. Past depth 8,
		// fields keep whatever value they have.
		if (depth > 8) return;
		// Walks from the owner's type down its base classes, stopping at the engine's base types.
		// DeclaredOnly visits each field once, keyed by its declaring class, so an inherited field
		// is keyed under its base class's name.
		for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Only fields that are public or marked SerializeField are filled. Readonly,
				// NonSerialized and HideInInspector fields are skipped.
				if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector))) continue;
				string key = t.Name + "." + f.Name;
				// These keys stay null for the game code to fill.
				if (LeftEmpty.Contains(key)) continue;
				object value = f.GetValue(owner);
				Type ft = f.FieldType;
				// Null strings become ""; a string that is already set is left as it is.
				if (ft == typeof(string)) { if (value == null) f.SetValue(owner, ""); continue; }
				// Arrays with more than one dimension are left as they are.
				if (ft.IsArray && ft.GetArrayRank() > 1) continue;
				// Arrays and List<T> are treated as collections of their element type. Any other
				// generic type is handled as a single value.
				Type element = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
				if (element != null)
				{
					IList list = (IList)value;
					// A null collection is created with its Counts length, or 0.
					// "GUI_Hud.HealthSegments" gets 8 slots. A list is padded with default values
					// for value types or nulls for others; an array's slots start out that way
					// already.
					if (list == null)
					{
						int count = Counts.TryGetValue(key, out Func<int> n) ? n() : 0;
						list = ft.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(ft);
						if (!ft.IsArray) for (int i = 0; i < count; i++) list.Add(element.IsValueType ? Activator.CreateInstance(element) : null);
						f.SetValue(owner, list);
					}
					// Only null slots are filled, so existing elements and value-type elements are
					// kept. A slot past the names list is labelled like "HealthSegments (0)".
					string[] names = Names.TryGetValue(key, out string[] given) ? given : new string[0];
					for (int i = 0; i < list.Count; i++)
						if (list[i] == null) list[i] = Make(element, key, i < names.Length ? names[i] : f.Name + " (" + i + ")", host, depth, true);
				}
				else if (value == null || value is Object o && !o) f.SetValue(owner, Make(ft, key, f.Name, host, depth, false));
			}
	}

	static object Make(Type type, string key, string name, GameObject host, int depth, bool element)
	{
		// An abstract component field holds the one kind its package makes (a path holds a smooth path).
		if (type.IsAbstract && typeof(Component).IsAssignableFrom(type)) type = type.Assembly.GetTypes().First(t => type.IsAssignableFrom(t) && !t.IsAbstract);
		// GameObject and component fields get a scene object from MakeObject, passed through
		// Layered.
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return Layered(MakeObject(type, key, name, host, depth, element), key);
		// Other engine assets get a blank, which stays null when Blank cannot construct the type.
		if (typeof(Object).IsAssignableFrom(type)) return Blank(type, name);
		// Only plain serializable classes from the game's own assembly with a parameterless
		// constructor are created. The new value is filled one level deeper with the same host, so
		// objects for its fields hang under that host.
		if (type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && type.Assembly == typeof(StartUp).Assembly && type.GetConstructor(Type.EmptyTypes) != null)
		{
			object value = Activator.CreateInstance(type);
			Fill(value, host, depth + 1);
			return value;
		}
		// Any other type gives null.
		return null;
	}

	// A game script field points at the one above it or the one already in the scene, else at a new object.
	static Object MakeObject(Type type, string key, string name, GameObject host, int depth, bool element)
	{
		// A script is any type from the game's own assembly, the one StartUp comes from.
		bool script = type.Assembly == typeof(StartUp).Assembly;
		// For keys in OwnParts, the component goes on the host itself, reusing one already there,
		// and the host gets that key's tag.
		if (OwnParts.TryGetValue(key, out string tag)) { host.tag = tag; return host.GetComponent(type) ?? host.AddComponent(type); }
		// Only a single script field is shared: it takes the nearest matching component on the
		// host or above it, else the first matching one in built. Array elements always get new
		// objects.
		if (script && !element)
		{
			for (Transform t = host.transform; t != null; t = t.parent)
				if (t.GetComponent(type) != null) return t.GetComponent(type);
			Component known = built.FirstOrDefault(c => c && type.IsInstanceOfType(c));
			if (known != null) return known;
		}
		// A field or element whose name contains "prefab" in any case, or whose key is in
		// PrefabFields, is made by GameObject.CreatePrefab. It is given no parent and its active
		// state is not set.
		bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || PrefabFields.Contains(key);
		Transform parent = host.transform;
		// "GUI_Hud.PosTextX" goes under the host's "MainPanel" child, which is made active if it
		// doesn't exist yet.
		if (Parents.TryGetValue(key, out string under)) parent = Child(host.transform, under, true);
		// A child already carrying this name is reused and keeps its active state and parent.
		Transform existing = prefab ? null : parent.Find(name);
		GameObject go = existing != null ? existing.gameObject : prefab ? GameObject.CreatePrefab(name, typeof(RectTransform)) : new GameObject(name, typeof(RectTransform));
		if (existing == null && !prefab)
		{
			// New objects start active when listed in ActiveAtLoad or when the field's type is an
			// engine component, such as an Image. A script's object or a plain GameObject starts
			// inactive, so such panels stay hidden until code shows them.
			go.SetActive(ActiveAtLoad.Contains(key) || !(script || type == typeof(GameObject)));
			go.transform.SetParent(parent, false);
		}
		// Components are added in order: the field's own type first, then its Parts. GameObject
		// and Transform fields add no type of their own, since every object already has a
		// RectTransform.
		List<Type> parts = new List<Type>(Parts.TryGetValue(key, out Type[] more) ? more : new Type[0]);
		if (type != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(type)) parts.Insert(0, type);
		foreach (Type p in parts)
			if (go.GetComponent(p) == null)
			{
				// Each added component's fields are filled with this object as host. The recursion
				// therefore builds the tree depth-first, each component's objects hanging under
				// its own object.
				Component c = go.AddComponent(p);
				// Types in DisabledAtLoad start disabled.
				if (DisabledAtLoad.Contains(p)) ((Behaviour)c).enabled = false;
				built.Add(c);
				Fill(c, go, depth + 1);
			}
		// The label goes to the first TMP_Text on the object or its children, inactive ones
		// included. One must exist, or the assignment throws.
		if (Names.ContainsKey(key)) go.GetComponentInChildren<TMP_Text>(true).text = name;
		if (type == typeof(GameObject)) return go;
		// Returns what the field's type needs: the object itself, its transform, or the component
		// of that type.
		return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type);
	}

	static Transform Child(Transform parent, string name, bool active)
	{
		// Find with a plain name only looks at direct children.
		Transform found = parent.Find(name);
		if (found != null) return found;
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.SetActive(active);
		go.transform.SetParent(parent, false);
		return go.transform;
	}

	// Missing art is a blank placeholder named after its field; sounds are short and silent.
	static Object Blank(Type type, string name)
	{
		// The remaining engine assets use a parameterless constructor, public or not; an abstract
		// type, or one without such a constructor, stays null.
		Object asset = null;
		if (type == typeof(Texture2D)) asset = new Texture2D(1, 1);
		else if (type == typeof(AudioClip)) asset = new AudioClip(name, 4410, 1, 44100);
		else if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) asset = (Object)Activator.CreateInstance(type, true);
		// A blank is named after its field, or after the source name Build passes for clips.
		if (asset != null) asset.name = name;
		return asset;
	}
}
