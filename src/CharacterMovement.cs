/*
 * Moves a first-person character through a CharacterController, reading movement, pitch and yaw
 * axes from CnInputManager every frame. In free view, yaw turns the whole body while pitch tilts
 * only the child camera. LookAt starts a timed turn that blends body and camera toward a target
 * point and then returns control. Gravity builds up a vertical speed that is reset on the ground,
 * where the jump button sets it upward.
 */
using UnityEngine;
using CnControls;

[RequireComponent (typeof(CharacterController))]
public class CharacterMovement : MonoBehaviour {

	// Movement speed.
	public float Speed = 2f;
	public float Sensitivity = 10f;

	public Camera pov;

	// Flag determining free view or look at object.
	private bool free_view = true;
	private Quaternion current;
	private Quaternion currentPov;
	private Vector3 target;

	private float time;
	public float viewTime;

	private float verticalSpeed;
	public float gravity;

	/// <summary>
	/// With no camera assigned, the first child camera is used; if there is none the component
	/// removes itself, so the rest of the code can rely on pov.
	/// </summary>
	private void Awake () {
		if (pov == null) {
			if ((pov = GetComponentInChildren<Camera> ()) == null) {
				Debug.Log ("Camera in CharacterMovement component not found!");
				Destroy (this);
			}
		}
	}

	/// <summary>
	/// Stores the starting rotations so Update can lerp from them. Movement input is ignored until
	/// the turn ends.
	/// </summary>
	public void LookAt (GameObject position) {
		current = transform.rotation;
		currentPov = pov.transform.localRotation;
		target = position.transform.position;
		free_view = false;
		time = 0;
	}

	private void Update() {

		float vert = 0;
		float horz = 0;

		if (free_view) {
			vert = Time.deltaTime * CnInputManager.GetAxis ("Vertical");
			horz = Time.deltaTime * CnInputManager.GetAxis ("Horizontal");
			float ypitch = Time.deltaTime * CnInputManager.GetAxis ("Pitch");
			float yhead = Time.deltaTime * CnInputManager.GetAxis ("Yaw");
			float xpov = pov.transform.localRotation.eulerAngles.x;
			xpov -= Sensitivity * ypitch;
			// eulerAngles.x lies in 0..360, so this keeps pitch within about ±89.9 degrees; for
			// example 95 becomes 89.9 and 200 becomes 270.1.
			if (xpov < 270.1f && xpov >= 180)
				xpov = 270.1f;
			if (xpov > 89.9f && xpov < 180)
				xpov = 89.9f;
			pov.transform.localRotation = Quaternion.Euler (xpov, 0, 0);
			transform.Rotate (0, Sensitivity * yhead, 0);
		} else {
			// time reaches 1 after viewTime seconds; with viewTime 2 at 60 fps it grows by about
			// 0.0083 per frame.
			time += Time.deltaTime / viewTime;
			Vector3 targetDirection = target - transform.position;
			// The height is dropped so the body only yaws toward the target.
			Vector3 direction = new Vector3 (targetDirection.x, 0, targetDirection.z);
			transform.rotation = Quaternion.Lerp (current, Quaternion.LookRotation (direction, Vector3.up), time);
			targetDirection = target - pov.transform.position;
			direction = new Vector3 (targetDirection.x, 0, targetDirection.z);
			// The local pitch comes from height against horizontal distance, so the camera tilts
			// without adding yaw on top of the body.
			pov.transform.localRotation =  Quaternion.Lerp (currentPov, Quaternion.LookRotation (new Vector3 (0, targetDirection.y, direction.magnitude), Vector3.up), time);
			if (time > 1f)
				free_view = true;
		}


		// Gravity is applied even when grounded, so Move keeps pressing into the ground and
		// isGrounded stays true.
		verticalSpeed -= gravity * Time.deltaTime;
		CharacterController cc = GetComponent<CharacterController> ();
		// horz and vert already include deltaTime; they are turned into body facing and scaled by
		// Speed.
		cc.Move (Speed * (transform.rotation * new Vector3 (horz, 0f, vert)) + new Vector3 (0, verticalSpeed * Time.deltaTime, 0));
		if (cc.isGrounded) {
			verticalSpeed = 0;
			if (CnInputManager.GetButtonDown ("Jump"))
				verticalSpeed = 10f;
		}
	}
}
