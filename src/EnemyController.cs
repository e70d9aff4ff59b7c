/*
 * Drives an enemy that chases a target with a NavMeshAgent. Within 3 units it stops, turns toward
 * the target and attacks on a cooldown. OnEnable wires the damage and death callbacks of its
 * AttackableItem model and an animator script action. Die turns off the agent and this component,
 * and the animator action then destroys the object four seconds later. The walker flag pauses
 * chasing while hurt.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(UnityEngine.NavMeshAgent))]
public class EnemyController : MonoBehaviour {

	public Transform target;

	public Animator animator;

	public AttackableItem model;

	public Damager damager;

	public float Speed {
		get { return GetComponent<UnityEngine.NavMeshAgent>().speed; }
		set { GetComponent<UnityEngine.NavMeshAgent> ().speed = value; }
	}

	private float time;

	private bool walker = true;

	public void ForceDeath () {
		Die ();
		walker = false;
	}

	/// <summary>
	/// time is a 3-second cooldown counted down in FixedUpdate. The damager is switched on 0.3 s
	/// after the trigger so the hit lands with the swing.
	/// </summary>
	private void Attack () {
		if (time > 0)
			return;
		animator.SetTrigger ("Attack");
		StartCoroutine (Attacker (0.3f));
		time = 3f;
	}

	private void OnEnable () {
		GetComponent<NavMeshAgent> ().destination = target.position;
		model.onRecieveDamage = delegate() { TakeDamage (); };
		model.onDeath = delegate() { Die (); };
		AnimatorScriptAction scripter = animator.GetComponent<AnimatorScriptAction> ();
		if (scripter != null) {
			scripter.action = delegate() { StartCoroutine(DestroySelf (4f)); };
		}
	}

	private IEnumerator DestroySelf (float time) {
		yield return new WaitForSeconds (time);
		Destroy (this.gameObject);
	}

	private IEnumerator Reactivate (float time) {
		yield return new WaitForSeconds (time);
		// If death happened while hurt, the enemy stays stopped.
		if (!animator.GetBool ("Dead"))
			walker = true;
	}

	private IEnumerator Attacker (float time) {
		SoundController.self.PlaySound (2);
		yield return new WaitForSeconds (time);
		damager.gameObject.SetActive (true);
	}

	private void Die () {
		// The Dead flag keeps a second call from retriggering the death animation. Disabling the
		// component stops FixedUpdate, so the agent is stopped here.
		if (animator.GetBool ("Dead"))
			return;
		animator.SetTrigger ("Die");
		animator.SetBool ("Dead", true);
		GetComponent<UnityEngine.NavMeshAgent> ().enabled = false;
		this.enabled = false;
	}

	private void TakeDamage () {
		animator.SetTrigger ("Hurt");
		walker = false;
		StartCoroutine (Reactivate (0.5f));
	}

	private void FixedUpdate () {
		if (time > 0)
			time -= Time.fixedDeltaTime;
		UnityEngine.NavMeshAgent ag = GetComponent<UnityEngine.NavMeshAgent> ();
		if (walker) {
			// sqrMagnitude below 9 means within 3 units. The agent is turned off so it does not
			// fight the manual rotation.
			if ((transform.position - target.position).sqrMagnitude < 9) {
				ag.enabled = false;
				Quaternion targetRotation = Quaternion.LookRotation (target.position - transform.position, Vector3.up);
				transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, 2.5f * Time.deltaTime);
				animator.SetFloat ("Speed", 0);
				// Attacks only once facing within 10 degrees; until then Speed 2 keeps the walk
				// animation playing while turning.
				if (Quaternion.Angle (transform.rotation, targetRotation) < 10f)
					Attack ();
				else
					animator.SetFloat ("Speed", 2f);
			} else {
				ag.enabled = true;
				ag.destination = target.position;
				animator.SetFloat ("Speed", ag.velocity.magnitude);
			}
		} else {
			ag.enabled = false;
			animator.SetFloat ("Speed", 0);
		}


	}

}
