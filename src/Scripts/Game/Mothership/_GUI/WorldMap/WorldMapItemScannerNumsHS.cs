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
		base.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
		this.growing = false;
	}

	private void Update()
	{
		float num = base.transform.GetChild(0).localScale.x;
		if (this.growing && num < 1.3f)
		{
			num += Time.deltaTime * 4f;
			num = Mathf.Min(1.3f, num);
			base.transform.GetChild(0).localScale = new Vector3(num, num, num);
		}
		if (!this.growing && num != 1f)
		{
			num -= Time.deltaTime * 4f;
			num = Mathf.Max(1f, num);
			base.transform.GetChild(0).localScale = new Vector3(num, num, num);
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
		Vector3 vector = Vector3.zero;
		bool flag = RectTransformUtility.ScreenPointToWorldPointInRectangle(this.TheRectTransform, screenPos, eventCamera, out vector);
		if (flag)
		{
			flag = this.TheCollider.OverlapPoint(vector);
		}
		return flag;
	}

	public WorldMap TheWorldMap;

	public int ItemIconNum;

	private CircleCollider2D TheCollider;

	private RectTransform TheRectTransform;

	private bool growing;
}
