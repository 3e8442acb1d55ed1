// Stand-in for UnityEngine.EventSystems' EventSystem; the host dispatches pointer and selection events through it (engine not available here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		// The object under the pointer (moved by the host through PointerMove).
		public GameObject pointerOver { get; private set; }

		void OnEnable() { if (current == null) current = this; }
		void OnDisable() { if (current == this) current = null; }

		public void SetSelectedGameObject(GameObject selected)
		{
			if (selected == currentSelectedGameObject) return;
			GameObject old = currentSelectedGameObject;
			currentSelectedGameObject = selected;
			if (old != null) Execute<IDeselectHandler>(old, h => h.OnDeselect(new BaseEventData(this)));
			if (selected != null) Execute<ISelectHandler>(selected, h => h.OnSelect(new BaseEventData(this)));
		}

		public bool IsPointerOverGameObject() { return pointerOver != null && pointerOver.activeInHierarchy; }

		public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			if (IsPointerOverGameObject()) raycastResults.Add(new RaycastResult { gameObject = pointerOver });
		}

		// Host side: the pointer moves onto go (null: off the UI). The objects it leaves get their exit and those it comes
		// onto their enter, up to the nearest object holding both.
		public static void PointerMove(GameObject go)
		{
			if (current == null) return;
			List<Transform> left = new List<Transform>();
			for (Transform t = current.pointerOver != null ? current.pointerOver.transform : null; t != null; t = t.parent) left.Add(t);
			current.pointerOver = go;
			Transform common = go == null ? null : go.transform;
			while (common != null && !left.Contains(common)) common = common.parent;
			foreach (Transform t in left.TakeWhile(u => u != common))
				Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(NewPointerData()));
			if (go != null)
				for (Transform t = go.transform; t != common; t = t.parent)
					Execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(NewPointerData()));
		}

		// The click goes to the nearest object, up from go, that handles clicks.
		public static bool Click(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (Execute<IPointerClickHandler>(t.gameObject, h => h.OnPointerClick(NewPointerData(button)))) return true;
			return false;
		}

		public static void Select(GameObject go) { current?.SetSelectedGameObject(go); }

		static PointerEventData NewPointerData(PointerEventData.InputButton button = PointerEventData.InputButton.Left)
		{
			return new PointerEventData(current) { button = button, position = Input.mousePosition };
		}

		// Calls every active and enabled handler on the object; returns whether there was one.
		public static bool Execute<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
		{
			bool any = false;
			if (go == null || !go.activeInHierarchy) return false;
			foreach (T h in go.GetComponents<T>())
			{
				if (h is Behaviour b && !b.isActiveAndEnabled) continue;
				any = true;
				try { call(h); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return any;
		}
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public InputButton button { get; set; }
		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
}
