/*
 * Cycles one SpriteRenderer through a fixed frame array on scaled game time, looping after
 * EnableMe or playing once after PlayOnce, which then deactivates the object and invokes the
 * finish callback. The shown frame steps by one per Update whenever the time-derived frame
 * differs.
 */
using UnityEngine;

public class SpriteAnimatorSimple : MonoBehaviour
{
	public SpriteRenderer TheSR;

	public Sprite[] TheFrames;

	public float AnimationSpeed;

	private float AnimStartTime;

	private int CurrFrame;

	private bool loop;

	private System.Action callback;

	public void SetColor(Color c)
	{
		TheSR.color = c;
	}

	private void Update()
	{
		if (!(Time.timeScale == 0f))
		{
			int elapsedFrame = (int)((Time.time - AnimStartTime) / AnimationSpeed);
			if (elapsedFrame != CurrFrame)
			{
				// Past the last frame a loop restarts at -1 so the increment shows frame 0; a
				// single play stops without drawing.
				if (elapsedFrame >= TheFrames.Length)
				{
					if (loop)
					{
						CurrFrame = -1;
						AnimStartTime = Time.time;
					}
					else
					{
						base.gameObject.SetActive(false);
						if (callback != null)
						{
							callback();
						}
						return;
					}
				}
				CurrFrame++;
				TheSR.sprite = TheFrames[CurrFrame];
			}
		}
	}

	public void EnableMe(Vector2 pos)
	{
		base.transform.position = pos;
		TheSR.enabled = true;
		base.enabled = true;
		loop = true;
		CurrFrame = -1;
	}

	public void DisableMe()
	{
		TheSR.enabled = false;
		base.enabled = false;
	}

	/// <summary>
	/// Starts timing now and shows the first frame immediately; the next Update redraws frame 0
	/// before advancing.
	/// </summary>
	public void PlayOnce(System.Action finishCallback)
	{
		AnimStartTime = Time.time;
		callback = finishCallback;
		CurrFrame = -1;
		TheSR.sprite = TheFrames[0];
		loop = false;
		base.enabled = true;
	}
}
