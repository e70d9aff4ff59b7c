/*
 * Freezes game time while this component is enabled and restores normal speed when it is disabled.
 */
using UnityEngine;

public class TimeStopper : MonoBehaviour {
	
	void OnEnable() {
		Time.timeScale = 0;
	}
	
	void OnDisable() {
		Time.timeScale = 1;
	}
}
