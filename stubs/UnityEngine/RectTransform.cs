// Stand-in for UnityEngine's RectTransform: its values as set, rect from size and pivot (engine not available here).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), pivotValue = new Vector2(0.5f, 0.5f);
		Vector2 size = new Vector2(100f, 100f);

		public Vector2 anchorMin { get { return min; } set { min = value; hasChanged = true; } }
		public Vector2 anchorMax { get { return max; } set { max = value; hasChanged = true; } }
		public Vector2 pivot { get { return pivotValue; } set { pivotValue = value; hasChanged = true; } }
		public Vector2 sizeDelta { get { return size; } set { size = value; hasChanged = true; } }

		// Kept as the local position (anchors taken as meeting at the parent's pivot).
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 offsetMax
		{
			get { return new Vector2(anchoredPosition.x + size.x * (1f - pivotValue.x), anchoredPosition.y + size.y * (1f - pivotValue.y)); }
			set
			{
				Vector2 o = offsetMax;
				float dx = value.x - o.x, dy = value.y - o.y;
				sizeDelta = new Vector2(size.x + dx, size.y + dy);
				anchoredPosition = new Vector2(anchoredPosition.x + dx * pivotValue.x, anchoredPosition.y + dy * pivotValue.y);
			}
		}

		// Size is sizeDelta plus, for stretched anchors, the stretched part of the parent's rect.
		public Rect rect
		{
			get
			{
				float w = size.x, h = size.y;
				if (parent is RectTransform p)
				{
					Rect pr = p.rect;
					w += pr.width * (max.x - min.x);
					h += pr.height * (max.y - min.y);
				}
				return new Rect(-pivotValue.x * w, -pivotValue.y * h, w, h);
			}
		}

		internal override void CopyRectTo(Transform other)
		{
			if (!(other is RectTransform r)) return;
			r.min = min;
			r.max = max;
			r.pivotValue = pivotValue;
			r.size = size;
		}
	}
}
