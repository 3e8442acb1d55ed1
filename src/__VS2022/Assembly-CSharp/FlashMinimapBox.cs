/*
 * Pulses the element's size between 100% and 120% of its Awake size, completing one full cycle per
 * second.
 */
using UnityEngine;

public class FlashMinimapBox : MonoBehaviour
{
	private float pingPongStart;

	private Vector2 normalSize;

	private RectTransform theRT;

	private void Awake()
	{
		theRT = GetComponent<RectTransform>();
		normalSize = theRT.sizeDelta;
	}

	private void Update()
	{
		// Zero means not started, so the pulse clock starts on the first Update.
		if (pingPongStart == 0f)
		{
			pingPongStart = Time.time;
		}
		float scale = Mathf.Lerp(1f, 1.2f, Mathf.PingPong((Time.time - pingPongStart) * 2f, 1f));
		theRT.sizeDelta = new Vector2(normalSize.x * scale, normalSize.y * scale);
	}
}
