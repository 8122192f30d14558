// Stand-in for the Unity engine's built-in components (UnityEngine), not the real engine: plain
// physics (moving bodies, box bounds, raycasts, triggers), an orthographic camera, renderers and
// audio that only records what plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                // The box is scaled but its rotation is ignored, unlike Unity, whose bounds
                // enclose the rotated box.
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                Vector3 c = transform.position + Vector3.Scale(transform.lossyScale, center);
                return new Bounds(c, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void MovePosition(Vector3 p) { transform.position = p; }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Component c in Engine.LiveComponents())
                if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }

        /// <summary>Moves the bodies by their velocity, then sends OnTriggerEnter / OnTriggerExit.</summary>
        internal static void Step()
        {
            // Bodies here only move by their velocity, with no gravity and no solid collisions. A
            // Unity Rigidbody falls by default and is pushed apart from other colliders.
            foreach (Component c in Engine.LiveComponents())
                if (c is Rigidbody r && r.velocity != Vector3.zero) r.position = r.position + r.velocity * Time.deltaTime;
            List<Collider> cs = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach ((Collider, Collider) p in now)
                if (!touching.Contains(p)) Tell(p.Item1, p.Item2, "OnTriggerEnter");
            foreach ((Collider, Collider) p in touching)
                if (!now.Contains(p) && cs.Contains(p.Item1) && cs.Contains(p.Item2)) Tell(p.Item1, p.Item2, "OnTriggerExit");
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            Tell1(a, b, message);
            Tell1(b, a, message);
        }

        static void Tell1(Collider self, Collider other, string message)
        {
            if (self.destroyed) return;
            self.gameObject.SendMessage(message, other);
            Rigidbody r = self.attachedRigidbody;
            if (r != null && r.gameObject != self.gameObject) r.gameObject.SendMessage(message, other);
        }

        /// <summary>The enabled colliders on the mask's layers that the ray crosses within the distance.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                float d;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.bounds.IntersectRay(ray, out d) && d <= distance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d });
            }
            return hits.ToArray();
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>The stand-in's own: the drawn size before scaling, centred on the object.</summary>
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public enum TransparencySortMode { Default, Perspective, Orthographic }

    /// <summary>Orthographic: the view spans orthographicSize up and down, times the screen's aspect across.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Defaults to 1 here; a Unity camera's orthographicSize defaults to 5.
        /// </summary>
        public float orthographicSize = 1;
        public TransparencySortMode transparencySortMode;

        public static Camera main
        {
            get
            {
                // The first MainCamera-tagged camera is taken without checking that it is enabled,
                // unlike Unity, which returns the first enabled one.
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (g.camera != null) return g.camera;
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x * 2 - 1) * HalfWidth, p.y + (v.y * 2 - 1) * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3((w.x - p.x) / (2 * HalfWidth) + 0.5f, (w.y - p.y) / (2 * orthographicSize) + 0.5f, w.z - p.z);
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; the host sets it.</summary>
        public float length;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Nothing sounds: it records what plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        private bool playing;
        private float startedAt;

        public bool isPlaying
        {
            get { return playing && (loop || clip == null || Time.time - startedAt < clip.length); }
        }

        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Texture : Object { }

    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }
}
