using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Transform, GameObject, vector and dictionary helpers used across the game.
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// The first descendant with this name, searching breadth first; null if none.
    /// </summary>
    public static Transform FindDeepChild(this Transform parent, string name)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(parent);
        while (queue.Count > 0)
        {
            Transform t = queue.Dequeue();
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                queue.Enqueue(child);
            }
        }
        return null;
    }

    public static bool HasComponent<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.GetComponent<T>() != null;
    }

    public static bool HasComponent<T>(this Component component) where T : Component
    {
        return component.GetComponent<T>() != null;
    }

    public static void AddOrReplace<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        dictionary[key] = value;
    }

    /// <summary>
    /// Zero position and rotation and unit scale, locally (Space.Self) or in world space.
    /// </summary>
    public static void ResetTransform(this Transform transform, Space space)
    {
        if (space == Space.Self)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }
        else
        {
            transform.position = Vector3.zero;
            transform.rotation = Quaternion.identity;
        }
        transform.localScale = Vector3.one;
    }

    public static Vector2 ToVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    /// <summary>
    /// The vector with the given component made non-negative.
    /// </summary>
    public static Vector3 Abs(this Vector3 v, Axis axis)
    {
        switch (axis)
        {
            case Axis.X:
                v.x = Mathf.Abs(v.x);
                break;
            case Axis.Y:
                v.y = Mathf.Abs(v.y);
                break;
            case Axis.Z:
                v.z = Mathf.Abs(v.z);
                break;
        }
        return v;
    }

    public static Vector3 ResetZ(this Vector3 v)
    {
        v.z = 0f;
        return v;
    }

    /// <summary>
    /// The Character a collider belongs to (on its object or a parent); null if none.
    /// </summary>
    public static Character GetCharacter(this Collider2D collider)
    {
        return collider.GetComponentInParent<Character>();
    }

    public static Character GetCharacter(this RaycastHit2D hit)
    {
        return hit.collider.GetCharacter();
    }
}
