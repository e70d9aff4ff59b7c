/*
 * Slides an overlay by moving its pivot y from 0 up to 1 by half of totalTime, then back to 0, and
 * then hides it. For example, totalTime 2 gives y 0.5 at 0.5 s.
 */
using UnityEngine;

[RequireComponent (typeof(RectTransform))]
public class GUIDarkener : MonoBehaviour {

	RectTransform t;

	private float total, time = -1f;

	private void Awake () {
		t = transform as RectTransform;
	}

	public void Activate (float totalTime) {
		gameObject.SetActive (true);
		total = totalTime;
		time = 0;
	}

	private void Update() {
		time += Time.deltaTime;
		if (time < total * 0.5f)
			t.pivot = new Vector2 (0.5f, 2 * (time / total));
		else if (time < total)
			t.pivot = new Vector2(0.5f, 2 - 2 * (time / total));
		else
			gameObject.SetActive (false);
	}
}
