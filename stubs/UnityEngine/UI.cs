// Stand-in for the Unity engine's UI (not the engine itself): texts, images, sliders and buttons as plain
// state. A graphic's mesh is one quad over its rectangle, rebuilt at the end of a frame after a change and
// handed to the mesh effects on its object (BaseMeshEffect.ModifyMesh), as the engine's canvas does.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Only position and colour are kept here; Unity's UIVertex also carries normal, tangent and uv
    /// channels.
    /// </summary>
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;

    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        static readonly List<Graphic> dirty = new List<Graphic>();
        Color graphicColor = Color.white;
        /// <summary>The vertices of the last rebuilt mesh, after the mesh effects.</summary>
        public readonly List<UIVertex> vertices = new List<UIVertex>();

        public Color color { get { return graphicColor; } set { graphicColor = value; SetVerticesDirty(); } }

        internal static void ClearDirty() { dirty.Clear(); }

        public void SetVerticesDirty() { if (!dirty.Contains(this)) dirty.Add(this); }

        internal static void RebuildDirty()
        {
            foreach (Graphic g in dirty.ToArray())
            {
                if (!g.destroyed && g.isActiveAndEnabled) g.Rebuild();
            }
            dirty.Clear();
        }

        public void Rebuild()
        {
            // The quad is centred on the object, ignoring the pivot, unlike Unity, which builds it
            // over the RectTransform's rect.
            Vector2 size = transform is RectTransform rt ? rt.sizeDelta : new Vector2(100, 100);
            float w = size.x / 2, h = size.y / 2;
            var helper = new VertexHelper();
            Color32 c = graphicColor;
            helper.AddVert(new Vector3(-w, -h, 0), c);
            helper.AddVert(new Vector3(-w, h, 0), c);
            helper.AddVert(new Vector3(w, h, 0), c);
            helper.AddVert(new Vector3(w, -h, 0), c);
            helper.AddTriangle(0, 1, 2);
            helper.AddTriangle(2, 3, 0);
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>()) effect.ModifyMesh(helper);
            vertices.Clear();
            for (int i = 0; i < helper.currentVertCount; i++)
            {
                UIVertex v = new UIVertex();
                helper.PopulateUIVertex(ref v, i);
                vertices.Add(v);
            }
        }
    }

    public class Text : Graphic
    {
        string value = "";
        public string text { get { return value; } set { this.value = value; SetVerticesDirty(); } }
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Setting value here neither clamps it to a range nor raises a change event, unlike
        /// Unity's Slider.
        /// </summary>
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return verts.Count; } }
        public void AddVert(Vector3 position, Color32 color) { verts.Add(new UIVertex { position = position, color = color }); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }
        /// <summary>The triangle stream: three vertices per triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }
    }
}
