/*
 * When F8 is pressed, renders the scene from one camera into a cubemap and writes each of its six
 * faces to a PNG named from fileName, or "cube", plus the face index.
 */
using System.Linq;
using UnityEngine;

public class CubemapCapturer : MonoBehaviour
{

    public Camera camera;
    public int resolution;
    public string fileName = string.Empty;

    private void Awake()
    {
        // A resolution of 0 counts as unset and becomes 1024.
        if (resolution == 0)
        {
            resolution = 1024;
        }

        if (camera)
        {
            return;
        }

        // Prefers a camera on this object, otherwise any camera found in the scene.
        if ((camera = GetComponent<Camera>()) == null) {

            camera = FindObjectOfType<Camera>();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F8))
        {
            Capture();
        }
    }

    public void Capture()
    {
        var cubemap = new Cubemap(resolution, TextureFormat.RGB24, false);
        camera.RenderToCubemap(cubemap);
        string fileName = this.fileName != string.Empty ? this.fileName : "cube";
        
        for (int i = 0; i < 6; i++)
        {
            var texture2D = new Texture2D(resolution, resolution, TextureFormat.RGB24, false);
            // Reversing the row-major pixel array rotates the face by 180 degrees.
            texture2D.SetPixels(cubemap.GetPixels((CubemapFace)i).Reverse().ToArray());
            byte[] texBytes = texture2D.EncodeToPNG();
            Destroy(texture2D);

            var path = @"d:\Source\Dropbox\Public\" + fileName + "_" + i  + ".png";
            System.IO.File.WriteAllBytes(path, texBytes);
        }
        Destroy(cubemap);
    }
}
