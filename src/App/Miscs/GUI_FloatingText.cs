/*
 * Animates one pooled floating label. DisplayText places it near a point with a random drift and
 * duration, then enables it. Update eases it along the drift while fading it, and switches itself
 * and its renderer off once the label is nearly transparent.
 */
using UnityEngine;
using TMPro;

public class GUI_FloatingText : MonoBehaviour
{
	public TextMeshPro theTMP;
	public MeshRenderer theRenderer;

	private string theText;
	private Vector2 startPos;
	private Color theColor;
	private Vector2 endPos;
	private float moveTime;
	private float startTime;

	public Vector2 DisplayText(string t, Vector2 p, Color c, Vector2 lastOffsetPos)
	{
		theText = t;
		theColor = c;
		startTime = Time.unscaledTime;
		Vector2 offsetPos;
		// A zero previous offset starts a fresh sequence with a random side. Otherwise the drift
		// goes to the side opposite the last label's offset.
		if (lastOffsetPos == Vector2.zero)
		{
			offsetPos = new Vector2(Random.Range(-0.5f, 0.5f), 0.5f);
			startPos = p + new Vector2(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
		}
		else
		{
			startPos = p + new Vector2(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
			if (lastOffsetPos.x < -0.2f)
			{
				offsetPos = new Vector2(Random.Range(0.2f, 0.5f), 0.5f);
			}
			else if (lastOffsetPos.x > 0.2f)
			{
				offsetPos = new Vector2(Random.Range(-0.2f, -0.5f), 0.5f);
			}
			else if (lastOffsetPos.x <= 0)
			{
				offsetPos = new Vector2(Random.Range(0.4f, 0.5f), 0.5f);
			}
			else
			{
				offsetPos = new Vector2(Random.Range(-0.4f, -0.5f), 0.5f);
			}
		}
		endPos = startPos + offsetPos;
		moveTime = Random.Range(1f, 2f);
		theTMP.color = new Color(theColor.r, theColor.g, theColor.b, 1);
		theTMP.text = theText;
		theTMP.fontSize = 2;
		transform.position = startPos;
		theRenderer.enabled = true;
		enabled = true;
		return offsetPos;
	}
	private void Update()
	{
		float moveSinceStart = (Time.unscaledTime - startTime) / moveTime;
		float lerpFactor = Mathf.Sin(moveSinceStart * Mathf.PI * 0.5f);
		transform.position = Vector2.Lerp(startPos, endPos, lerpFactor);
		// Starting from 295 and clamping to 255 keeps the text fully opaque at first, since
		// 295*(1-x) drops below 255 only after x passes about 0.136.
		float opacity = 295 * (1 - moveSinceStart);
		if (opacity > 255) { opacity = 255; }
		theTMP.color = new Color(theColor.r, theColor.g, theColor.b, opacity / 255);
		theTMP.fontSize = 2 + Utils.CalcBezierFloat(moveSinceStart, 0, 1, 0.25f, 0.25f);
		// Opacity reaches 20 at about 93% of moveTime, which ends the animation.
		if (opacity <= 20)
		{
			enabled = false;
			theRenderer.enabled = false;
		}
	}
}
