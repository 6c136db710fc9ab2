// Stand-in for the Unity engine: only the members that src/ and example/ call; rotations hand on to System.Numerics.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI { }
namespace UnityEngine.Networking { }

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;

        Quaternion(System.Numerics.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);

        // Degrees: about z first, then x, then y
        public static Quaternion Euler(Vector3 v)
        {
            const float rad = MathF.PI / 180;
            return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(v.y * rad, v.x * rad, v.z * rad));
        }

        // The right-hand rotation applies first
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public override string ToString() => q.ToString();
    }

    public class Transform
    {
        public Quaternion rotation { get; set; } = Quaternion.identity;
    }

    public class GameObject
    {
        public Transform transform { get; } = new Transform();
        readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            // Unity would call Awake and OnEnable here; this stub calls nothing, so callers send
            // Start themselves.
            var script = new T { gameObject = this };
            scripts.Add(script);
            return script;
        }

        // Calls the named method, private ones too, on each script of this object
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in scripts)
            {
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A method that no script has is skipped silently, whereas Unity by default logs
                // an error for a message with no receiver.
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
