// Stand-in for Unity's renderer and sound: nothing is drawn and images are blank. Cameras call their
// image effects, materials keep named parameters, textures encode to PNG (BigGustave), sources play.
// Not Unity: only what this project's scripts and its host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
    public enum TextureFormat { RGB24 }
    public enum CubemapFace { PositiveX, NegativeX, PositiveY, NegativeY, PositiveZ, NegativeZ }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ImageEffectOpaque : Attribute { }

    public class Camera : Behaviour {
        public DepthTextureMode depthTextureMode;
        public RenderTexture targetTexture;

        /// <summary>Renders into targetTexture, or the screen, through OnRenderImage of its enabled scripts.</summary>
        public void Render() {
            // Nothing is drawn: each enabled script's OnRenderImage receives a blank source.
            var source = targetTexture == null ? new RenderTexture(Screen.width, Screen.height, 24)
                : new RenderTexture(targetTexture.width, targetTexture.height, 24);
            foreach (var effect in GetComponents<MonoBehaviour>().Where(b => b.enabled)) Engine.Send(effect, "OnRenderImage", source, targetTexture);
        }
        /// <summary>
        /// Renders nothing, yet reports success.
        /// </summary>
        public bool RenderToCubemap(Cubemap cubemap) { return true; }
    }

    public class Shader : Object {
        /// <summary>
        /// Any name gives a new shader, unlike Unity, which returns null for an unknown one.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public bool isSupported { get { return true; } }
    }

    public class Material : Object {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader { get; private set; }
        public Material(Shader shader) { this.shader = shader; name = shader.name; }
        public Material(Material source) { shader = source.shader; name = source.name; values = new Dictionary<string, object>(source.values); }

        public void SetInt(string name, int value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public void SetColor(string name, Color value) { values[name] = value; }
        public int GetInt(string name) { return values.TryGetValue(name, out var v) ? Convert.ToInt32(v) : 0; }
        public float GetFloat(string name) { return values.TryGetValue(name, out var v) ? Convert.ToSingle(v) : 0; }
    }

    public class Renderer : Component {
        Material shared;
        [NonSerialized] bool instanced;
        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
        /// <summary>The renderer's own copy of its material, made at the first read.</summary>
        public Material material {
            get {
                if (!instanced && shared != null) { shared = new Material(shared); instanced = true; }
                return shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object {
        public int width, height;
    }

    public class RenderTexture : Texture {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Texture2D : Texture {
        Color[] pixels;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        /// <summary>The active render texture is blank, so the pixels read are black.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels, 0, pixels.Length); }
        public byte[] EncodeToPNG() {
            var png = BigGustave.PngBuilder.Create(width, height, false);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) {
                    // Rows are flipped because the pixel rows run bottom up while PNG rows run top
                    // down.
                    var c = pixels[(height - 1 - y) * width + x];
                    png.SetPixel(Byte(c.r), Byte(c.g), Byte(c.b), x, y);
                }
            return png.Save();
        }
        static byte Byte(float f) { return (byte)(Mathf.Clamp01(f) * 255); }
    }

    public class Cubemap : Texture {
        public Cubemap(int size, TextureFormat format, bool mipChain) { width = height = size; }
        /// <summary>
        /// Always blank.
        /// </summary>
        public Color[] GetPixels(CubemapFace face) { return new Color[width * height]; }
    }

    public static class Graphics {
        /// <summary>Nothing is drawn: the blank source stays as blank in the destination.</summary>
        public static void Blit(RenderTexture source, RenderTexture dest) { }
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public static class RenderSettings {
        public static Color ambientLight;
        public static float ambientIntensity = 1;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing sounds, and isPlaying stays true, unlike Unity, where it turns false when a clip
        /// that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }
}
