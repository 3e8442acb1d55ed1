// Stand-in for TextMeshPro's TMP_Dropdown (package not available here): it keeps its options, value and caption and raises onValueChanged; shown, it builds its list from its template, whose items pick their option.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Dropdown : Selectable, IPointerClickHandler
	{
		public class OptionData
		{
			public string text { get; set; }
		}

		public class DropdownEvent : UnityEvent<int> { }

		int theValue;
		bool expanded;
		GameObject list;

		public TMP_Text captionText;
		public RectTransform template;
		public TMP_Text itemText;

		public List<OptionData> options { get; } = new List<OptionData>();

		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		public int value
		{
			get { return theValue; }
			set
			{
				if (value == theValue || options.Count == 0) return;
				theValue = UnityEngine.Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(theValue);
			}
		}

		public bool IsExpanded { get { return expanded && (template == null || list != null); } }

		// The list is a copy of the template: its item copied once per option (after the template's own, which is hidden), the option's text in the item's label,
		// its toggle on for the current option (whose item is selected); a click on an item picks its option and hides the list.
		public void Show()
		{
			if (!interactable || IsExpanded) return;
			expanded = true;
			if (template == null) return;
			// No blocker is made here, so a click outside the list does not close it as in
			// TextMeshPro.
			list = Instantiate(template.gameObject, transform);
			list.name = "Dropdown List";
			list.SetActive(true);
			Toggle item = list.GetComponentInChildren<Toggle>(true);
			for (int i = 0; i < options.Count; i++)
			{
				GameObject copy = Instantiate(item.gameObject, item.transform.parent);
				copy.name = "Item " + i + ": " + options[i].text;
				copy.transform.Find(itemText.name).GetComponent<TMP_Text>().text = options[i].text;
				Toggle toggle = copy.GetComponent<Toggle>();
				toggle.isOn = i == theValue;
				int option = i;
				toggle.onValueChanged.AddListener(on => SelectItem(option));
				copy.SetActive(true);
				if (i == theValue) EventSystem.current.SetSelectedGameObject(copy);
			}
			item.gameObject.SetActive(false);
		}

		public void Hide()
		{
			expanded = false;
			// The list is destroyed at once here; TextMeshPro fades it out first and destroys it
			// after a delay.
			if (list != null) Destroy(list);
		}

		void SelectItem(int option)
		{
			value = option;
			Hide();
		}

		public void ClearOptions()
		{
			options.Clear();
			theValue = 0;
			RefreshShownValue();
		}

		void RefreshShownValue()
		{
			if (captionText != null) captionText.text = options.Count > 0 ? options[theValue].text : "";
		}

		public void OnPointerClick(PointerEventData eventData) { Show(); }
	}
}
