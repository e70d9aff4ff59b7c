// Stand-in for the CN Controls input asset's CnInputManager: it hands on to the Input stand-in,
// which the host feeds.
using UnityEngine;

namespace CnControls {
    public static class CnInputManager {
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
        public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
    }
}
