using UnityEngine;
using Inventory;
using UnityEngine.Events;

/// <summary>
/// Item that can be builded by player/
/// Extends ActivatableItem with access only by player action.
/// </summary>
public class UseableItem : ActivatableItem {
    public UnityEvent action;
    public string Name;
    public string Description;
    public Inventory.Misc.Type resource;

    public override int Amount {
        get {
            return base.Amount;
        }

        set {
            // action fires on every assignment at or below 0, even when the value has not changed.
            base.Amount = value;
            if (value <= 0) {
                action.Invoke();
            }
        }
    }

    public override float InteractibleRange(Inventory.Tool.Type type) {
        return GetComponent<GlowingModel>().interactionRange;
    }
    
    public bool CanUse { get { return GetComponent<GlowingModel>().CanInteract; } }

    /// <summary>
    /// Costs MaxAmount units of resource, fires action and always returns 0, since nothing is
    /// harvested.
    /// </summary>
    public override int Activate(Inventory.Tool.Type tool, int amount) {
        if (!GetComponent<GlowingModel>().CanInteract) return 0;
        // Needs at least MaxAmount in stock; with fewer, nothing is spent and action does not
        // fire.
        if (MaxAmount > PlayerInventoryInterface.self[resource]) return 0;
        PlayerInventoryInterface.self[resource] -= MaxAmount;
        action.Invoke();
        return 0;
    }


    /// <summary>
    /// Accept sword tool. Just for resource item and item will not be activated.
    /// </summary>
    public override Inventory.Tool.Type Type {
        get {
            return Tool.Type.Sword;
        }
    }

    public override bool RotateOnActivation {
        get {
            return true;
        }
    }
}
