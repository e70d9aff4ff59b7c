/*
 * A hit volume that stays live for validTime seconds after each enable and then turns itself off.
 * Touching an object that has PlayerInventoryInterface deals damage once and turns the volume off
 * early.
 */
using UnityEngine;
using System.Collections;

public class Damager : MonoBehaviour {

	public int damage;
	public float validTime;

	private void OnEnable() {
		StartCoroutine (ActInTime (validTime, delegate() { gameObject.SetActive (false); } ));
	}

	private IEnumerator ActInTime(float time, UnityEngine.Events.UnityAction action) {
		yield return new WaitForSeconds (time);
		action.Invoke ();
	}

	private void OnTriggerEnter(Collider collision) {
		PlayerInventoryInterface player = collision.gameObject.GetComponent<PlayerInventoryInterface> ();
		if (player != null) {
			player.Damage (this.damage);
			gameObject.SetActive (false);
		}
	}


}
