using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Breakable item extends ActivatableItem with persistency.
/// Also it backs up reaction on atttack.
/// </summary>
public class BreakableItem : ActivatableItem {
    public UnityEvent action;
    public int ID;

    public override float InteractibleRange(Inventory.Tool.Type type) {
        return GetComponent<GlowingModel>().interactionRange;
    }

    /// <summary>
    /// Getter and setter connected with PlayerPrefs.
    /// </summary>
    /// <value>The amount stored in PlayerPrefs.</value>
    public override int Amount {
        get {
            // Reading Amount loads the saved value (MaxAmount when none is stored) and pushes it
            // through the base setter, which also notifies subscribers.
            base.Amount = PlayerPrefs.GetInt("Breakable_" + ID + ".Value", MaxAmount);
            return base.Amount;
        }
        set {
            // The base getter is compared here, so unchanged values play no sound and write
            // nothing.
            if (base.Amount != value) {
                SoundController.self.PlaySound(1);
                base.Amount = value;
                // State is keyed by ID, so two items sharing an ID share persisted health.
                PlayerPrefs.SetInt("Breakable_" + ID + ".Value", value);
                // action fires on every change that ends at or below 0.
                if (value <= 0) {
                    action.Invoke();
                }
            }
            
        }
    }

    protected void Start() {
        base.Start();
    }

    /// <summary>
    /// Breakable items accept only Hammer tool.
    /// </summary>
    public override Inventory.Tool.Type Type {
        get {
            return Inventory.Tool.Type.Hammer;
        }
    }
}
