using UnityEngine;

/// <summary>
/// Used to turn on shader on item. Shader represents behaviour of item depending on player.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class GlowingModel : MonoBehaviour {
    /// <summary>
    /// Mask that controls material's color. Each color represents key part of parameters for items.
    /// </summary>
    public enum Color {
        /// <summary>
        /// Values start at 1 and are passed as the shader's _Layer integer, so renumbering changes
        /// the material's output.
        /// </summary>
        None = 1,
        Red = 2,
        Green = 3,
        Yellow = 4,        
    }

    public Transform player;
    public Material lowMaterial;
    public Material highMaterial;
    public bool interactable;
    public bool CanInteract;
    public bool inRange;
    public bool useable;
    public float disableRange = 250f;
    public float interactionRange = 5f;
    public Color color = Color.None;


    void OnEnable() {
        if (GameController.self.GraphicsQuality == 0) {
            // Quality 0 selects the high material; every other level uses the low one.
            GetComponent<Renderer>().material = highMaterial;
        } else {
            GetComponent<Renderer>().material = lowMaterial;
        }
        // The fresh material gets the current color, which ActiveColor sets only on a change.
        GetComponent<Renderer>().material.SetInt("_Layer", (int)color);
    }

    void Start () {
    }

    protected Color ActiveColor {
        get { return color; }
        set {
            if (color != value) {
                // Sets _Layer on the renderer's own material, and only when the color really
                // changes.
                GetComponent<Renderer>().material.SetInt("_Layer", (int)value);
                color = value;
            }
        }
    }

	void FixedUpdate () {
        // Squared distance is compared with disableRange and interactionRange, so both act as
        // squared units: 250 means a radius of about 15.8, and 5 about 2.2.
        var dist = (player.position - transform.position).sqrMagnitude;
        if (dist > disableRange) {
            ActiveColor = Color.None;
            CanInteract = false;
            inRange = false;
            return;
        }
        inRange = (dist < interactionRange);
        if (interactable) {
            ActiveColor = inRange ? Color.Green : Color.Yellow;
            CanInteract = inRange;
        } else {
            // Non-interactable items turn green only when useable and in range, otherwise red.
            ActiveColor = useable && inRange ? Color.Green : Color.Red;
            CanInteract = inRange && useable;
        }
	}
}
