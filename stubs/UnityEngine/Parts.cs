// Stand-in for the Unity engine's parts (not Unity's code): 2D physics as plain geometry, cameras, renderers,
// sprites, textures, audio, animation and immediate-mode GUI. Nothing is drawn and no sound is made; what
// would be drawn or heard is kept so that the host can print it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // ---- 2D physics ----
    public class Rigidbody2D : Component { }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center => (Vector2)transform.TransformPoint(offset);
        internal abstract Vector2 Extents { get; }
        internal abstract bool Contains(Vector2 p, float margin);
        internal abstract bool Cast(Vector2 from, Vector2 dir, out float distance, out Vector2 normal);
        internal bool Overlaps(Collider2D o)
        {
            Vector2 d = Center - o.Center, e = Extents + o.Extents;
            if (this is CircleCollider2D a && o is CircleCollider2D b) return d.magnitude < a.Radius + b.Radius;
            // A circle paired with a box is tested as two axis-aligned boxes, so a corner can
            // count as touching; Unity tests the true shapes.
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// The box stays axis-aligned whatever the transform's rotation; in Unity the box turns
        /// with its transform.
        /// </summary>
        internal override Vector2 Extents { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f; } }
        internal override bool Contains(Vector2 p, float margin)
        {
            Vector2 c = Center, e = Extents;
            return Math.Abs(p.x - c.x) <= e.x + margin && Math.Abs(p.y - c.y) <= e.y + margin;
        }
        internal override bool Cast(Vector2 from, Vector2 dir, out float distance, out Vector2 normal)
        {
            Vector2 min = Center - Extents, max = Center + Extents;
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            normal = Vector2.zero;
            distance = 0;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? from.x : from.y, d = axis == 0 ? dir.x : dir.y, lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                Vector2 n = axis == 0 ? new Vector2(-Math.Sign(d), 0) : new Vector2(0, -Math.Sign(d));
                if (Math.Min(t1, t2) > tEnter) { tEnter = Math.Min(t1, t2); normal = n; }
                tExit = Math.Min(tExit, Math.Max(t1, t2));
            }
            if (tEnter > tExit || tEnter < 0) return false;
            distance = tEnter;
            return true;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 Extents => new Vector2(Radius, Radius);
        internal override bool Contains(Vector2 p, float margin) => (p - Center).magnitude <= Radius + margin;
        internal override bool Cast(Vector2 from, Vector2 dir, out float distance, out Vector2 normal)
        {
            Vector2 m = from - Center;
            float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - Radius * Radius, disc = b * b - c;
            distance = 0; normal = Vector2.zero;
            if (disc < 0) return false;
            distance = -b - (float)Math.Sqrt(disc);
            if (distance < 0) return false;
            normal = (from + dir * distance - Center).normalized;
            return true;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders(int mask) =>
            Engine.Objects.Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);

        // As with "queries start in colliders" off, a ray that starts inside a collider, or on its edge pointing out,
        // doesn't hit it; one that starts on its edge pointing into it hits it there.
        static IEnumerable<RaycastHit2D> Hits(Vector2 origin, Vector2 direction, float distance, int mask)
        {
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Colliders(mask))
            {
                bool holdsStart = c.Contains(origin, 1e-4f);
                if (!holdsStart && c.Cast(origin, dir, out float d, out Vector2 n) && d <= distance)
                    yield return new RaycastHit2D { point = origin + dir * d, normal = n, distance = d, collider = c };
                else if (holdsStart && !c.Contains(origin, -1e-4f) && c.Contains(origin + dir * 1e-3f, -1e-4f) && c.Cast(origin - dir * 1e-3f, dir, out d, out n))
                    yield return new RaycastHit2D { point = origin, normal = n, distance = 0, collider = c };
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Hits(origin, direction, distance, layerMask).OrderBy(h => h.distance).FirstOrDefault();

        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) =>
            Hits(start, end - start, (end - start).magnitude, layerMask).OrderBy(h => h.distance).ToArray();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Colliders(layerMask).Where(c => (Closest(c, point) - point).magnitude <= radius).ToArray();

        static Vector2 Closest(Collider2D c, Vector2 p)
        {
            Vector2 min = c.Center - c.Extents, max = c.Center + c.Extents;
            return c is CircleCollider2D circle ? c.Center + (p - c.Center).normalized * Math.Min((p - c.Center).magnitude, circle.Radius)
                : new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
        }

        /// <summary>Sends OnTriggerEnter2D and OnCollisionEnter2D to pairs of colliders that start to overlap.</summary>
        internal static void Simulate()
        {
            List<Collider2D> all = Colliders(~0).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Here a trigger pair needs no Rigidbody2D; Unity reports trigger contacts
                    // only when at least one of the two colliders has a Rigidbody2D.
                    if (a.gameObject == b.gameObject || !trigger && a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    // Only enter messages are sent; unlike Unity, there are no OnTriggerStay2D,
                    // OnTriggerExit2D, OnCollisionStay2D or OnCollisionExit2D calls.
                    if (touching.Contains((a, b))) continue;
                    if (trigger) { Engine.SendMessage(a.gameObject, "OnTriggerEnter2D", b); Engine.SendMessage(b.gameObject, "OnTriggerEnter2D", a); }
                    else
                    {
                        Engine.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Engine.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }

    // ---- camera ----
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// This stub treats the camera as orthographic and unrotated, with the z offset added
        /// straight to the camera's z; Unity also handles perspective cameras and camera rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    // ---- rendering ----
    public class Material
    {
        public Color color = Color.white;
        /// <summary>
        /// This stub ignores the call and stores no offset.
        /// </summary>
        public void SetTextureOffset(string property, Vector2 offset) { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; } = new Material();
        // Like Unity, the first read gives this renderer its own copy of the shared material.
        public Material material { get { if (!own) { own = true; sharedMaterial = new Material { color = sharedMaterial.color }; } return sharedMaterial; } }
        bool own;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPositions(Vector3[] positions) { for (int i = 0; i < points.Length && i < positions.Length; i++) points[i] = positions[i]; }
        public Vector3 GetPosition(int index) => points[index];
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component { }

    public class Texture2D : Object
    {
        readonly Color[] pixels;
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        /// <summary>
        /// Outside the texture this stub gives Color.clear; Unity clamps or repeats the coordinates
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear;
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        /// <summary>
        /// In this stub, the bounds are always centred on the origin because the pivot is not kept;
        /// in Unity the pivot shifts the bounds.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    // ---- audio ----
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        float playingUntil = -1;
        public AudioClip clip { get; set; }
        float vol = 1;
        public float volume { get => vol; set => vol = Math.Clamp(value, 0, 1); }
        public float pitch { get; set; } = 1;
        public bool mute { get; set; }
        public bool isPlaying => playingUntil > Time.time;

        public void Play() { if (clip != null) Sound(clip, clip.length); }
        public void Stop() => playingUntil = -1;
        public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Sound(oneShot, oneShot.length); }

        void Sound(AudioClip c, float length)
        {
            playingUntil = Math.Max(playingUntil, Time.time + length / Math.Max(0.01f, Math.Abs(pitch)));
            if (!mute) Engine.Sounds.Add(c);
        }
    }

    // ---- animation ----
    public class AnimationClip : Object
    {
        public float length = 1;
        /// <summary>
        /// This stub has an empty body and poses nothing; Unity applies the clip's values at that
        /// time to the object.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class AnimationState
    {
        public string name;
        public float length;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }
        public AnimationState this[string stateName] => new AnimationState { name = stateName, length = clip != null ? clip.length : 0 };
        /// <summary>
        /// In this stub, isPlaying stays true until Play runs with no clip; in Unity it turns false
        /// when a non-looping clip ends.
        /// </summary>
        public bool Play() { isPlaying = clip != null; return isPlaying; }
    }

    public class Animator : Behaviour { }

    // ---- immediate-mode GUI ----
    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Engine.guiLabels.Add(text);
    }
}

namespace UnityEngine.U2D
{
    /// <summary>Hands out a sprite by name; art is a blank placeholder, so an unknown name gets a blank sprite of that name.</summary>
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        public Sprite GetSprite(string name)
        {
            // In this stub, each name keeps one Sprite object that is returned on every call;
            // Unity's GetSprite returns a new clone on each call and null for a name the atlas
            // lacks.
            if (!sprites.TryGetValue(name, out Sprite s))
            {
                s = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
                s.name = name;
                sprites[name] = s;
            }
            return s;
        }
    }
}
