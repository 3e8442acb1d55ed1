// Stand-in for TextMeshPro's TMP_InputField (package not available here): it keeps its text and focus, takes typed text and raises onValueChanged and onEndEdit.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_InputField : Selectable, IPointerClickHandler
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }

		string theText = "", original = "";
		bool focused, activating, allSelected;
		int focusFrame;

		public TMP_Text textComponent;

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		// The shown text goes to the text component, as the engine draws it there; a new text is told to onValueChanged.
		public string text
		{
			get { return theText; }
			set
			{
				string was = theText;
				// No character limit, content type or validation is applied here, unlike
				// TextMeshPro's text setter.
				theText = value ?? "";
				if (textComponent != null) textComponent.text = theText;
				if (theText != was) onValueChanged.Invoke(theText);
			}
		}

		public bool isFocused { get { return focused; } }

		// The field takes the focus; asked while it has it, it takes it again at the end of the frame (after an edit this frame's key ended).
		public void ActivateInputField()
		{
			activating = true;
			Focus();
		}

		void LateUpdate()
		{
			if (!activating) return;
			activating = false;
			Focus();
		}

		// Taking the focus selects the field and all of its text, and keeps the text for Escape to put back.
		void Focus()
		{
			if (focused) return;
			focused = true;
			focusFrame = Time.frameCount;
			allSelected = true;
			original = theText;
			EventSystem.Select(gameObject);
		}

		// Return or Enter ends the edit; Escape puts the text back and ends it (a key of the frame the focus came in is not the field's).
		void Update()
		{
			if (!focused || focusFrame == Time.frameCount) return;
			if (Input.GetKeyDown(KeyCode.Escape)) text = original;
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Escape)) DeactivateInputField();
		}

		// Switched off, the field ends its edit.
		void OnDisable() { DeactivateInputField(); }

		// Leaving the field ends the edit.
		public void DeactivateInputField(bool clearSelection = false)
		{
			// clearSelection is ignored here; in TextMeshPro it clears the selection when the edit
			// ends.
			if (!focused) return;
			focused = false;
			allSelected = false;
			onEndEdit.Invoke(theText);
		}

		// No caret is kept here: moving it drops the selection, and typed text goes at the end.
		public void MoveToEndOfLine(bool shift, bool ctrl) { allSelected = false; }

		// Host side: typed text replaces the selected text, else goes at the end.
		public void Type(string typed)
		{
			text = (allSelected ? "" : theText) + typed;
			allSelected = false;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable) ActivateInputField();
		}
	}
}
