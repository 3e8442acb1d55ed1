/*
 * Acts as a round teleporter hotspot on the world map. Hovering shows a ring child that grows,
 * leaving shrinks it and hides it again, and clicking selects the teleporter in the WorldMap. A
 * second left click within half a second switches the map to tab group 1 and runs its action, as
 * the TELEPORT button does. Only points inside the circle collider count as hits.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldMapTeleporterHS : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler, ICanvasRaycastFilter
{
	private void Start()
	{
		this.TheCollider = base.GetComponent<CircleCollider2D>();
		this.TheRectTransform = base.GetComponent<RectTransform>();
		// The ring starts hidden and takes the used-teleporter minimap color.
		base.transform.GetChild(0).gameObject.SetActive(false);
		base.transform.GetChild(0).GetComponent<Image>().color = Consts.MINI_MAP_COLORS.TELEPORTER_USED;
	}

	public void OnDisable()
	{
		base.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
		this.growing = false;
	}

	private void Update()
	{
		float scale = base.transform.GetChild(0).localScale.x;
		if (this.growing && scale < 2f)
		{
			// At 4 per second the ring reaches its 2x cap in 0.25 seconds.
			scale += Time.deltaTime * 4f;
			scale = Mathf.Min(2f, scale);
			base.transform.GetChild(0).localScale = new Vector3(scale, scale, scale);
		}
		if (!this.growing)
		{
			// Max clamps the shrink to exactly 1, so this test is met once the ring is back to
			// size, and the ring is then hidden.
			if (scale == 1f)
			{
				base.transform.GetChild(0).gameObject.SetActive(false);
				return;
			}
			scale -= Time.deltaTime * 4f;
			scale = Mathf.Max(1f, scale);
			base.transform.GetChild(0).localScale = new Vector3(scale, scale, scale);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// The teleporter that is already selected gets no hover ring.
		if (this.TeleporterID != this.TheWorldMap.selectedTeleporter)
		{
			base.transform.GetChild(0).gameObject.SetActive(true);
			this.growing = true;
		}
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
			this.TheWorldMap.SelectTeleporter(this.TeleporterID);
			Globals.SoundController.PlaySound(9, false);
			// timeLastClicked starts at -1, so the first click can never count as a double click.
			if (Time.time - this.timeLastClicked <= 0.5f)
			{
				this.TheWorldMap.ChangeTabGroup(1);
				this.TheWorldMap.ButtonAction();
			}
			this.timeLastClicked = Time.time;
		}
	}

	public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
	{
		Vector3 worldPoint = Vector3.zero;
		bool isValid = RectTransformUtility.ScreenPointToWorldPointInRectangle(this.TheRectTransform, screenPos, eventCamera, out worldPoint);
		if (isValid)
		{
			isValid = this.TheCollider.OverlapPoint(worldPoint);
		}
		return isValid;
	}

	public WorldMap TheWorldMap;

	public int TeleporterID;

	private CircleCollider2D TheCollider;

	private RectTransform TheRectTransform;

	private float timeLastClicked = -1f;

	private bool growing;
}
