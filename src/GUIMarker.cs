/*
 * Pulses a UI element. Activate enables the component and starts a coroutine that targets 1.5x
 * scale for 0.4 s and then 1x. FixedUpdate eases the scale toward the target and turns itself off
 * once within about 0.003 of it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent (typeof (RectTransform))]
public class GUIMarker : MonoBehaviour {

	private Vector3 targetScale;


	/// <summary>
	/// The assigned value is ignored; any assignment starts a pulse.
	/// </summary>
	public object Activate {
		set {
			enabled = true;
			StartCoroutine ("Marker");
		}
	}

	private void FixedUpdate () {
		transform.localScale = Vector3.Lerp (transform.localScale, targetScale, Time.fixedDeltaTime * 5);
		if ((transform.localScale - targetScale).sqrMagnitude < 0.00001f)
			enabled = false;
	}

	private IEnumerator Marker () {
		targetScale = new Vector3 (1.5f, 1.5f, 1.5f);
		yield return new WaitForSeconds (0.4f);
		targetScale = new Vector3 (1f, 1f, 1f);
	}
}
