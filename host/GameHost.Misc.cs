// The scene's parts for the dev console, demo and GDPR screens, the demo's links and the social media buttons: buttons that no field names (each names its panel).
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameHost
{
	// Panel field on GUIController, its button script, and the buttons by ButtonType.
	static readonly (string panel, Type button, string[] names)[] PanelButtons =
	{
		("_DEMO", typeof(DEMOButton), new[] { "Close", "OK", "Cancel" }),
		("_GDPR_DEMO", typeof(GDPRButton_DEMO), new[] { "Close", "OK", "Cancel" }),
		("_GDPR_Testing", typeof(GDPRButton_Testing), new[] { "Close", "OK", "Cancel" }),
		("DEMO_Links", typeof(DemoLinks), new[] { "Steam", "Discord" }),
		("DEMO_SocialMedia", typeof(SocialMediaButton), Enum.GetNames(typeof(Consts.SOCIAL_MEDIA.TYPES))),
		("_Settings", typeof(SocialMediaButton), Enum.GetNames(typeof(Consts.SOCIAL_MEDIA.TYPES))),
	};

	static void AddMiscParts()
	{
		GUIController gui = UIRoot.GetComponent<GUIController>();
		foreach (var (panel, button, names) in PanelButtons)
		{
			object field = typeof(GUIController).GetField(panel).GetValue(gui);
			GameObject owner = field as GameObject ?? ((Component)field).gameObject;
			for (int i = 0; i < names.Length; i++)
			{
				GameObject go = new GameObject(names[i], typeof(RectTransform));
				go.transform.SetParent(owner.transform, false);
				go.AddComponent<Image>();
				Component c = go.AddComponent(button);
				built.Add(c);
				Fill(c, go, 1);
				TMP_Text label = go.GetComponentInChildren<TMP_Text>(true);
				if (label != null) label.text = names[i];
				FieldInfo type = button.GetField("ButtonType") ?? button.GetField("buttonNum");
				type.SetValue(c, type.FieldType.IsEnum ? Enum.ToObject(type.FieldType, i) : i);
			}
		}
		DevConsole console = gui._DevConsole.GetComponent<DevConsole>();
		for (int i = 0; i < console.DevConsoleButtons.Length; i++) console.DevConsoleButtons[i].ButtonType = i;
		// The command's colour comes back as the player types.
		console.Command.onValueChanged.AddListener(text => console.KeyPressed());
		// The settings panel's social media buttons come last in its tab order.
		gui._Settings.TabOrder = gui._Settings.TabOrder.Concat(gui._Settings.GetComponentsInChildren<SocialMediaButton>(true).Select(b => b.gameObject)).ToArray();
		// Music, the teleport's hum and the mining laser's hum (stopped by the code when the teleport lands or the laser lets go) play on looping sources.
		SoundController sound = roots.Select(r => r.GetComponent<SoundController>()).First(c => c != null);
		for (int i = 0; i < sound.Audio.Length; i++)
			sound.Audio[i].loop = sound.AudioType[i] == SoundController.AUDIO_TYPES.MUSIC || i == SoundController.SND.LOOP_TELEPORT_UP || i == Consts.SOUND.ID.MINING_LASER_LOOP;
		// The credits' text starts below the screen, its end marker at the text's end.
		gui._EndCredits.TextToScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -Screen.height / 2f);
		gui._EndCredits.EndMarker.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -Screen.height / 2f);
		// A developer's build has the console on (the scene's DataStoreGeneral.DevConsoleAvialable): started with -console.
		if (Utils.ChkCommandLineArg(Consts.COMMAND_LINE_ARG_DEV_CONSOLE)) roots.Select(r => r.GetComponent<DataStoreGeneral>()).First(d => d != null).DevConsoleAvialable = true;
	}
}
