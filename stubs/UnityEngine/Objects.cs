// Stand-in for the Unity engine: objects, components and the frames that the host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    // An active copy, with the tag and copies of the components, at position.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.components.Clear();
        copy.components.AddRange(original.components.Select(component => (Component)component.MemberwiseClone()));
        copy.components.ForEach(component => component.gameObject = copy);
        copy.transform.position = position;
        return copy;
    }

    // At the end of the frame t seconds on, a GameObject leaves the scene, a Component its object.
    public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;

    public Vector3 up => new(-MathF.Sin(eulerAngles.z * MathF.PI / 180), MathF.Cos(eulerAngles.z * MathF.PI / 180), 0);

    // Turns about z by eulers.z degrees, counter-clockwise when positive.
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

// The host calls RunFrame once a frame.
public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(Object obj, float due)> destroys = new();
    static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new();
    static readonly HashSet<MonoBehaviour> started = new();

    public static void RunFrame()
    {
        foreach (var script in Active<MonoBehaviour>().Where(s => s.enabled && started.Add(s)))
        {
            Send(script, "Start");
        }
        Contacts();
        // Checked as each one comes, since a script may switch another off.
        foreach (var script in Active<MonoBehaviour>().Where(s => s.enabled && s.gameObject.activeSelf))
        {
            Send(script, "Update");
        }
        (Screen.width, Screen.height) = Screen.next;
        Time.time += Time.deltaTime;
        foreach (var due in destroys.Where(d => d.due <= Time.time).ToList())
        {
            destroys.Remove(due);
            if (due.obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            objects.Remove(due.obj as GameObject);
        }
        if (SceneManager.pending != null)
        {
            SceneManager.loaded = SceneManager.pending;
            SceneManager.pending = null;
            objects.Clear();
            started.Clear();
            SceneManager.builders[SceneManager.loaded]();
        }
    }

    // The components of the active objects, taken before any of them runs.
    internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    // Sends OnCollisionEnter2D to both objects of each pair of colliders that began to overlap.
    static void Contacts()
    {
        var colliders = Active<CircleCollider2D>();
        var now = colliders.SelectMany((a, i) => colliders.Skip(i + 1)
            .Where(b => a.gameObject != b.gameObject && (a.center - b.center).magnitude < a.radius + b.radius).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)).ToList())
        {
            Tell(a.gameObject, b.gameObject);
            Tell(b.gameObject, a.gameObject);
        }
        touching = now;
    }

    static void Tell(GameObject to, GameObject other)
    {
        to.components.OfType<MonoBehaviour>().ToList().ForEach(script => Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other }));
    }

    // Calls a script's message by name.
    static void Send(MonoBehaviour script, string message, params object[] args)
    {
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
}
