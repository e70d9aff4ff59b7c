/*
 * Shows a title, description and slider for the ActivatableItem the player looks at; assigning
 * null hides the panel. Resources, blockages, spiders and useable items each get their own title.
 * The description and slider appear only while the item's GlowingModel reports inRange, except for
 * spiders, whose health is always shown. The count text appears only for useable items with a
 * nonzero MaxAmount.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class GUIInteractibleItemDisplayer : MonoBehaviour {
	public Text text, description, count;

	public Slider slider;

	public ActivatableItem Item {
		set {
			if (value == null) {
				gameObject.SetActive (false);
			} else {
				// Each assignment shows everything first, so the branches below only hide what a
				// given item lacks.
				gameObject.SetActive (true);
				count.gameObject.SetActive (false);
				slider.gameObject.SetActive (true);

				text.gameObject.SetActive (true);
				description.gameObject.SetActive (true);

				if (value is ResourceItem) {
					// A resource tied to the Axe counts as a tree; any other tool type is labelled
					// stones.
					if (value.Type == Inventory.Tool.Type.Axe) {
						text.text = "Tree.";
						if (value.GetComponent<GlowingModel> ().inRange) {
							description.text = "Use axe to obtain wood.";
							// The slider shows the remaining Amount out of MaxAmount.
							this.slider.maxValue = value.MaxAmount;
							this.slider.value = value.Amount;
						} else {
							count.gameObject.SetActive (false);
							slider.gameObject.SetActive (false);
							description.gameObject.SetActive (false);
						}
					} else {
						text.text = "Stones.";
						if (value.GetComponent<GlowingModel> ().inRange) {
							description.text = "Use pickaxe to mine stone and iron.";
							this.slider.maxValue = value.MaxAmount;
							this.slider.value = value.Amount;
						} else {
							count.gameObject.SetActive (false);
							slider.gameObject.SetActive (false);
							description.gameObject.SetActive (false);
						}
					}

				} else if (value is BreakableItem) {
					text.text = "Blockage.";
						if (value.GetComponent<GlowingModel> ().inRange) {
						// This compares the hammer's level, whatever tool is selected, with the
						// blockage level.
						if (PlayerInventoryInterface.self [Inventory.Tool.Type.Hammer].Level < value.level) {
							description.text = "You need hammer level " + value.level + " to break it";
						} else {
							description.text = "Use hammer to break it";
						}
							this.slider.maxValue = value.MaxAmount;
							this.slider.value = value.Amount;
						} else {
							count.gameObject.SetActive (false);
							slider.gameObject.SetActive (false);
							description.gameObject.SetActive (false);
						}
					
				} else if (value is AttackableItem) {
					text.text = "Evil spider!";
					// Sword advice needs range. Bow advice ignores range and is graded by arrows:
					// above 30, 21 to 30, 11 to 20, then 10 or fewer.
					if ((value.GetComponent<GlowingModel> ().inRange) && (PlayerInventoryInterface.self.SelectedTool == Inventory.Tool.Type.Sword)) {
						description.text = "Punch it in head!";
					} else if (PlayerInventoryInterface.self.SelectedTool == Inventory.Tool.Type.Bow) {
						if (PlayerInventoryInterface.self.Arrows > 30)
							description.text = "The hunt is on!";
						else if (PlayerInventoryInterface.self.Arrows > 20)
							description.text = "This won't be easy!";
						else if (PlayerInventoryInterface.self.Arrows > 10)
							description.text = "Ruuning out of arrows!";
						else
							description.text = "Run for your life!";
					} else {
						description.text = "You'd better RUN!";
					}
					// The spider's slider is shown at any distance.
					this.slider.maxValue = value.MaxAmount;
					this.slider.value = value.Amount;
				} else if (value is UseableItem) {
					text.text = (value as UseableItem).Name;
					if (value.GetComponent<GlowingModel> ().inRange) {
						description.text = (value as UseableItem).Description;
						// A MaxAmount of 0 means there is no amount to show, so the slider is
						// hidden.
						if (value.MaxAmount == 0)
							this.slider.gameObject.SetActive (false);
						else {
							count.gameObject.SetActive (true);
							count.text = value.MaxAmount.ToString ();
							this.slider.maxValue = value.MaxAmount;
							this.slider.value = value.Amount;
						}
					} else {
						count.gameObject.SetActive (false);
						slider.gameObject.SetActive (false);
						description.gameObject.SetActive (false);
					}
				} 
			}
		}
	}

	void Awake () {
	
	}
}
