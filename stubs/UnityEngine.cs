// Stand-in for the Unity engine: only the members that src/ and example/ call.
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + new Vector3(b.x - a.x, b.y - a.y, b.z - a.z) * Math.Clamp(t, 0f, 1f);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public record struct Vector2(float x, float y);

    public record struct Quaternion(float x, float y, float z, float w) { public static Quaternion identity => new(0, 0, 0, 1); }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        /// <summary>
        /// A field here, so Program sets position.y in place; in Unity position is a property and
        /// that assignment does not compile.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Nothing in the game turns the player, so its own axes are the world's.
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

        // Turns the forward axis (+z) to the target, with no roll.
        public void LookAt(Transform target)
        {
            float dx = target.position.x - position.x, dy = target.position.y - position.y, dz = target.position.z - position.z;
            var turn = System.Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(dx, dz), -MathF.Atan2(dy, MathF.Sqrt(dx * dx + dz * dz)), 0);
            rotation = new Quaternion(turn.X, turn.Y, turn.Z, turn.W);
        }
    }

    public class GameObject
    {
        /// <summary>
        /// Any string can be a tag here; Unity throws when a tag is not defined in its settings.
        /// </summary>
        public string name, tag = "Untagged";
        public Transform transform;
        readonly List<Component> components = new();

        public GameObject(string name) => (this.name, transform) = (name, AddComponent<Transform>());

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the method, public or not, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A component without the method is skipped silently, unlike Unity, whose default
                // SendMessage logs an error when nothing receives it.
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    // Mass 1: a force adds force x step to velocity.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * Time.fixedDeltaTime;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * Time.fixedDeltaTime, velocity.y + force.y * Time.fixedDeltaTime);
    }

    public class Collider : Component { public bool isTrigger; }

    public class Collision { public GameObject gameObject; }

    public class Collision2D { }

    public static class Input
    {
        static HashSet<string> held = new(), before = held;

        // The example sets the keys held each frame.
        public static void SetKeys(IEnumerable<string> keys) => (before, held) = (held, new HashSet<string>(keys));
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
    }

    /// <summary>
    /// Fixed here; Unity's deltaTime changes from frame to frame.
    /// </summary>
    public static class Time { public const float deltaTime = 0.02f, fixedDeltaTime = 0.02f; }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Application
    {
        public static bool isQuitting;
        public static void Quit() => isQuitting = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>
        /// Only prints the scene name and mode; nothing loads.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Console.WriteLine($"LoadScene {sceneName} {mode}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
