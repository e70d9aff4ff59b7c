// Stand-in for Standard Assets' UnityStandardAssets.ImageEffects.PostEffectsBase, the base of image
// effects: the device supports what they ask for, and a missing shader turns isSupported off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    public class PostEffectsBase : MonoBehaviour {
        protected bool isSupported = true;

        public virtual bool CheckResources() { return isSupported; }

        /// <summary>Needing depth, it turns on the camera's depth texture.</summary>
        protected bool CheckSupport(bool needDepth) {
            isSupported = true;
            if (needDepth) GetComponent<Camera>().depthTextureMode |= DepthTextureMode.Depth;
            return isSupported;
        }

        /// <summary>The given material when it has that shader, else a new one; none without a supported shader.</summary>
        protected Material CheckShaderAndCreateMaterial(Shader shader, Material material) {
            if (shader == null || !shader.isSupported) {
                isSupported = false;
                return null;
            }
            return material != null && material.shader == shader ? material : new Material(shader);
        }

        /// <summary>Logs that the effect turns itself off, and does so.</summary>
        protected void ReportAutoDisable() {
            Debug.LogWarning("Image effect " + GetType().Name + " is off: its shader is not supported.");
            enabled = false;
        }
    }
}
