/*
 * Captures debug screenshots. F11 renders the attached camera offscreen at xres by yres and saves
 * a PNG. F6 saves the whole screen, UI included, at four times its resolution. Both keys share a
 * PlayerPrefs counter that numbers the files and advances after each save.
 */
using UnityEngine;
using System.IO;

[RequireComponent(typeof(Camera))]
public class SelfScreen : MonoBehaviour {
	
	private Camera cam = null;
	
	public int xres = 2048;
	public int yres = 1536;
	
	void Start () {
		cam = GetComponent<Camera>();
	}
	
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.F11)) {
			CaptureScreenshot(cam, xres, yres);
		}
		if (Input.GetKeyDown(KeyCode.F6)) {
			CaptureScreenshotWithGUI(cam);
		}
	}
	
	void CaptureScreenshot(Camera c, int? resx, int? resy) {
		if (!PlayerPrefs.HasKey("LastScreenshot")) {
			PlayerPrefs.SetInt("LastScreenshot", 0);
		}
		int screenNumber = PlayerPrefs.GetInt("LastScreenshot");
		int rtx = resx.HasValue ? resx.Value : 2048;
		int rty = resy.HasValue ? resy.Value : 1536;
		
		// The camera renders into a texture with a 24-bit depth buffer, which is made active so
		// ReadPixels copies from it rather than from the screen. Both are reset before the
		// textures are destroyed.
		RenderTexture rt = new RenderTexture(rtx, rty, 24);
		c.targetTexture = rt;
		c.Render();
		RenderTexture.active = rt;
		
		Texture2D tex = new Texture2D(rtx, rty, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, rtx, rty), 0, 0);
		RenderTexture.active = null;
		c.targetTexture = null;
		
		var bytes = tex.EncodeToPNG();
		Destroy(rt);
		Destroy(tex);
		File.WriteAllBytes("d:\\Source\\Dropbox\\Public\\screen" + screenNumber.ToString() + ".png", bytes);
		PlayerPrefs.SetInt("LastScreenshot", screenNumber + 1);
	}
	
	void CaptureScreenshotWithGUI(Camera c) {
		if (!PlayerPrefs.HasKey("LastScreenshot")) {
			PlayerPrefs.SetInt("LastScreenshot", 0);
		}
		int screenNumber = PlayerPrefs.GetInt("LastScreenshot");
		
		Application.CaptureScreenshot("d:\\Source\\Dropbox\\Public\\screen" + screenNumber.ToString() + ".png", 4);
		PlayerPrefs.SetInt("LastScreenshot", screenNumber + 1);
	}
}
