// A plain stand-in for the Unity engine: only the members that the scripts, the example and the tests
// call. No physics, rendering or scenes: the caller sends Awake, Start, Update and the triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
                foreach (var component in gameObject.components) component.destroyed = true;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the method, private or public, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Transform { public Vector3 position; }

    public class Behaviour : Component { public bool enabled = true; }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    public class Collider2D : Component { }

    public class SpriteRenderer : Behaviour { }

    public class MonoBehaviour : Behaviour
    {
        record Routine(MonoBehaviour owner, IEnumerator steps) { public float wait; }

        static readonly List<Routine> running = new List<Routine>();

        public void StartCoroutine(IEnumerator routine)
        {
            var started = new Routine(this, routine);
            if (Step(started)) running.Add(started);
        }

        // Lets time pass: a routine whose wait has run out goes on to its next yield, and one whose
        // behaviour is disabled or whose object is inactive or destroyed is dropped.
        public static void PassTime(float seconds)
        {
            foreach (var routine in running.ToArray())
            {
                if (routine.owner == null || !routine.owner.enabled || !routine.owner.gameObject.activeSelf
                    || ((routine.wait -= seconds) <= 0 && !Step(routine)))
                    running.Remove(routine);
            }
        }

        static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) return false;
            routine.wait = routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public enum KeyCode { W, A, S, D }

    public static class Input
    {
        // The keys held in this frame; the caller fills it.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The last scene asked for; no scene is built or loaded.
        public static string loadedScene;

        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
            Console.WriteLine("LoadScene: " + sceneName);
        }
    }
}
