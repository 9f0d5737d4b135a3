// Stand-in for the Unity engine: renderers, physics bodies and contacts, animators, cameras, sound, attributes.
// Nothing is drawn, simulated or heard: each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // Any name gives a shader, created on first use and shared afterwards; Unity's
            // Shader.Find gives null for a name it doesn't know.
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader) { this.shader = shader; name = shader.name; }

        public Material(Material source) : this(source.shader)
        {
            foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
        }

        public Shader shader { get; set; }
        public Color color => colors.TryGetValue("_Color", out Color c) ? c : new Color(1, 1, 1);
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;

        // The first read gives this renderer its own copies, as in Unity.
        public Material[] materials
        {
            get
            {
                if (!instanced) shared = shared.Select(m => new Material(m)).ToArray();
                instanced = true;
                return shared;
            }
            set { shared = value; instanced = true; }
        }

        public Material material { get => materials.FirstOrDefault(); set => materials = new[] { value }; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    // Keeps its velocity and the forces added to it; nothing moves by itself.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool freezeRotation { get; set; }

        // A mass of 1: an impulse changes the velocity as much as a velocity change does.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// Centred on the object's position with the set size, ignoring the collider's center, the
        /// scale and the rotation, all of which Unity's world-space bounds take in.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal bool Contains(Vector2 point)
        {
            Vector3 c = transform.position;
            return Math.Abs(point.x - c.x) <= size.x / 2 && Math.Abs(point.y - c.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    /// <summary>
    /// RaycastAll ignores its direction: any direction gives only the colliders containing the
    /// origin, whereas Unity casts along the direction.
    /// </summary>
    public static class Physics2D
    {
        // A zero direction gives every enabled collider under the point.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) =>
            Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled && c.Contains(origin))
                .Select(c => new RaycastHit2D { collider = c }).ToArray();
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public float speed { get; set; } = 1;

        /// <summary>The state last played (stand-in only: the host shows it).</summary>
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// Parameters are only stored and nothing reads them, so unlike in Unity they never change
        /// the state, which only Play sets.
        /// </summary>
        public void SetInteger(string name, int value) => integers[name] = value;
        /// <summary>
        /// layerIndex is ignored; every layer reports the one state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        // Screen to world as an unrotated orthographic camera sees it.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                p.y + (position.y / Screen.height * 2 - 1) * orthographicSize, p.z + position.z);
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    // No sound output: a played clip is printed.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip?.name);
    }

    // Stand-in for the Android device: the UnityPlayer activity and its package manager, which knows the apps installed
    // (none, unless a test installs one through Host.InstallApp). An unknown class, field or method throws.
    public class AndroidJavaObject
    {
        readonly string kind;

        internal AndroidJavaObject(string kind) { this.kind = kind; }

        public T GetStatic<T>(string fieldName)
        {
            if (kind == "UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("activity");
            throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (kind == "activity" && methodName == "getPackageManager") return (T)(object)new AndroidJavaObject("packageManager");
            if (kind == "packageManager" && methodName == "getLaunchIntentForPackage")
                return Host.installedApps.Contains((string)args[0]) ? (T)(object)new AndroidJavaObject("intent") : default;
            throw new Exception("java.lang.NoSuchMethodError: " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className == "com.unity3d.player.UnityPlayer" ? "UnityPlayer"
            : throw new Exception("java.lang.ClassNotFoundException: " + className)) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
