// Stand-in for TextMeshPro's TMP_Text, TextMeshProUGUI, TextMeshPro and TextAlignmentOptions (package not available here): texts keep what they show.
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		Left = 513,
		Center = 514,
	}

	public class TMP_Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public float fontSize { get; set; } = 36f;
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.Left;
		public float characterSpacing { get; set; }
		public float lineSpacing { get; set; }
		public Vector4 margin { get; set; }

		public void SetText(StringBuilder sourceText) { text = sourceText.ToString(); }
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
		public int sortingLayerID { get; set; }
	}
}
