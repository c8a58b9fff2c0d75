// Stand-in for the game engine's UI module (the engine is not to be had here): images, texts and mesh
// effects keep their state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        private float fill = 1;
        private float fadeFrom, fadeTo, fadeStart, fadeTime = -1;

        public Color color = Color.white;

        // Clamped to 0..1 on set.
        public float fillAmount
        {
            get => fill;
            set => fill = value < 0 ? 0 : value > 1 ? 1 : value;
        }

        // The alpha reaches the given value after the given seconds.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = color.a;
            fadeTo = alpha;
            fadeStart = Time.time;
            fadeTime = duration;
            Update();
        }

        private void Update()
        {
            if (fadeTime < 0) return;
            float t = fadeTime <= 0 ? 1 : System.Math.Min(1, (Time.time - fadeStart) / fadeTime);
            color.a = fadeFrom + (fadeTo - fadeFrom) * t;
            if (t >= 1) fadeTime = -1;
        }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    // Built by the host from a list of vertices, which it changes in place.
    public class VertexHelper
    {
        private readonly List<UIVertex> vertices;

        public VertexHelper(List<UIVertex> vertices) => this.vertices = vertices;

        public int currentVertCount => vertices.Count;

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];

        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
