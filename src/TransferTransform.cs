using UnityEngine;

public class TransferTransform : MonoBehaviour {

	public Transform target;
	public bool position;
	public bool rotation;
	
	// Update is called once per frame
	void Update () {
		// Copies world-space values each frame; target must be set.
		if (position) {
			transform.position = target.position;
		}
		if (rotation) {
			transform.rotation = target.rotation;
		}
	}
}
