namespace Inventory {
    /// <summary>
    /// Items that are counted but are neither gathered resources nor tools.
    /// </summary>
    [System.Serializable]
    public struct Misc {
        /// <summary>
        /// Arrow and Plank come first: the craft menu indexes its craftable items from 0.
        /// </summary>
        public enum Type {
            Arrow,
            Plank,
            Water,
            Food,
            Label,
        }
    }
}
