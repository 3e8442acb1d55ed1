/*
 * Fades a Light up from zero to the intensity it had at Awake over maxLight seconds, holds it for
 * holdLight seconds, then fades it down over minLight seconds and deactivates its GameObject.
 * OnEnable restarts the cycle at stage 0, so re-enabling the object replays the whole pulse.
 */
using UnityEngine;

public class EnemyProjectileType3Light : MonoBehaviour
{
	[Header("Seconds to max light")]
	public float maxLight = 1f;
	[Header("Seconds to hold")]
	public float holdLight = 1f;
	[Header("Seconds to min light")]
	public float minLight = 1f;
	
	public Light li;
	private float initIntensity;
	private int stage;
	private float startTime;

	private void Awake()
	{
		initIntensity = li.intensity;
	}

	private void OnEnable()
    {
		li.intensity = 0;
		stage = 0;
		startTime = Time.time;
    }

    // Update is called once per frame
    private void Update()
    {
		switch (stage)
		{
			// 0: build up the light
			case 0:
				// The step is a fraction of the full intensity per frame. For example, with
				// initIntensity 2 and maxLight 0.5, each second adds 4, so the peak is reached
				// after 0.5 s.
				li.intensity += initIntensity * (Time.deltaTime / maxLight);
				if (li.intensity >= initIntensity)
				{
					li.intensity = initIntensity;
					stage++;
					startTime = Time.time;
				}
				break;

			// 1: hold the light
			case 1:
				if (Time.time - startTime >= holdLight)
				{
					stage++;
				}
				break;

			// 2: dim the light
			case 2:
				li.intensity -= initIntensity * (Time.deltaTime / minLight);
				if (li.intensity <= 0)
				{
					gameObject.SetActive(false);
				}
				break;
		}
    }
}
