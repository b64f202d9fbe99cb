// A plain stand-in for the Unity engine: only what this project's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static bool operator ==(Object a, Object b)
    {
        bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
        return aNull || bNull ? aNull && bNull : (object)a == b;
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public static GameObject Instantiate(GameObject original)
    {
        return Copy(original, null);
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = Copy(original, null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent)
    {
        GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
        copy.SetActive(parent == null || original.active);
        copy.transform.parent = parent;
        copy.transform.position = original.transform.position;
        copy.transform.rotation = original.transform.rotation;
        foreach (Component component in original.components.Skip(1))
        {
            Component added = copy.AddComponent(component.GetType());
            foreach (var field in component.GetType().GetFields())
            {
                field.SetValue(added, field.GetValue(component));
            }
        }
        foreach (Transform child in original.transform.Children().ToList())
        {
            Copy(child.gameObject, copy.transform);
        }
        return copy;
    }

    public static void Destroy(Object obj, float delay = 0)
    {
        GameLoop.destroys.Add(((GameObject)obj, GameLoop.frame + GameLoop.Frames(delay)));
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public string tag;
    internal bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        GameLoop.objects.Add(this);
    }

    public Transform transform { get { return (Transform)components[0]; } }

    public bool activeInHierarchy
    {
        get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value)
    {
        active = value;
    }

    public T AddComponent<T>() where T : Component
    {
        return (T)AddComponent(typeof(T));
    }

    internal Component AddComponent(Type type)
    {
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public static GameObject Find(string name)
    {
        return GameLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    public static GameObject FindWithTag(string tag)
    {
        return GameLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }
}

public class Component : Object
{
    internal bool started;

    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public string tag { get { return gameObject.tag; } }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>()
    {
        T own = GetComponent<T>();
        return own != null ? own : transform.Children().Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
    }
}

public class Transform : Component
{
    Transform parentTransform;
    Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;

    public Vector3 position
    {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            Vector3 world = position;
            parentTransform = value;
            position = world;
        }
    }

    public Vector3 forward { get { return rotation * Vector3.forward; } }
    public Vector3 right { get { return rotation * Vector3.right; } }
    public Vector3 up { get { return rotation * Vector3.up; } }

    public Transform FindChild(string name)
    {
        return Children().FirstOrDefault(child => child.gameObject.name == name);
    }

    internal IEnumerable<Transform> Children()
    {
        return GameLoop.objects.Select(o => o.transform).Where(t => t.parentTransform == this);
    }
}

public class MonoBehaviour : Component
{
    readonly Dictionary<IEnumerator, int> routines = new Dictionary<IEnumerator, int>();

    public void StartCoroutine(IEnumerator routine)
    {
        Advance(routine);
    }

    public void StopAllCoroutines()
    {
        routines.Clear();
    }

    internal void RunCoroutines()
    {
        foreach (IEnumerator routine in routines.Keys.ToList())
        {
            if (routines.TryGetValue(routine, out int resume) && resume <= GameLoop.frame)
            {
                Advance(routine);
            }
        }
    }

    void Advance(IEnumerator routine)
    {
        if (!routine.MoveNext())
        {
            routines.Remove(routine);
            return;
        }
        WaitForSeconds wait = routine.Current as WaitForSeconds;
        routines[routine] = GameLoop.frame + Math.Max(1, wait == null ? 1 : GameLoop.Frames(wait.seconds));
    }
}
