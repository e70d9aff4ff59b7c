using UnityEngine;
using Inventory;


namespace Inventory {
    /// <summary>
    /// This struct keeps info about tool.
    /// </summary>
    [System.Serializable]
    public struct Tool {
        /// <summary>
        /// This enum keeps types of tools that exist.
        /// Integer values are index in array of tools functioning as cache in player interface
        /// </summary>
        public enum Type {
            /// <summary>
            /// Values double as cache array indices and are cast to int by the UI buttons, so they
            /// must not be renumbered.
            /// </summary>
            Axe = 0, //< Axe cuts trees
            Hammer = 1, //< Hammer builds constructions
            Pickaxe = 2, //< Pickaxe breaks stones
            Shovel = 3, //< Shovel cleans lootboxes
            Sword = 4, //< Attack enemies
            Bow = 5, //< Attack guardians
        }

        Type type;
        int durability;
        int level;
        int damage;

        public Tool(Type t, int dur, int lvl, int dmg) {
            type = t;
            durability = dur;
            level = lvl;
            damage = dmg;
        }

        /// <summary>
        /// Gets type of this tool
        /// </summary>
        /// <value>The type</value>
        public Type TypeID { get { return type; } set { type = value; } }

        /// <summary>
        /// Gets the durability
        /// </summary>
        /// <value>The durability.</value>
        public int Durability { get { return durability; } set { durability = Mathf.Max(0, value); } }

        /// <summary>
        /// Gets the level
        /// </summary>
        /// <value>The level.</value>
        public int Level { get { return level; } set { level = value; } }

        /// <summary>
        /// Gets the damage
        /// </summary>
        /// <value>The damage.</value>
        public int Damage { get { return damage; } set { damage = value; } }

        /// <summary>
        /// Gets the damage. If tool has zero durability it's efficiency decreases 5) times.
        /// </summary>
        /// <value>The damage.</value>
        public int ActualDamage {
            get {
                if (Durability == 0) {
                    // A broken tool deals a fifth of its damage but never less than 1, e.g. 7
                    // becomes 1 and 50 becomes 10.
                    return Mathf.Max(1, (int)(Damage * 0.2f));
                } else {
                    return Damage;
                }
            }
        }

        /// <summary>
        /// Gets the efficiency
        /// </summary>
        /// <value>The efficiency.</value>
        public int Efficiency { get { return level; } }

        /// <summary>
        /// Tied to level, e.g. level 3 gives 30; the factories set starting durability to the same
        /// value.
        /// </summary>
        public int MaxDurability { get { return level * 10; } }

        public GameResource[] UpgradeCost {
            get {
                
                // Cost(Level) gives the price of the next upgrade, since each cost table is
                // indexed by the current level.
                return TypeID.Cost(Level);
            }
        }

        /// <summary>
        /// Returns repair cost for tool
        /// </summary>
        public GameResource[] RepairCost {
            get {
                // Repair prices use the table for the previous level, the one paid to reach the
                // current level.
                var list = TypeID.Cost(Level - 1);
                GameResource[] rep = new GameResource[list.Length];
                int t = 0;
                foreach (var i in list) {
                    if (i.Value <= 0) {
                        // 0, or the -1 that marks no such level (a level-0 tool), is kept as it is.
                        rep[t] = new GameResource(i.TypeID, i.Value);
                    } else {
                        // Half the cost scaled by lost durability, e.g. 3 of 10 left and Iron 10
                        // gives (0.7*10*0.5) = 3; at least 1.
                        int q = (int)((1 - Durability * 1.0f / MaxDurability) * i.Value * 0.5f);
                        rep[t] = new GameResource(i.TypeID, Mathf.Max(q, 1));
                    }
                    ++t;
                }
                return rep;
            }
        }

        /// <summary>
        /// Factory method that creates axe at specific level
        /// </summary>
        public static Tool Axe(int level) {
            // Durability and damage scale with level; level 0 yields a tool with 0 durability and
            // 0 damage.
            return new Tool(Type.Axe, 10 * level, level, 5 * level);
        }

        /// <summary>
        /// Factory method that creates hammer at specific level
        /// </summary>
        public static Tool Hammer(int level) {
            return new Tool(Type.Hammer, 10 * level, level, 5 * level);
        }
        /// <summary>
        /// Factory method that creates pickaxe at specific level
        /// </summary>
        public static Tool Pickaxe(int level) {
            return new Tool(Type.Pickaxe, 10 * level, level, 5 * level);
        }
        /// <summary>
        /// Factory method that creates shovel at specific level
        /// </summary>
        public static Tool Shovel(int level) {
            return new Tool(Type.Shovel, 10 * level, level, 5 * level);
        }
        /// <summary>
        /// Factory method that creates sword at specific level
        /// </summary>
        public static Tool Sword(int level) {
            // Swords deal double the base damage per level, 10 instead of 5.
            return new Tool(Type.Sword, 10 * level, level, 10 * level);
        }
        /// <summary>
        /// Factory method that creates bow at specific level
        /// </summary>
        public static Tool Bow(int level) {
            return new Tool(Type.Bow, 10 * level, level, 7 * level);
        }

