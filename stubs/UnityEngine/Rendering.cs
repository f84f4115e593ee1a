// Stand-in for the Unity engine: rendering (Camera, renderers, materials, textures, sprites, render settings); nothing is drawn, values are kept.
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60f, farClipPlane = 1000f;
        /// <summary>
        /// Screen is fixed, so this is always 1280 / 720, about 1.78; Unity derives aspect from the
        /// camera's own pixel rect and lets it be set.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main {
            get {
                foreach (var c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
        Material m;
        public Material material { get => m ?? (m = new Material("Default-Material")); set => m = value; }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component { }

    public class Material : Object {
        Dictionary<string, Color> colors;
        public Material(string name) { this.name = name; }
        public Texture mainTexture;
        public void SetColor(string name, Color value) => (colors ?? (colors = new Dictionary<string, Color>()))[name] = value;
        public Color GetColor(string name) => colors != null && colors.TryGetValue(name, out Color c) ? c : new Color(0, 0, 0, 0);
    }

    public class Texture : Object {
        protected int w, h;
        public int width => w;
        public int height => h;
    }

    public class Texture2D : Texture {
        Color[] pixels;
        public Texture2D(int width, int height) { w = width; h = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = pixels[(y + j) * w + x + i];
            return r;
        }
        public void Apply() { }
    }

    public class Sprite : Object {
        public Sprite(string name) { this.name = name; }
    }

    public static class RenderSettings {
        public static Material skybox;
        internal static void Reset() => skybox = null;
    }
}
