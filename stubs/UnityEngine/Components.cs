// A plain stand-in for the Unity engine: only what this project's scripts call.
// What a player would see or hear is written to the console.
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component
{
    public bool isTrigger;
}

public class SphereCollider : Collider
{
    public float radius = 0.5f;
    internal List<Collider> inside = new List<Collider>();
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
    {
        // The ground, the plane y = 0, is all there is to hit.
        float distance = -origin.y / direction.normalized.y;
        return distance >= 0 && distance <= maxDistance;
    }
}

public class Animator : Component
{
    readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

    public static int StringToHash(string name)
    {
        return name.GetHashCode();
    }

    public void SetBool(int id, bool value)
    {
        bools[id] = value;
    }

    public bool GetBool(int id)
    {
        return bools.TryGetValue(id, out bool value) && value;
    }
}

public class TextMesh : Component
{
    public string text;
    public Color color;
    string shown;

    void LateUpdate()
    {
        string line = string.Format("popup \"{0}\" in {1}", text, color);
        if (text != null && line != shown)
        {
            shown = line;
            Debug.Log(line);
        }
    }
}

public class Camera : Component
{
    public static Camera main { get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); } }
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
        Debug.Log("sound " + clip.name + " at " + position);
    }
}
