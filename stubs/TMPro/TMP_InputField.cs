// Stand-in for TextMeshPro's TMP_InputField (package not available here): it keeps its text and focus and raises onEndEdit.
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_InputField : Selectable, IPointerClickHandler
	{
		public class SubmitEvent : UnityEvent<string> { }

		string theText = "";
		bool focused;

		public TMP_Text textComponent;

		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		// The shown text goes to the text component, as the engine draws it there.
		public string text
		{
			get { return theText; }
			set
			{
				theText = value ?? "";
				if (textComponent != null) textComponent.text = theText;
			}
		}

		public bool isFocused { get { return focused; } }

		public void ActivateInputField() { focused = true; }

		// Leaving the field ends the edit.
		public void DeactivateInputField(bool clearSelection = false)
		{
			if (!focused) return;
			focused = false;
			onEndEdit.Invoke(theText);
		}

		// No caret is kept here: typed text is appended at the end.
		public void MoveToEndOfLine(bool shift, bool ctrl) { }

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable) ActivateInputField();
		}
	}
}
