// Stand-in for the Unity engine (UnityEngine): Transform and the built-in components the scripts
// use. Each keeps the values set on it; nothing is rendered or played. Colliders are plain boxes
// (the object's position and scale times `size`) that Physics queries; physics is not simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Transform keeps only local position, rotation and scale, and works out world values through
    /// the parent chain on each read, so moving a parent carries its children along. Collider boxes
    /// stay lined up with the world axes whatever the object's rotation, unlike Unity's box
    /// colliders, which turn with the object.
    /// </summary>
    public class Transform : Component
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] private Vector3 localPos;
        [NonSerialized] private Quaternion localRot = Quaternion.identity;
        [NonSerialized] private Vector3 localScl = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : Quaternion.Mul(parentTransform.rotation, localRot); }
            set { localRotation = parentTransform == null ? value : Quaternion.Mul(parentTransform.rotation.Inverse(), value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation.Rotate(Vector3.forward); } }

        internal Vector3 TransformPoint(Vector3 p) { return position + rotation.Rotate(Vector3.Scale(lossyScale, p)); }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = rotation.Inverse().Rotate(p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        /// <summary>Setting the parent keeps the world position, rotation and size, as Unity does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                SetParentLocal(value);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                localScl = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
            }
        }

        internal void SetParentLocal(Transform value)
        {
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            if (wasActive != gameObject.activeInHierarchy) Host.ActiveChanged(gameObject, !wasActive);
        }

        internal Transform Root() { return parentTransform == null ? this : parentTransform.Root(); }

        public int childCount { get { return children.Count; } }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) { position = position + rotation.Rotate(translation); }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulerAngles) { localRotation = Quaternion.Mul(localRot, Quaternion.Euler(eulerAngles)); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.Axis(axis, angle);
            position = point + q.Rotate(position - point);
            rotation = Quaternion.Mul(q, rotation);
        }

        public void LookAt(Transform target)
        {
            Vector3 dir = target.position - position;
            if (dir.magnitude > 1e-5f) rotation = Quaternion.LookRotation(dir);
        }

        /// <summary>A child by name or by path ("A/B"), active or not.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && !c.gameObject.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }
    }

    public class Renderer : Component
    {
        internal bool enabledFlag = true;
        internal Material mat;
        internal Material[] mats;
        [NonSerialized] internal bool visible = true;

        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

        /// <summary>Host side: set false to make the object count as off screen.</summary>
        public bool isVisible { get { return visible; } set { visible = value; } }

        public Material material
        {
            // Reading material returns the assigned material itself, or one made on first read.
            // Unity instead clones the assigned material for this renderer, so here a material
            // shared by several renderers changes for all of them.
            get { if (mat == null) mat = new Material(); return mat; }
            set { mat = value; }
        }

        public Material sharedMaterial { get { return material; } set { mat = value; } }

        public Material[] materials
        {
            get { if (mats == null) mats = new[] { material }; return mats; }
            set { mats = value; if (value != null && value.Length > 0) mat = value[0]; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        internal Vector3[] points = new Vector3[2];
        internal float startWidth = 1, endWidth = 1;

        public void SetPosition(int index, Vector3 position)
        {
            // An index past the end grows the line to fit, where Unity logs an out-of-bounds error
            // unless the vertex count was set first.
            if (index >= points.Length) Array.Resize(ref points, index + 1);
            points[index] = position;
        }

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }

        /// <summary>Host side: a point set on the line.</summary>
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class TrailRenderer : Renderer
    {
        internal float trailTime = 1;
        public float time { get { return trailTime; } set { trailTime = value; } }
    }

    public class Material : Object
    {
        internal Color col = Color.white;
        internal Texture texture;
        internal Vector2 offset;
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }

        internal Material(Material source)
        {
            name = source.name;
            col = source.col;
            texture = source.texture;
            offset = source.offset;
            foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
        }

        public Color color { get { return col; } set { col = value; colors["_Color"] = value; } }
        public Texture mainTexture { get { return texture; } set { texture = value; } }
        public Vector2 mainTextureOffset { get { return offset; } set { offset = value; } }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
            if (propertyName == "_Color") col = color;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        internal AudioClip audioClip;
        internal float vol = 1;
        internal bool muted;
        [NonSerialized] internal bool playing;

        public AudioClip clip { get { return audioClip; } set { audioClip = value; } }
        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        public bool mute { get { return muted; } set { muted = value; } }
        public bool isPlaying { get { return playing; } }

        /// <summary>
        /// The source stays playing until Stop, since nothing is actually played or runs out; in
        /// Unity isPlaying turns false when a clip that does not loop ends.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The view angle is fixed at 60 degrees, Unity's default, while Unity lets it be set.
        /// </summary>
        private const float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                GameObject go = Host.SceneObjects().FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>A pinhole camera: the ray from the camera through the pixel (origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            float nx = (position.x / Screen.width * 2 - 1) * h * aspect, ny = (position.y / Screen.height * 2 - 1) * h;
            return new Ray(transform.position, transform.rotation.Rotate(new Vector3(nx, ny, 1)));
        }
    }

    public class Collider : Component
    {
        /// <summary>Host side: the box's size before the object's scale.</summary>
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Min { get { return transform.position - Extent; } }
        internal Vector3 Max { get { return transform.position + Extent; } }

        private Vector3 Extent
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 min = Min, max = Max;
            return new Vector3(Math.Max(min.x, Math.Min(p.x, max.x)), Math.Max(min.y, Math.Min(p.y, max.y)), Math.Max(min.z, Math.Min(p.z, max.z)));
        }
    }

    public class Rigidbody : Component
    {
        internal bool freeze;

        public bool freezeRotation { get { return freeze; } set { freeze = value; } }

        /// <summary>Physics is not simulated, so the impulse moves nothing.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Collider c = GetComponent<Collider>();
            return c == null ? transform.position : c.ClosestPoint(position);
        }
    }

    public class ParticleSystem : Component
    {
        internal bool emission = true;
        /// <summary>Host side: the particles alive; Play emits none by itself.</summary>
        [NonSerialized] public int particles;
        [NonSerialized] internal bool played;

        public bool enableEmission { get { return emission; } set { emission = value; } }
        public int particleCount { get { return particles; } }
        public void Play() { played = true; }
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        internal string content = "";
        public string text { get { return content; } set { content = value; } }
    }

    public class GUITexture : GUIElement
    {
        internal Texture tex;
        internal Color col = Color.gray;

        public Texture texture { get { return tex; } set { tex = value; } }
        public Color color { get { return col; } set { col = value; } }

        /// <summary>Screen rect: position and scale are fractions of the screen (origin bottom left).</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            float x = p.x * Screen.width - w / 2, y = p.y * Screen.height - h / 2;
            return enabled && gameObject.activeInHierarchy && new Rect(x, y, w, h).Contains(screenPosition.x, screenPosition.y);
        }
    }

    public class TextMesh : Component
    {
        internal string content = "";
        public string text { get { return content; } set { content = value; } }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type requiredComponent;
        public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
    }
}
