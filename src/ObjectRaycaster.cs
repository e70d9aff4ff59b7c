using UnityEngine;

/// <summary>
/// Sits on the camera and finds what the player looks at.
/// </summary>
public class ObjectRaycaster : MonoBehaviour {
	/// <summary>
	/// The object whose collider the ray along the camera's forward hits first, or null.
	/// </summary>
	public GameObject InActiveView() {
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit)) {
			return hit.collider.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Hands what is in view to the player; the action button calls it.
	/// </summary>
	public void ActivateInView() {
		PlayerInventoryInterface.self.Activate(InActiveView());
	}
}
