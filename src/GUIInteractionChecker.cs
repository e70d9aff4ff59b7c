/*
 * Every half second, asks the ObjectRaycaster for the object in view and passes its
 * ActivatableItem to the displayer. It passes null when nothing is hit or the object has none. The
 * polling coroutine runs only while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class GUIInteractionChecker : MonoBehaviour {

	public ObjectRaycaster caster;

	public GUIInteractibleItemDisplayer displayer;


	Coroutine corout;

	private void OnEnable () {
		// The null check keeps a second polling loop from starting.
		if (corout == null)
			corout = StartCoroutine (CheckInteraction ());
	}

	private void OnDisable () {
		if (corout != null) {
			StopCoroutine (corout);
			corout = null;
		}
	}

	IEnumerator CheckInteraction () {
		while (true) {
			yield return new WaitForSeconds (0.5f);
			GameObject model = caster.InActiveView ();
			if (model != null) {
				ActivatableItem item;
				if ((item = model.GetComponent<ActivatableItem> ()) != null) {
					displayer.Item = item;
					continue;
				}
			}
			displayer.Item = null;
		}

	}
}
