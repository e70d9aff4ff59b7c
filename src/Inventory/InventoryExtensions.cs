/*
 * Maps each tool type to its factory and its per-level price in Tool, and each item type to its
 * crafting price, as extension methods so callers write type.Create(level) or type.Cost().
 * Inventory calls Create in Awake for level 0 and in Upgrade for the next level, and pays item
 * prices in CraftBase through its Pay check.
 */
namespace Inventory {
    /// <summary>
    /// Factories and prices by type, handing on to Tool's factories and cost tables.
    /// </summary>
    public static class InventoryExtensions {
        public static Tool Create(this Tool.Type type, int level) {
            switch (type) {
            case Tool.Type.Hammer:
                return Tool.Hammer(level);
            case Tool.Type.Pickaxe:
                return Tool.Pickaxe(level);
            case Tool.Type.Shovel:
                return Tool.Shovel(level);
            case Tool.Type.Sword:
                return Tool.Sword(level);
            case Tool.Type.Bow:
                return Tool.Bow(level);
            // Any type not listed above, Axe included, falls to the axe factory.
            default:
                return Tool.Axe(level);
            }
        }

        public static GameResource[] Cost(this Tool.Type type, int level) {
            switch (type) {
            case Tool.Type.Hammer:
                return Tool.HammerCost(level);
            case Tool.Type.Pickaxe:
                return Tool.PickaxeCost(level);
            case Tool.Type.Shovel:
                return Tool.ShovelCost(level);
            case Tool.Type.Sword:
                return Tool.SwordCost(level);
            case Tool.Type.Bow:
                return Tool.BowCost(level);
            // Same fallback: Axe and any unlisted type use the axe's cost table.
            default:
                return Tool.AxeCost(level);
            }
        }

        /// <summary>
        /// Price of one item; a Wood entry of -1 marks an item that is not crafted.
        /// </summary>
        public static GameResource[] Cost(this Misc.Type type) {
            switch (type) {
            case Misc.Type.Arrow:
                // Arrow costs 1 wood and 1 stone. Inventory's Pay checks every entry before taking
                // any, so with 1 wood and 0 stone nothing is paid and no arrow is made.
                return new GameResource[] { GameResource.Wood(1), GameResource.Stone(1) };
            case Misc.Type.Plank:
                return new GameResource[] { GameResource.Wood(2) };
            default:
                // Water, Food and Label reach here. Pay rejects the negative price, so CraftBase
                // returns false and takes nothing.
                return new GameResource[] { GameResource.Wood(-1) };
            }
        }
    }
}
