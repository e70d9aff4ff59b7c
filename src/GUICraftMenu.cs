/*
 * Fills a crafting panel for the tool and the item chosen by index. Setting SelectedType shows a
 * tool's text and one of three layouts based on its level. Level 0 offers crafting at its upgrade
 * cost, levels 1 to 4 show durability with upgrade and repair, and higher levels show durability
 * with repair only. Setting SelectedItem shows a craftable item's text and cost. Upgrade, Craft
 * and Repair forward to PlayerInventoryInterface.self and, on success, reassign the same selection
 * so the panel shows the new level and costs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUICraftMenu : MonoBehaviour {

	/// <summary>
	/// Durability bar of the selected tool.
	/// </summary>
	public Slider dure;
	public Image Icon;
	public Text ToolName;
	public Text ToolInfo;
	/// <summary>
	/// Each cost array is read in its first three slots. Slot 0 is always shown; slots 1 and 2 are
	/// hidden when absent or zero.
	/// </summary>
	public IconTextPair[] ToolUpgrade;
	public IconTextPair[] ToolRepair;
	public IconTextPair[] ToolCost;
	public GameObject upgradeButton;
	public GameObject repairButton;
	public GameObject craftButton;
	/// <summary>
	/// Indexed by the Inventory.Tool.Type value, so the order must match that enum.
	/// </summary>
	public Sprite[] ToolSprites;

	public Image IconItem;
	public Text ItemName;
	public Text ItemInfo;
	public IconTextPair[] ItemCost;
	public GameObject craftItemButton;
	/// <summary>
	/// Indexed by the Inventory.Misc.Type value, in the same order as that enum.
	/// </summary>
	public Sprite[] CraftableItemSprites;

	public int SelectedType {
		set {
			// The index picks the sprite and is also cast to the enum. An index outside
			// ToolSprites throws before anything else changes.
			Icon.sprite = ToolSprites [value];
			type = (Inventory.Tool.Type)value;
			switch (type) {
			case Inventory.Tool.Type.Axe:
			// Any type without its own case gets the axe text.
			default:
				ToolInfo.text = "Axe is used to obtain wood from trees.";
				break;
			case Inventory.Tool.Type.Hammer:
				ToolInfo.text = "Hammer is heavy instrument that can be used to break obstacles on your way.";
				break;
			case Inventory.Tool.Type.Pickaxe:
				ToolInfo.text = "Pickaxe is a tool for mining stones and iron";
				break;
			case Inventory.Tool.Type.Sword:
				ToolInfo.text = "Sword is a sharp weapon to defend yourself.";
				break;
			case Inventory.Tool.Type.Bow:
				ToolInfo.text = "Bow can shoot arrows to hurt enemies on range.";
				break;
			}
			// Level 0 means the tool is not made yet. Crafting costs what the first upgrade costs,
			// so it is labelled Level 1.
			if (PlayerInventoryInterface.self [type].Level == 0) {
				dure.gameObject.SetActive (false);

				upgradeButton.SetActive (false);
				repairButton.SetActive (false);
				craftButton.SetActive (true);

				Inventory.GameResource[] cost = PlayerInventoryInterface.self [type].UpgradeCost;
				// For example, a cost of {5, 0} shows "5" and hides the second pair.
				ToolCost [0].text = cost [0].Value.ToString ();
				if ((cost.Length > 1) && (cost [1].Value != 0)) {
					this.ToolCost [1].text = cost [1].Value.ToString ();
					ToolCost [1].SetActive (true);
				} else
					ToolCost [1].SetActive (false);
				if ((cost.Length > 2) && (cost [2].Value != 0)) {
					this.ToolCost [2].text = cost [2].Value.ToString ();
					ToolCost [2].SetActive (true);
				} else
					ToolCost [2].SetActive (false);

				this.ToolName.text = type.ToString () + ". Level 1";
			} else if (PlayerInventoryInterface.self [type].Level < 5) {
				dure.gameObject.SetActive (true);
				dure.maxValue = PlayerInventoryInterface.self [type].MaxDurability;
				this.dure.value = PlayerInventoryInterface.self [type].Durability;

				upgradeButton.SetActive (true);
				repairButton.SetActive (true);
				craftButton.SetActive (false);

				Inventory.GameResource[] upgr = PlayerInventoryInterface.self [type].UpgradeCost;
				ToolUpgrade [0].text = upgr [0].Value.ToString ();
				if ((upgr.Length > 1) && (upgr [1].Value != 0)) {
					this.ToolUpgrade [1].text = upgr [1].Value.ToString ();
					ToolUpgrade [1].SetActive (true);
				} else
					ToolUpgrade [1].SetActive (false);
				if ((upgr.Length > 2) && (upgr [2].Value != 0)) {
					this.ToolUpgrade [2].text = upgr [2].Value.ToString ();
					ToolUpgrade [2].SetActive (true);
				} else
					ToolUpgrade [2].SetActive (false);

				Inventory.GameResource[] fix = PlayerInventoryInterface.self [type].RepairCost;
				// At full durability the repair button is hidden and the repair costs are left as
				// they were.
				if (dure.maxValue == dure.value)
					this.repairButton.gameObject.SetActive (false);
				else {
					ToolRepair [0].text = fix [0].Value.ToString ();
					if ((fix.Length > 1) && (fix [1].Value != 0)) {
						this.ToolRepair [1].text = fix [1].Value.ToString ();
						ToolRepair [1].SetActive (true);
					} else
						ToolRepair [1].SetActive (false);
					if ((fix.Length > 2) && (fix [2].Value != 0)) {
						this.ToolRepair [2].text = fix [2].Value.ToString ();
						ToolRepair [2].SetActive (true);
					} else
						ToolRepair [2].SetActive (false);
				}
				this.ToolName.text = type.ToString () + ". Level " + PlayerInventoryInterface.self [type].Level.ToString ();
			} else {
				// Top level: repair only, with no upgrade.
				dure.gameObject.SetActive (true);
				dure.maxValue = PlayerInventoryInterface.self [type].MaxDurability;
				this.dure.value = PlayerInventoryInterface.self [type].Durability;

				upgradeButton.SetActive (false);
				repairButton.SetActive (true);
				craftButton.SetActive (false);

				Inventory.GameResource[] fix = PlayerInventoryInterface.self [type].RepairCost;
				if (dure.maxValue == dure.value)
					this.repairButton.gameObject.SetActive (false);
				else {
					ToolRepair [0].text = fix [0].Value.ToString ();
					if ((fix.Length > 1) && (fix [1].Value != 0)) {
						this.ToolRepair [1].text = fix [1].Value.ToString ();
						ToolRepair [1].SetActive (true);
					} else
						ToolRepair [1].SetActive (false);
					if ((fix.Length > 2) && (fix [2].Value != 0)) {
						this.ToolRepair [2].text = fix [2].Value.ToString ();
						ToolRepair [2].SetActive (true);
					} else
						ToolRepair [2].SetActive (false);
				}
				this.ToolName.text = type.ToString () + ". Level 5";
			}
		}
	}

	public int SelectedItem {
		set {
			IconItem.sprite = CraftableItemSprites [value];
			typeItem = (Inventory.Misc.Type)value;
			switch (typeItem) {
			case Inventory.Misc.Type.Arrow:
			default:
				ItemInfo.text = "Arrows are the ammo for bow.";
				break;
			case Inventory.Misc.Type.Plank:
				ItemInfo.text = "Planks are the material for building bridges.";
				break;
			}
			ItemName.text = typeItem.ToString ();
			craftItemButton.SetActive (true);
			// Item costs come from a lookup by type, not from the player's inventory.
			Inventory.GameResource[] cost = Inventory.InventoryExtensions.Cost (typeItem);
			ItemCost [0].text = cost [0].Value.ToString ();
			if ((cost.Length > 1) && (cost [1].Value != 0)) {
				this.ItemCost [1].text = cost [1].Value.ToString ();
				ItemCost [1].SetActive (true);
			} else
				ItemCost [1].SetActive (false);
			if ((cost.Length > 2) && (cost [2].Value != 0)) {
				this.ItemCost [2].text = cost [2].Value.ToString ();
				ItemCost [2].SetActive (true);
			} else
				ItemCost [2].SetActive (false);
		}
	}

	public void Show () {
		gameObject.SetActive (true);
		// Opening the menu always starts on the first tool and the first item.
		this.SelectedType = 0;
		this.SelectedItem = 0;
	}

	public void Hide () {
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Current tool, set by SelectedType and used by Upgrade and Repair.
	/// </summary>
	Inventory.Tool.Type type;

	public void Upgrade () {
		// Reassigning the same type redraws the level, durability and costs after the change.
		if (PlayerInventoryInterface.self.Upgrade (type))
			this.SelectedType = (int)type;
	}

	Inventory.Misc.Type typeItem;
	public void Craft() {
		if (PlayerInventoryInterface.self.Craft (typeItem))
			this.SelectedItem = (int)typeItem;
	}

	public void Repair () {
		if (PlayerInventoryInterface.self.Repair (type))
			this.SelectedType = (int)type;
	}
}
