// The ship computer's scene pieces: the "Prefabs/Computer" prefab as the engine's asset database holds it (see GUIController "COMPUTER").
using System;
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
	// The wheel's panels in PanelWheel order.
	static readonly Type[] ComputerPanels = { typeof(ShipTeleporter), typeof(ShipInventory), typeof(ShipNetwork), typeof(ShipCustomize) };

	// The computer: the wheel with its buttons first (the code reaches them by child index), a panel each (faded by its CanvasGroup), then the rest.
	static void BuildComputer()
	{
		GameObject computer = GameObject.CreatePrefab("Computer", typeof(RectTransform));
		ShipComputer ship = computer.AddComponent<ShipComputer>();
		GameObject wheel = new GameObject("TheWheelController", typeof(RectTransform));
		wheel.transform.SetParent(computer.transform, false);
		WheelController controller = wheel.AddComponent<WheelController>();
		foreach (PanelWheel p in Enum.GetValues(typeof(PanelWheel)))
		{
			GameObject button = new GameObject(p.ToString(), typeof(RectTransform));
			button.transform.SetParent(wheel.transform, false);
			button.AddComponent<WheelButton>();
		}
		controller.panels = ComputerPanels.Select(t =>
		{
			GameObject panel = new GameObject(t.Name, typeof(RectTransform));
			panel.transform.SetParent(computer.transform, false);
			panel.AddComponent<CanvasGroup>();
			panel.AddComponent(t);
			return panel;
		}).ToArray();
		Component[] parts = computer.GetComponentsInChildren<Component>(true).Where(c => !(c is Transform)).ToArray();
		built.AddRange(parts);
		foreach (Component c in parts) Fill(c, c.gameObject, 1);
		UnityEngine.Resources.Register("Prefabs/Computer", computer);
	}
}
