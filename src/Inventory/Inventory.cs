using UnityEngine;
using UnityEngine.Events;

namespace Inventory {
    /// <summary>
    /// Counts of resources and items, and one tool of each type. Payments go through the virtual
    /// indexers, so a derived class hears of every change.
    /// </summary>
    public class Inventory : MonoBehaviour {
        int[] resources = new int[System.Enum.GetValues(typeof(GameResource.Type)).Length];
        int[] items = new int[System.Enum.GetValues(typeof(Misc.Type)).Length];
        Tool[] tools = new Tool[System.Enum.GetValues(typeof(Tool.Type)).Length];

        /// <summary>
        /// Every tool starts at level 0, not owned.
        /// </summary>
        protected void Awake() {
            foreach (Tool.Type type in System.Enum.GetValues(typeof(Tool.Type))) {
                tools[(int)type] = type.Create(0);
            }
        }

        public virtual int this[GameResource.Type type] {
            get { return resources[(int)type]; }
            set { resources[(int)type] = value; }
        }

        public virtual Tool this[Tool.Type type] {
            get { return tools[(int)type]; }
            protected set { tools[(int)type] = value; }
        }

        public virtual int this[Misc.Type type] {
            get { return items[(int)type]; }
            set { items[(int)type] = value; }
        }

        public void AddResource(GameResource.Type type, int amount) {
            resources[(int)type] += amount;
        }

        public void SetResource(GameResource.Type type, int amount) {
            resources[(int)type] = amount;
        }

        /// <summary>
        /// Takes one item and runs the action, only when one is held. The caller reports the count.
        /// </summary>
        public void Use(Misc.Type type, UnityAction action) {
            if (items[(int)type] > 0) {
                items[(int)type]--;
                action();
            }
        }

        /// <summary>
        /// Hands the tool's damage to the action; false for a tool that is not owned.
        /// </summary>
        public bool Act(Tool.Type type, UnityAction<int> action) {
            if (this[type].Level == 0) return false;
            action(AttackDamage(type));
            return true;
        }

        public int AttackDamage(Tool.Type type) {
            return this[type].ActualDamage;
        }

        public void ToolDurabilityDecrement(Tool.Type type) {
            Tool tool = this[type];
            tool.Durability--;
            this[type] = tool;
        }

        public bool Upgrade(Tool.Type type) {
            if (!Pay(this[type].UpgradeCost)) return false;
            this[type] = type.Create(this[type].Level + 1);
            return true;
        }

        /// <summary>
        /// Brings an owned, worn tool back to its full durability.
        /// </summary>
        public bool Repair(Tool.Type type) {
            Tool tool = this[type];
            if (tool.Level == 0 || tool.Durability >= tool.MaxDurability) return false;
            if (!Pay(tool.RepairCost)) return false;
            tool.Durability = tool.MaxDurability;
            this[type] = tool;
            return true;
        }

        public bool CraftBase(Misc.Type type) {
            if (!Pay(type.Cost())) return false;
            this[type]++;
            return true;
        }

        /// <summary>
        /// Pays nothing when a price is negative (nothing more to buy) or more than is held.
        /// </summary>
        bool Pay(GameResource[] cost) {
            foreach (var price in cost) {
                if (price.Value < 0 || price.Value > this[price.TypeID]) return false;
            }
            foreach (var price in cost) {
                this[price.TypeID] -= price.Value;
            }
            return true;
        }
    }
}
