/*
 * Drives several SpriteRenderers from one looping frame timer so they show the same frame,
 * skipping renderers on inactive objects. It starts disabled, and EnableMe and DisableMe toggle
 * only the first renderer along with the component.
 */
using UnityEngine;

public class SpriteAnimatorSimpleSync : MonoBehaviour
{
	public SpriteRenderer[] TheSRs;

	public Sprite[] TheFrames;

	public float AnimationSpeed;

	private float AnimStartTime;

	private int CurrFrame;

	private void Start()
	{
		DisableMe();
	}

	public void SetColor(Color c)
	{
		TheSRs[0].color = c;
	}

	/// <summary>
	/// Colors every renderer except the first, which SetColor handles.
	/// </summary>
	public void SetColorOthers(Color c)
	{
		for (int i = 1; i < TheSRs.Length; i++)
		{
			TheSRs[i].color = c;
		}
	}

	private void Update()
	{
		if (!(Time.timeScale == 0f))
		{
			int elapsedFrame = (int)((Time.time - AnimStartTime) / AnimationSpeed);
			if (elapsedFrame != CurrFrame)
			{
				if (elapsedFrame >= TheFrames.Length)
				{
					CurrFrame = -1;
					AnimStartTime = Time.time;
				}
				CurrFrame++;
				for (int i = 0; i < TheSRs.Length; i++)
				{
					// A renderer on an inactive object keeps its old sprite and catches up at the
					// next frame change after it is reactivated.
					if (TheSRs[i].gameObject.activeInHierarchy)
					{
						TheSRs[i].sprite = TheFrames[CurrFrame];
					}
				}
			}
		}
	}

	public void RefreshCurrFrame()
	{
		TheSRs[0].sprite = TheFrames[0];
	}

	public void EnableMe(Vector2 pos)
	{
		base.transform.position = pos;
		TheSRs[0].enabled = true;
		base.enabled = true;
		CurrFrame = -1;
	}

	public void DisableMe()
	{
		TheSRs[0].enabled = false;
		base.enabled = false;
	}
}
