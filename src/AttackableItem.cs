using UnityEngine;
using UnityEngine.Events;
using Inventory;

[RequireComponent(typeof(Collider))]
public class AttackableItem : ActivatableItem {
    public UnityAction onRecieveDamage;
    public UnityAction onDeath;

    // Use this for initialization
    private void Start () {
        base.Start();
        level = 0;
    }
    /// <summary>
    /// Defines the type of tool item wants to recieve.
    /// Attackable item accepts swords and bows only.
    /// </summary>
    public override Tool.Type Type {
        get {
            return Tool.Type.Sword;
        }
    }

    public override int Activate(Tool.Type tool, int amount) {
        // Melee hits need the target in range; bow hits skip that check because arrows arrive by
        // collision.
        if (!GetComponent<GlowingModel>().inRange && tool != Tool.Type.Bow) return 0;
        int before = this.amount;
        // Writes the field, not Amount, so no property notification fires; health is clamped at 0.
        this.amount = Mathf.Max(0, this.amount - amount);
        if (onRecieveDamage != null) {
            onRecieveDamage.Invoke();
        }
        if (this.amount <= 0) {
            Die();
        }
        // Returns the health lost, so a hit on a dead target returns 0.
        return before - this.amount;
    }

    void Die() {
        if (onDeath != null) {
            onDeath.Invoke();
        }
    }

    void OnCollisionEnter(Collision col) {
        // Stops the arrow first, then applies the player's current bow damage.
        if (col.gameObject.GetComponent<Arrow>()) {
            col.gameObject.GetComponent<Arrow>().Stop();
            Activate(Tool.Type.Bow, PlayerInventoryInterface.self.AttackDamage(Tool.Type.Bow));
        }
    }
}
