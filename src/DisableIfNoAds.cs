/*
 * Has an empty OnEnable, so enabling it has no effect.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class DisableIfNoAds : MonoBehaviour {

	private void OnEnable () {
	}
}
