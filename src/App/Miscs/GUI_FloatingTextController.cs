/*
 * Hands out floating labels from a fixed pool in round-robin order. Some text types are limited to
 * one label per second. Each label's drift offset is chained to the previous one so nearby labels
 * spread apart.
 */
using UnityEngine;

public class GUI_FloatingTextController : MonoBehaviour
{
	private float[] ftStartTime = new float[Consts.FLOATING_TEXT.INFO.Length];

	public GUI_FloatingText[] ftObjects;

	private int lastOne = -1;
	private Vector2 lastOneOffsetPos = Vector2.zero;
	private float lastOneTime;

	public bool StartFT(Vector2 pos, int ftType, string miscText = "")
	{
		// A throttled type is refused with false if it was last started less than one second ago.
		if (Consts.FLOATING_TEXT.INFO[ftType].LIMIT_GENERATION)
		{
			if (Time.time - ftStartTime[ftType] < 1)
			{
				return false;
			}
			ftStartTime[ftType] = Time.time;
		}
		lastOne++;
		if (lastOne >= ftObjects.Length)
		{
			lastOne = 0;
		}
		// If the next slot is still animating, nothing is shown but true is still returned.
		if (ftObjects[lastOne].enabled)
		{
			return true;
		}
		if (Time.time - lastOneTime > 1)
		{
			lastOneOffsetPos = Vector2.zero;
		}
		switch (ftType)
		{
			case 5:
			case 8: miscText = "-" + miscText; break;
			case 9: miscText = "-" + miscText; break;
			case 10: miscText = "-" + miscText; break;
			case 6: miscText = "-" + miscText; break;
			case 7: miscText = "+" + miscText; break;
		}
		string infoText = miscText;
		if (infoText == "")
		{
			infoText = Consts.FLOATING_TEXT.INFO[ftType].TEXT;
		}
		lastOneOffsetPos = ftObjects[lastOne].DisplayText(
			infoText, pos, Consts.FLOATING_TEXT.INFO[ftType].COLOR, lastOneOffsetPos
		);
		lastOneTime = Time.time;
		return true;
	}
}
