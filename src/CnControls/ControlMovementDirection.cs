using System;
using UnityEngine;

namespace CnControls
{
    /// <summary>
    /// Control movement direction
    /// </summary>
    [Flags]
    public enum ControlMovementDirection
    {
        /// <summary>
        /// Horizontal movement
        /// </summary>
        Horizontal = 1 << 0,

        /// <summary>
        /// Vertical movement
        /// </summary>
        Vertical = 1 << 1,

        /// <summary>
        /// Horizontal and Vertical movement
        /// </summary>
        Both = Horizontal | Vertical
    }
}
