/*
 * Ties a UI button to one tool type: a click selects that tool by its enum value, and every
 * physics step refreshes the slider, icon and broken marker from the player's tool.
 */
using UnityEngine;
using UnityEngine.UI;
using Inventory;


[RequireComponent(typeof(Button))]
public class GUIWeaponButton : MonoBehaviour {
    public Slider slider;
    public Tool.Type type;
    public Image broken;
    public Image icon;

	// Use this for initialization
	void Start () {
        broken.gameObject.SetActive(false);
        GetComponent<Button>().onClick.AddListener(delegate {
            PlayerInventoryInterface.self.SelectTool((int)type);
        });
	}
	
	void FixedUpdate () {
        // Level 0 means the tool is not owned, so every widget is hidden.
        if (PlayerInventoryInterface.self[type].Level == 0) {
            slider.gameObject.SetActive(false);
            broken.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
        } else {
            slider.gameObject.SetActive(true);
            icon.gameObject.SetActive(true);
            slider.maxValue = PlayerInventoryInterface.self[type].MaxDurability;
            slider.value = PlayerInventoryInterface.self[type].Durability;
            // Zero durability, as a 0 of 0 slider or a worn tool, shows the broken overlay.
            if (slider.value == 0) {
                broken.gameObject.SetActive(true);
            } else {
                broken.gameObject.SetActive(false);
            }
        }
	}
}
