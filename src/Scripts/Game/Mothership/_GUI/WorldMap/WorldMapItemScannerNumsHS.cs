/*
 * Makes a round number marker on the world map grow while hovered and, on left click, scroll the
 * map to the item icon it numbers. Hits are limited to the attached circle collider, so clicks in
 * the corners of the rectangle fall through.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldMapItemScannerNumsHS : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler, ICanvasRaycastFilter
{
	private void Start()
	{
		this.TheCollider = base.GetComponent<CircleCollider2D>();
		this.TheRectTransform = base.GetComponent<RectTransform>();
	}

	public void OnDisable()
	{
		// Resetting here means a marker hidden mid-animation reappears at normal size.
		base.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
		this.growing = false;
	}

	private void Update()
	{
		float scale = base.transform.GetChild(0).localScale.x;
		if (this.growing && scale < 1.3f)
		{
			// Scale moves by 4 per second, so going from 1 to the 1.3 cap takes 0.075 seconds; Min
			// and Max clamp the last frame's overshoot.
			scale += Time.deltaTime * 4f;
			scale = Mathf.Min(1.3f, scale);
			base.transform.GetChild(0).localScale = new Vector3(scale, scale, scale);
		}
		if (!this.growing && scale != 1f)
		{
			scale -= Time.deltaTime * 4f;
			scale = Mathf.Max(1f, scale);
			base.transform.GetChild(0).localScale = new Vector3(scale, scale, scale);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		this.growing = true;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		this.growing = false;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			this.growing = false;
			Globals.SoundController.PlaySound(9, false);
			this.TheWorldMap.ScrollToItemIconNum(this.ItemIconNum);
		}
	}

	public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
	{
		Vector3 worldPoint = Vector3.zero;
		// The screen point is first mapped onto the rectangle's plane, and only a point that maps
		// is tested against the collider.
		bool isValid = RectTransformUtility.ScreenPointToWorldPointInRectangle(this.TheRectTransform, screenPos, eventCamera, out worldPoint);
		if (isValid)
		{
			isValid = this.TheCollider.OverlapPoint(worldPoint);
		}
		return isValid;
	}

	public WorldMap TheWorldMap;

	public int ItemIconNum;

	private CircleCollider2D TheCollider;

	private RectTransform TheRectTransform;

	private bool growing;
}
