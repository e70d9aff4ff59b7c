/*
 * Pairs a resource kind with an integer count; the static helpers build one for each kind, and
 * Tool's cost tables return arrays of these. Being a struct, it is copied on assignment, so
 * setting Value on a copy leaves the original unchanged.
 */
using UnityEngine;

namespace Inventory {
    [System.Serializable]
    public struct GameResource {
        public enum Type {
            Wood,
            Stone,
            Iron,
            Hitpoints,
            Exhaustion , //< Need to sleep
        }

        Type type;
        int value;

        public GameResource(Type t, int v) {
            type = t;
            value = v;
        }

        public Type TypeID { get { return type; } set { type = value; } }
        /// <summary>
        /// Value may be negative; the cost tables use Wood of -1 to mark a level with no entry.
        /// </summary>
        public int Value { get { return value; } set { this.value = value; } }

        public static GameResource Wood(int amount) {
            return new GameResource(Type.Wood, amount);
        }

        public static GameResource Stone(int amount) {
            return new GameResource(Type.Stone, amount);
        }

        public static GameResource Iron(int amount) {
            return new GameResource(Type.Iron, amount);
        }

        public static GameResource Hitpoints(int amount) {
            return new GameResource(Type.Hitpoints, amount);
        }

        public static GameResource Exhaustion(int amount) {
            return new GameResource(Type.Exhaustion, amount);
        }
    }
}
