using UnityEngine;
using Inventory;

/// <summary>
/// This class describes breakable object that gives resources.
/// Resource objects are trees, stones and other resource places.
/// Resources give their type time whey they are collected
/// </summary>
[RequireComponent(typeof(Collider))]
public class ResourceItem : ActivatableItem {
    /// <summary>
    /// The instrument object accepts as activating instrument.
    /// </summary>
    public Inventory.Tool.Type instrument;

    /// <summary>
    /// Gets the instrument object accepts as activating instrument.
    /// </summary>
    public override Inventory.Tool.Type Type {
        get {
            return instrument;
        }
    }

    private void Start() {
        base.Start();
        level = 0;
        // Requires DayTimeController.self to exist at Start.
        DayTimeController.self.OnSunrise.AddListener(Increment);
    }

    /// <summary>
    /// Gives 2 resources to amount stored in metadata of object.
    /// </summary>
    void Increment() {
        // Regrows 2 per sunrise up to maxAmount, e.g. 9 of 10 becomes 10; writes the field, so no
        // notification fires.
        amount = Mathf.Min(maxAmount, amount + 2);
        GlowingModel model = GetComponent<GlowingModel>();
        // Re-enables interaction that AmountZero turned off when the item was emptied.
        model.interactable = true;
    }

    /// <summary>
    /// Resource item does not have persistency. Spams any amount of resource in level/
    /// </summary>
    protected override void AmountZero() {
        // The item stays in the scene and only stops being interactable until the next sunrise.
        GlowingModel model = GetComponent<GlowingModel>();
        model.interactable = false;
    }
}
