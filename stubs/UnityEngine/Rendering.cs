// Stand-in for the Unity engine (not the engine itself): rendering, animation, sound and particles kept as
// plain state (nothing is drawn or played), and an orthographic camera for screen/world conversion.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named blank placeholder picture, one world unit square.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); } }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    /// <summary>Records the states it is told to play.</summary>
    public class Animator : Behaviour
    {
        public string currentState { get; private set; }
        public readonly List<string> played = new List<string>();
        public void Play(string stateName) { currentState = stateName; played.Add(stateName); }
    }

    /// <summary>Counts its plays.</summary>
    public class AudioSource : Behaviour
    {
        public int playCount { get; private set; }
        public void Play() { playCount++; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;

        /// <summary>The enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in EngineHost.objects)
                {
                    if (g.destroyed || g.tag != "MainCamera" || !g.activeInHierarchy) continue;
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / HalfWidth * Screen.width / 2f + Screen.width / 2f,
                (p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
                c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
        }
    }
}
