using UnityEngine;
using UnityEngine.Events.Properties;
using Inventory;

public static class ToolRangeExtension {
    /// <summary>
    /// Bow reaches 150 units and every other tool 8.
    /// </summary>
    public static float ActivationRange(this Tool.Type type) {
        if (type == Tool.Type.Bow) {
            return 150f;
        } else {
            return 8f;
        }
    }
}


[RequireComponent(typeof(GlowingModel))]
public abstract class ActivatableItem : MonoBehaviour {
    [SerializeField]
    protected int amount;
    [SerializeField]
    protected int maxAmount;
    public int level;

    public abstract Tool.Type Type { get; }
    /// <summary>
    /// Setters notify AmountValue subscribers, so assignments to the backing field itself skip the
    /// notification.
    /// </summary>
    public virtual int Amount { get { return amount; } set { amount = value; AmountValue.NotifyPropertyChanged("Amount", value); } }

    public virtual int MaxAmount { get { return maxAmount; } set { maxAmount = value; AmountValue.NotifyPropertyChanged("MaxAmount", value); } }
    SubscribableProperty amount_value;
    /// <summary>
    /// CreateAndGet is handed the current field and its result is stored back, so the property is
    /// built lazily on first access.
    /// </summary>
    public SubscribableProperty AmountValue { get { return amount_value = SubscribableProperty.CreateAndGet(amount_value); } }

    // Use this for initialization
    protected void Start() {
        // Subscribes on Start; PlayerInventoryInterface.self must already exist by then.
        PlayerInventoryInterface.self.OnToolChange.AddListener(ToolChanged);
    }
    

    /// <summary>
    /// Defines if item will rotate (to catch player's eye) when he reads to it.
    /// </summary>
    public virtual bool RotateOnActivation { get { return (Type != Tool.Type.Sword) && (Type != Tool.Type.Bow); } }

    /// <summary>
    /// Call on player action
    /// </summary>
    /// <returns> Returns amount given to player </returns>
    /// <param name="tool"> Type of tool player uses</param>
    /// <param name="amount">Amount he user can harvest</param>
    public virtual int Activate(Tool.Type tool, int amount) {
        if (!GetComponent<GlowingModel>().CanInteract) return 0;
        // The item's level is compared with the level of the tool used, so a level-0 item accepts
        // any owned tool.
        if (level > PlayerInventoryInterface.self[tool].Level) return 0; // Needs higher level tool
        // Sword-type items accept any tool; every other item needs its matching tool.
        if ((Type == Tool.Type.Sword) || (Type == tool)) {
            // Harvest is capped by what remains, e.g. Amount 3 and request 5 gives 3.
            int min = Mathf.Min(Amount, amount);
            if (Amount <= amount) {
                // AmountZero runs before the Amount setter, so subclasses see the old amount at
                // that point.
                AmountZero();
            }

            Amount -= min;
            return min;
        } else {
            return 0;
        }
    }

    /// <summary>
    /// Return interactive range of current item.
    /// </summary>
    /// <param name="type">Tool type.</param>
    public virtual float InteractibleRange(Inventory.Tool.Type type) {
        return type.ActivationRange();
    }

    public virtual void ToolChanged(Tool.Type type) {
        // Sword and bow targets stay interactable whatever tool is selected, with range taken from
        // the new tool.
        if ((Type == Tool.Type.Sword) || (Type == Tool.Type.Bow)) {
            GlowingModel glow = GetComponent<GlowingModel>();
            glow.interactable = true;
            glow.player = PlayerInventoryInterface.self.transform;
            glow.interactionRange = InteractibleRange(type);
            return;
        } else {
            if (Type == type) {
                GlowingModel glow = GetComponent<GlowingModel>();
                glow.interactable = true;
                glow.interactionRange = InteractibleRange(type);
                glow.player = PlayerInventoryInterface.self.transform;
            } else {
                GlowingModel glow = GetComponent<GlowingModel>();
                // Range is still updated when the tool does not match, so glow distance stays
                // current.
                glow.interactionRange = InteractibleRange(type);
                glow.interactable = false;
            }
        }       
    }

    protected virtual void AmountZero() { }
}
