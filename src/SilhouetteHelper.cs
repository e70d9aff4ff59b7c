/*
 * Image effect that draws the camera's opaque image through an outline material, passing
 * outline_depth as "_Outline", and copies the frame unchanged when resources are unsupported.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class SilhouetteHelper : PostEffectsBase
{
	public float outline_depth;
	public Shader outlineShader = null;
	private Material outlineMaterial = null;

	public override bool CheckResources() {
		CheckSupport (true);
		
		outlineMaterial = CheckShaderAndCreateMaterial (outlineShader, outlineMaterial);
		SetCameraFlag();
		
		if (!isSupported)
			ReportAutoDisable ();
		return isSupported;
	}

	void Start () {
		
	}

	void SetCameraFlag(){
		// OR-ing in Depth keeps any depth-texture modes that other components already set on this
		// camera.
		GetComponent<Camera>().depthTextureMode |= DepthTextureMode.Depth;
	}

	void OnEnable()
	{
		SetCameraFlag ();
	}
	
	[ImageEffectOpaque]
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		if (CheckResources()==false)
		{
			Graphics.Blit (source, destination);
			return;
		}
		
		outlineMaterial.SetFloat ("_Outline", outline_depth);
		Graphics.Blit (source, destination, outlineMaterial);
	}
}
