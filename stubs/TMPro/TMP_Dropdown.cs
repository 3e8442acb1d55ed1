// Stand-in for TextMeshPro's TMP_Dropdown (package not available here): it keeps its options, value and caption; no list is built when shown.
using System.Collections.Generic;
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

		int theValue;
		bool expanded;

		public TMP_Text captionText;

		public List<OptionData> options { get; } = new List<OptionData>();

		public int value
		{
			get { return theValue; }
			set
			{
				if (value == theValue || options.Count == 0) return;
				theValue = UnityEngine.Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
			}
		}

		public bool IsExpanded { get { return expanded; } }

		public void Show() { if (interactable) expanded = true; }
		public void Hide() { expanded = false; }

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