        /// <summary>
        /// Gets the axe cost for upgrade to specific level
        /// </summary>
        public static GameResource[] AxeCost(int level) {
            switch (level) {
            case 0:
                return new GameResource[] {  GameResource.Wood(10),GameResource.Stone(5)};
            case 1:
                return new GameResource[] {  GameResource.Wood(20),GameResource.Stone(10),GameResource.Iron(5) }; 
            case 2:
                return new GameResource[] { GameResource.Wood(30),GameResource.Stone(20),GameResource.Iron(10) };
            case 3:
                return new GameResource[] { GameResource.Wood(40),GameResource.Stone(30),GameResource.Iron(15) };
            case 4:
                return new GameResource[] {GameResource.Wood(50),GameResource.Stone(40),GameResource.Iron(25) };
            default:
                // Levels beyond 4 return one Wood entry of -1, marking that no further upgrade
                // exists.
                return new GameResource[] { GameResource.Wood(-1) };
            }
        }
        /// <summary>
        /// Gets the hammer cost for upgrade to specific level
        /// </summary>
        public static GameResource[] HammerCost(int level) {
            switch (level) {
            case 0:
                return new GameResource[] { GameResource.Wood(10), GameResource.Stone(5) };
            case 1:
                return new GameResource[] { GameResource.Wood(20), GameResource.Stone(10), GameResource.Iron(5) };
            case 2:
                return new GameResource[] { GameResource.Wood(30), GameResource.Stone(20), GameResource.Iron(10) };
            case 3:
                return new GameResource[] { GameResource.Wood(40), GameResource.Stone(30), GameResource.Iron(15) };
            case 4:
                return new GameResource[] { GameResource.Wood(50), GameResource.Stone(40), GameResource.Iron(25) };
            default:
                return new GameResource[] { GameResource.Wood(-1) };
            }
        }
        /// <summary>
        /// Gets the pickaxe cost for upgrade to specific level
        /// </summary>
        public static GameResource[] PickaxeCost(int level) {
            switch (level) {
            case 0:
                return new GameResource[] { GameResource.Wood(10), GameResource.Stone(5) };
            case 1:
                return new GameResource[] { GameResource.Wood(20), GameResource.Stone(10), GameResource.Iron(5) };
            case 2:
                return new GameResource[] { GameResource.Wood(30), GameResource.Stone(20), GameResource.Iron(10) };
            case 3:
                return new GameResource[] { GameResource.Wood(40), GameResource.Stone(30), GameResource.Iron(15) };
            case 4:
                return new GameResource[] { GameResource.Wood(50), GameResource.Stone(40), GameResource.Iron(25) };
            default:
                return new GameResource[] { GameResource.Wood(-1) };
            }
        }
        /// <summary>
        /// Gets the shovel cost for upgrade to specific level
        /// </summary>
        public static GameResource[] ShovelCost(int level) {
            switch (level) {
            case 0:
                return new GameResource[] { GameResource.Wood(10), GameResource.Stone(5) };
            case 1:
                return new GameResource[] { GameResource.Wood(20), GameResource.Stone(10), GameResource.Iron(5) };
            case 2:
                return new GameResource[] { GameResource.Wood(30), GameResource.Stone(20), GameResource.Iron(10) };
            case 3:
                return new GameResource[] { GameResource.Wood(40), GameResource.Stone(30), GameResource.Iron(15) };
            case 4:
                return new GameResource[] { GameResource.Wood(50), GameResource.Stone(40), GameResource.Iron(25) };
            default:
                return new GameResource[] { GameResource.Wood(-1) };
            }
        }
        /// <summary>
        /// Gets the sword cost for upgrade to specific level
        /// </summary>
        public static GameResource[] SwordCost(int level) {
            switch (level) {
            case 0:
                // Swords cost iron even at level 0, one tier ahead of the other tools.
                return new GameResource[] { GameResource.Wood(20), GameResource.Stone(10), GameResource.Iron(5) };
            case 1:
                return new GameResource[] { GameResource.Wood(30), GameResource.Stone(20), GameResource.Iron(10) };
            case 2:
                return new GameResource[] { GameResource.Wood(40), GameResource.Stone(30), GameResource.Iron(15) };
            case 3:
                return new GameResource[] { GameResource.Wood(50), GameResource.Stone(40), GameResource.Iron(25) };
            case 4:
                return new GameResource[] { GameResource.Wood(75), GameResource.Stone(75), GameResource.Iron(50) };
            default:
                return new GameResource[] { GameResource.Wood(-1) };
            }
        }
        /// <summary>
        /// Gets the bow cost for upgrade to specific level
        /// </summary>
        public static GameResource[] BowCost(int level) {
            switch (level) {
            case 0:
                return new GameResource[] { GameResource.Wood(15), GameResource.Stone(10) };
            case 1:
                return new GameResource[] { GameResource.Wood(30), GameResource.Stone(20), GameResource.Iron(7) };
            case 2:
                return new GameResource[] { GameResource.Wood(40), GameResource.Stone(30), GameResource.Iron(10) };
            case 3:
                return new GameResource[] { GameResource.Wood(50), GameResource.Stone(40), GameResource.Iron(20) };
            case 4:
                return new GameResource[] { GameResource.Wood(75), GameResource.Stone(75), GameResource.Iron(40) };
            default:
                return new GameResource[] { GameResource.Wood(-1) };
            }
        }
    }
}
