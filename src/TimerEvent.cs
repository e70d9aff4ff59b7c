/*
 * Invokes action after inTime seconds: once when repeat is 1, repeat times for other positive
 * values, forever when repeat is negative, and never when it is zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class TimerEvent : MonoBehaviour {

	public float inTime;
	public UnityEvent action;
	public int repeat = 1;
	
	void OnEnable() {
		if (repeat == 1) {
			Invoke("ActionOnce", inTime);
		} else {
			StartCoroutine(Action());
		}
	}
	
	void ActionOnce() {
		action.Invoke();
	}
	
	IEnumerator Action() {
		if (repeat < 0) for(;;) {
			yield return new WaitForSeconds(inTime);
			action.Invoke();
		}
		for (int i = 0; i < repeat; i++) {
			yield return new WaitForSeconds(inTime);
			action.Invoke();
		}
	}
}
