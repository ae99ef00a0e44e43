// A plain stand-in for the Unity engine: only what src/ and the example's host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// This stub removes a GameObject from the scene at once, while Unity waits for the end of
        /// the frame; a component passed here is left in place, while Unity destroys it.
        /// </summary>
        public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        // The live objects.
        public static readonly List<GameObject> scene = new();
        public readonly List<Component> components = new();
        public readonly Transform transform;
        public string tag;

        public GameObject()
        {
            this.transform = this.AddComponent<Transform>();
            scene.Add(this);
        }

        public Renderer renderer => this.components.OfType<Renderer>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            this.components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => this.gameObject.transform;

        public T[] GetComponentsInChildren<T>() where T : Component =>
            this.gameObject.components.OfType<T>().Concat(this.transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class MonoBehaviour : Component
    {
        private readonly Dictionary<IEnumerator, float> waiting = new();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                this.waiting[routine] = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        }

        public void ResumeDueCoroutines()
        {
            foreach (var (routine, due) in this.waiting.ToList())
                if (due <= Time.time && this.waiting.Remove(routine))
                    this.StartCoroutine(routine);
        }
    }

    // No parent rotation or scale.
    public class Transform : Component
    {
        public readonly List<Transform> children = new();
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => this.parent == null ? this.localPosition : this.parent.position + this.localPosition;
            set => this.localPosition = this.parent == null ? value : value - this.parent.position;
        }

        /// <summary>
        /// This stub keeps the local position, so the world position moves, and an old parent keeps
        /// this child in its list; Unity keeps the world position and detaches the child from the
        /// old parent.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent?.children.Add(this);
        }

        // In Unity's order: z, x, then y.
        public Vector3 eulerAngles
        {
            get
            {
                var q = this.rotation.q;
                Func<float, float> deg = r => (r * 180 / Mathf.PI + 360) % 360;
                return new Vector3(deg(MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))), deg(MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y))), deg(MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z))));
            }
        }

        public void Translate(float x, float y, float z, Space relativeTo) =>
            this.position += relativeTo == Space.Self ? this.rotation * new Vector3(x, y, z) : new Vector3(x, y, z);
    }

    public class Renderer : Component
    {
        public bool isVisible; // nothing renders: the host sets it
    }

    public class Collider : Component { }

    public class Texture : Object { } // a blank placeholder

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").SelectMany(o => o.components.OfType<Camera>()).FirstOrDefault();

        // A plain perspective projection, with a field of view of 60 degrees.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = N.Vector3.Transform(position - this.transform.position, N.Quaternion.Conjugate(this.transform.rotation.q));
            var tan = MathF.Tan(Mathf.PI / 6);
            return new Vector3(0.5f + local.x * Screen.height / (local.z * tan * Screen.width * 2), 0.5f + local.y / (local.z * tan * 2), local.z);
        }
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
    }

    // System.Numerics turns yaw, pitch and roll in Unity's order.
    public record struct Quaternion(N.Quaternion q)
    {
        public static readonly Quaternion identity = new(N.Quaternion.Identity);

        /// <summary>
        /// A zero vector gives NaN angles here, while Unity logs a message and returns identity.
        /// </summary>
        public static Quaternion LookRotation(Vector3 f) => new(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), -MathF.Asin(f.y / ((N.Vector3)f).Length()), 0));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));

        public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        /// <summary>
        /// This throws when min exceeds max, which Unity's Clamp does not.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class GUI
    {
        // The rects drawn, for the host and the tests.
        public static readonly List<Rect> drawn = new();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add(position);
    }

    public static class Screen
    {
        public static int width, height; // set by the host, as Time is
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public record WaitForSeconds(float seconds);

    public enum Space { World, Self }

    public class ExecuteInEditMode : Attribute { }
}
