// Stand-in for UnityEngine.UI's ScrollRect, layout groups and LayoutRebuilder (engine not available here): they keep their settings; nothing is laid out.
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public RectTransform viewport;
		public Scrollbar verticalScrollbar;
	}

	public class LayoutGroup : MonoBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
	}

	public class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
		public bool childControlWidth { get; set; } = true;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 spacing { get; set; }
	}

	public static class LayoutRebuilder
	{
		/// <summary>
		/// Does nothing here, unlike Unity, which recalculates the layout under layoutRoot at once.
		/// </summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}
}
