// A stand-in for the Unity engine: the members the scripts use and the
// state an engine's part sets. No physics, no renderer.
using System;
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 back => new Vector3(0, 0, -1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static implicit operator Vector3(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###})");
    }

    public struct Vector2 {
        public float x;
    }

    // Left-handed, z forward, y up, as the engine's; System.Numerics does the arithmetic.
    public struct Quaternion {
        public Numerics.Quaternion value;
        public static Quaternion LookRotation(Vector3 forward) => new Quaternion { value = Numerics.Quaternion.CreateFromRotationMatrix(
            Numerics.Matrix4x4.CreateWorld(default, new Numerics.Vector3(-forward.x, -forward.y, -forward.z), Numerics.Vector3.UnitY)) };
    }

    public static class Mathf {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public class Component {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class GameObject {
        public static List<GameObject> scene = new();
        public string name;
        public Transform transform;
        private List<Component> components = new();
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }
        public static GameObject Find(string name) => scene.Find(o => o.name == name);
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
    }

    public class Transform : Component {
        /// <summary>
        /// Two unlinked fields: setting one leaves the other as it was, unlike Unity, where a
        /// parentless object's position and localPosition are the same.
        /// </summary>
        public Vector3 position, localPosition;
        public Quaternion rotation = new Quaternion { value = Numerics.Quaternion.Identity };
        public Vector3 forward => Numerics.Vector3.Transform(Numerics.Vector3.UnitZ, rotation.value);
    }

    // Keeps what is set on it and adds up the torque applied to it.
    public class Rigidbody : Component {
        public Vector3 centerOfMass, velocity, torque;
        public bool freezeRotation;
        public void AddTorque(Vector3 torque) => this.torque += torque;
    }

    public class SphereCollider : Component {
        public float radius;
    }

    public class ParticleAnimator : Component {
        public Vector3 force;
    }

    public class Material {
        public Vector2 mainTextureOffset;
    }

    public class GUIStyle { }

    public struct Rect {
        public Rect(float x, float y, float width, float height) { }
    }

    public static class GUI {
        /// <summary>
        /// Prints the text and ignores position and style, unlike Unity, which draws the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Console.WriteLine(text);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { R, Space, Z }

    public static class Input {
        public static HashSet<KeyCode> keys = new();
        public static Dictionary<string, float> axes = new();
        public static Vector3 acceleration;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// An axis not in the table gives 0, unlike Unity, which throws for an axis that is not set
        /// up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class Time {
        public static float deltaTime;
    }

    public static class Application {
        public static int loadedLevel;
        // Loaded by the engine's part after the frame.
        public static int? requestedLevel;
        public static void LoadLevel(int index) => requestedLevel = index;
    }

    public class RequireComponent : Attribute {
        /// <summary>
        /// The type is ignored and AddComponent adds nothing for it, unlike Unity, which adds the
        /// required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
