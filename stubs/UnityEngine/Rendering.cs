// Stand-in for the game engine's rendering, sound and particles (the engine is not to be had here):
// they keep their state and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        /// <summary>
        /// This returns the shared material itself, so a change reaches every renderer that shares
        /// it. The engine's material getter instead gives the renderer its own copy on first use.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Texture mainTexture;

        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;

        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : default;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y) => pixels[Index(x, y)];

        public void SetPixel(int x, int y, Color color) => pixels[Index(x, y)] = color;

        // The screen here is blank, so what is read is black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < source.height; y++)
                for (int x = 0; x < source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }

        // Nothing to upload: there is no graphics device.
        public void Apply()
        {
        }

        private int Index(int x, int y) => System.Math.Clamp(y, 0, height - 1) * width + System.Math.Clamp(x, 0, width - 1);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
