// Stand-in for the engine's built-in components and assets (UnityEngine): renderers, materials,
// text meshes, audio, camera projection and 2D colliders with trigger messages. Rendering and
// sound are not rebuilt: these keep their values and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        internal bool isEnabled = true;
        internal Material mat;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public Material material
        {
            // With no material set, this stub makes a blank one named after the object, while
            // Unity's material getter returns a copy of the shared material.
            get { if (mat == null) mat = new Material { objectName = name }; return mat; }
            set { mat = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        internal Color spriteColor = Color.white;
        internal Sprite spriteAsset;
        public Color color { get { return spriteColor; } set { spriteColor = value; } }
        public Sprite sprite { get { return spriteAsset; } set { spriteAsset = value; } }
    }

    public sealed class TrailRenderer : Renderer
    {
        internal float trailTime = 5f;
        public float time { get { return trailTime; } set { trailTime = value; } }
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public sealed class Texture2D : Texture { }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        /// <summary>
        /// Any name gives a shader here, made once and then reused, while Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { objectName = name };
            return s;
        }
    }

    public sealed class Material : Object
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Shader materialShader;
        internal Texture texture;
        internal Vector2 offset, scale = new Vector2(1, 1);
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
        public void SetColor(string name, Color c) { colors[name] = c; }
        public Shader shader { get { return materialShader; } set { materialShader = value; } }
        public Texture mainTexture { get { return texture; } set { texture = value; } }
        public Vector2 mainTextureOffset { get { return offset; } set { offset = value; } }
        public Vector2 mainTextureScale { get { return scale; } set { scale = value; } }
    }

    public sealed class Mesh : Object
    {
        internal Vector3[] meshVertices = new Vector3[0];
        internal Color[] meshColors = new Color[0];
        public Vector3[] vertices { get { return (Vector3[])meshVertices.Clone(); } set { meshVertices = (Vector3[])value.Clone(); } }
        public Color[] colors { get { return (Color[])meshColors.Clone(); } set { meshColors = (Color[])value.Clone(); } }
    }

    public sealed class MeshFilter : Component
    {
        internal Mesh filterMesh;
        public Mesh mesh { get { if (filterMesh == null) filterMesh = new Mesh(); return filterMesh; } set { filterMesh = value; } }
    }

    public sealed class TextMesh : Component
    {
        internal string meshText = "";
        internal Color meshColor = Color.white;
        public string text { get { return meshText; } set { meshText = value; } }
        public Color color { get { return meshColor; } set { meshColor = value; } }
    }

    public sealed class ParticleEmitter : Component
    {
        public float minEmission { get; set; }
        public float maxEmission { get; set; }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Always 0 in this stub, while Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public sealed class AudioSource : Behaviour
    {
        internal AudioClip sourceClip;
        internal bool playing;
        internal float sourceVolume = 1f;
        internal readonly List<AudioClip> oneShots = new List<AudioClip>();
        public AudioClip clip { get { return sourceClip; } set { sourceClip = value; } }
        public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp(value, 0, 1); } }
        public bool isPlaying { get { return playing; } }
        public AudioRolloffMode rolloffMode { get; set; }
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
        public float spatialBlend { get; set; }
        /// <summary>
        /// Nothing plays, so isPlaying stays true until Stop or Pause, while in Unity it turns
        /// false by itself once a non-looping clip ends.
        /// </summary>
        public void Play() { playing = sourceClip != null; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        /// <summary>
        /// Only records the clip, while Unity plays it through the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }

    /// A perspective camera looking along its forward axis (field of view 60, as the engine's default).
    public sealed class Camera : Behaviour
    {
        internal static Camera mainCamera;
        const float FieldOfView = 60f;

        /// <summary>
        /// When no active, enabled camera is tagged MainCamera, this stub falls back to one blank
        /// object that it makes once and keeps, while Unity returns null.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Runtime.scene)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Component c in go.components) if (c is Camera && ((Camera)c).enabled) return (Camera)c;
                if (mainCamera == null)
                {
                    GameObject blank = Runtime.NewBlank("Main Camera", null);
                    blank.tag = "MainCamera";
                    mainCamera = blank.GetComponent<Camera>();
                }
                return mainCamera;
            }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }
        float TanHalf { get { return (float)Math.Tan(FieldOfView * Math.PI / 360.0); } }

        Vector3 ViewDirection(Vector3 screen)
        {
            float vx = (screen.x / Screen.width * 2 - 1) * TanHalf * Aspect;
            float vy = (screen.y / Screen.height * 2 - 1) * TanHalf;
            return transform.rotation * new Vector3(vx, vy, 1);
        }

        /// <summary>
        /// The ray starts at the camera's position, while Unity starts it on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, ViewDirection(p)); }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + ViewDirection(p) * p.z; }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (Math.Abs(v.z) < 1e-6f) return new Vector3(0.5f, 0.5f, v.z);
            return new Vector3((v.x / (v.z * TanHalf * Aspect) + 1) / 2, (v.y / (v.z * TanHalf) + 1) / 2, v.z);
        }
    }

    public sealed class Rigidbody2D : Component { }

    /// The engine's 3D collider, which no 2D contact involves.
    public class Collider : Component { }

    public abstract class Collider2D : Behaviour
    {
        internal Vector2 Center { get { return transform.position; } }
        internal abstract bool Contains(Vector2 p);
        internal abstract Vector2 Closest(Vector2 p);
        internal abstract float Reach { get; }
        public bool OverlapPoint(Vector2 point) { return enabled && gameObject.activeInHierarchy && Contains(point); }
        internal bool Overlaps(Collider2D o)
        {
            var b1 = this as BoxCollider2D; var b2 = o as BoxCollider2D;
            if (b1 != null && b2 != null)
            {
                Vector2 h1 = b1.Half, h2 = b2.Half, c1 = Center, c2 = o.Center;
                return Math.Abs(c1.x - c2.x) <= h1.x + h2.x && Math.Abs(c1.y - c2.y) <= h1.y + h2.y;
            }
            var circle = this as CircleCollider2D ?? o as CircleCollider2D;
            Collider2D other = ReferenceEquals(circle, this) ? o : this;
            Vector2 q = other.Closest(circle.Center);
            Vector2 d = new Vector2(q.x - circle.Center.x, q.y - circle.Center.y);
            return d.magnitude <= circle.Reach;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        internal float circleRadius = 0.5f;
        public float radius { get { return circleRadius; } set { circleRadius = value; } }
        internal override float Reach
        {
            get { Vector3 s = transform.lossyScale; return circleRadius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }
        internal override bool Contains(Vector2 p) { return new Vector2(p.x - Center.x, p.y - Center.y).magnitude <= Reach; }
        internal override Vector2 Closest(Vector2 p)
        {
            Vector2 d = new Vector2(p.x - Center.x, p.y - Center.y);
            if (d.magnitude <= Reach) return p;
            Vector2 n = d.normalized * Reach;
            return new Vector2(Center.x + n.x, Center.y + n.y);
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        internal Vector2 boxSize = new Vector2(1, 1);
        public Vector2 size { get { return boxSize; } set { boxSize = value; } }
        /// <summary>
        /// Size and lossy scale alone set the box: there is no offset and rotation is ignored,
        /// while Unity's box turns with its transform.
        /// </summary>
        internal Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(boxSize.x * s.x) / 2, Math.Abs(boxSize.y * s.y) / 2); } }
        internal override float Reach { get { return Half.magnitude; } }
        internal override bool Contains(Vector2 p) { Vector2 h = Half; return Math.Abs(p.x - Center.x) <= h.x && Math.Abs(p.y - Center.y) <= h.y; }
        internal override Vector2 Closest(Vector2 p)
        {
            Vector2 h = Half;
            return new Vector2(Mathf.Clamp(p.x, Center.x - h.x, Center.x + h.x), Mathf.Clamp(p.y, Center.y - h.y, Center.y + h.y));
        }
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Colliders()
        {
            foreach (GameObject go in Runtime.scene)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                    {
                        var col = c as Collider2D;
                        if (col != null && col.enabled && !col.destroyed) yield return col;
                    }
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 q = c.Closest(point);
                if (new Vector2(q.x - point.x, q.y - point.y).magnitude <= radius) return c;
            }
            return null;
        }

        static GameObject Body(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parentTransform)
                foreach (Component x in t.owner.components)
                    if (x is Rigidbody2D && !x.destroyed) return t.owner;
            return null;
        }

        static long Key(Collider2D a, Collider2D b)
        {
            long x = a.GetHashCode(), y = b.GetHashCode();
            return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
        }

        /// One physics step: Enter on the first frame of an overlap and Stay on every frame, for
        /// pairs where at least one side has a Rigidbody2D.
        internal static void Step(ref HashSet<long> previous)
        {
            var all = new List<Collider2D>(Colliders());
            var bodies = new Dictionary<Collider2D, GameObject>();
            foreach (Collider2D c in all) bodies[c] = Body(c);
            var now = new HashSet<long>();
            var contacts = new List<Collider2D[]>();
            foreach (Collider2D a in all)
            {
                GameObject bodyA = bodies[a];
                if (bodyA == null) continue;
                foreach (Collider2D b in all)
                {
                    if (ReferenceEquals(a, b) || bodies[b] == bodyA) continue;
                    long k = Key(a, b);
                    if (now.Contains(k) || !a.Overlaps(b)) continue;
                    now.Add(k);
                    contacts.Add(new[] { a, b });
                }
            }
            foreach (Collider2D[] p in contacts)
            {
                bool entered = !previous.Contains(Key(p[0], p[1]));
                for (int side = 0; side < 2; side++)
                {
                    Collider2D self = p[side], other = p[1 - side];
                    if (self.destroyed || other.destroyed) continue;
                    var targets = new List<GameObject> { self.gameObject };
                    GameObject body = Body(self);
                    if (body != null && body != self.gameObject) targets.Add(body);
                    foreach (GameObject go in targets)
                    {
                        if (entered) Runtime.SendToObject(go, "OnTriggerEnter2D", other);
                        Runtime.SendToObject(go, "OnTriggerStay2D", other);
                    }
                }
            }
            previous = now;
        }
    }
}
