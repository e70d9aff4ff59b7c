using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Sits on the camera and turns its image effects on or off by the graphics quality.
/// </summary>
public class Postprocess : MonoBehaviour {
	/// <summary>
	/// Effects run at quality 0 and 1; the low settings 2 to 4 turn them off. Public, so a video
	/// restart can apply a new quality.
	/// </summary>
	public void Start() {
		bool on = GameController.self.GraphicsQuality <= 1;
		foreach (PostEffectsBase effect in GetComponents<PostEffectsBase>()) {
			effect.enabled = on;
		}
	}
}
