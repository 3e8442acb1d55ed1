// Stand-in for UnityEngine's TextEditor: copies to a clipboard kept in memory (engine not available here).
namespace UnityEngine
{
	public class TextEditor
	{
		// Host side: what the game last copied.
		public static string Clipboard { get; set; } = "";

		bool selected;
		public string text { get; set; } = "";

		public void SelectAll() { selected = true; }
		public void Copy() { if (selected) Clipboard = text; }
	}
}
