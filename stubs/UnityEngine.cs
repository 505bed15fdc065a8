// A plain stand-in for the Unity engine: the members that src/ and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public static class Mathf
{
    public const float Epsilon = float.Epsilon;
    public static float Abs(float f) => Math.Abs(f);
    public static float Sign(float f) => f >= 0f ? 1f : -1f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public struct LayerMask
{
    static readonly string[] layers = { "Default", "Ground" };
    public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, name) => mask | 1 << NameToLayer(name));
}

public class Object
{
    public bool destroyed;
    /// <summary>
    /// Destroy only sets a flag here, whereas Unity removes the object at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) => obj.destroyed = true;
}

public class GameObject : Object
{
    public string tag;
    public int layer;
    public Transform transform = new();
    readonly List<Component> components = new();
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var component in components)
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // A component without the method is skipped silently, while Unity by default logs an
            // error when nothing receives the message.
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public class Transform
{
    public Vector2 localScale = new(1f, 1f);
}

public class Rigidbody2D : Component
{
    /// <summary>
    /// Velocity holds only what is written to it; unlike in Unity, no gravity or physics changes
    /// it.
    /// </summary>
    public Vector2 velocity;
}

public class Animator : Component
{
    readonly Dictionary<string, bool> flags = new();
    public void SetBool(string name, bool value) => flags[name] = value;
    public bool GetBool(string name) => flags.GetValueOrDefault(name);
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class Collider2D : Component
{
}

public class CapsuleCollider2D : Collider2D
{
    public readonly List<GameObject> touching = new();
    public bool IsTouchingLayers(int layerMask) => touching.Exists(o => (layerMask >> o.layer & 1) == 1);
}

public class Collision2D
{
    public GameObject gameObject;
}
