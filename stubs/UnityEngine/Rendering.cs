// Stand-in for what Unity draws and plays: renderers keep their values (art is blank), the
// orthographic camera maps screen pixels to the world, the Animator records the parameters and
// triggers it is told, and the AudioSource records the clips it plays so the host can show them.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>A blank picture with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A silent clip with a name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";

        /// <summary>A unit square at the object, scaled: art is blank, so that is its size.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0));
            }
        }

    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    /// <summary>Orthographic; its aspect is the screen's.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.AllSceneObjects())
                {
                    if (g.CompareTag("MainCamera") && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        private float HalfWidth { get { return orthographicSize * aspect; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth,
                               c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize,
                               c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / (2 * HalfWidth) + 0.5f, (w.y - c.y) / (2 * orthographicSize) + 0.5f, w.z - c.z);
        }

        internal bool Sees(Bounds b)
        {
            Vector3 c = transform.position;
            return b.max.x >= c.x - HalfWidth && b.min.x <= c.x + HalfWidth
                && b.max.y >= c.y - orthographicSize && b.min.y <= c.y + orthographicSize;
        }
    }

    /// <summary>Records the parameters and triggers it is given; plays nothing.</summary>
    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal readonly List<string> triggers = new List<string>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    /// <summary>Records what it plays in Host.Sounds; a looping clip shows once when it starts.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        private bool playing;

        public bool isPlaying { get { return playing; } }

        /// <summary>Play On Awake: a source with a clip starts when it is enabled.</summary>
        private void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        public void Play()
        {
            playing = true;
            Record(clip);
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip oneShot) { Record(oneShot); }

        private void Record(AudioClip c)
        {
            if (c != null)
            {
                Host.Sounds.Add(c.name + (loop && c == clip ? " (loop)" : ""));
            }
        }
    }
}
