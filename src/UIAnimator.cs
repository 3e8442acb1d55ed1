using UnityEngine;
using UnityEngine.UI;

// Plays a sprite animation once on a UI image (e.g. a lock breaking), then hides it and calls back
public class UIAnimator : MonoBehaviour {
	public Sprite[] Frames;
	public float FramesPerSecond = 20f;

	private Image theImage;
	private float t;
	private System.Action onFinished;

	public void StartAnim(System.Action callback) {
		theImage = GetComponent<Image>();
		onFinished = callback;
		t = 0;
		if (Frames.Length > 0) {
			theImage.sprite = Frames[0];
		}
		gameObject.SetActive(true);
		enabled = true;
	}

	void Update() {
		if (theImage == null) {
			enabled = false;
			return;
		}
		t += Time.deltaTime;
		int frame = (int)(t * FramesPerSecond);
		if (frame < Frames.Length) {
			theImage.sprite = Frames[frame];
			return;
		}
		gameObject.SetActive(false);
		if (onFinished != null) {
			System.Action callback = onFinished;
			onFinished = null;
			callback();
		}
	}
}
