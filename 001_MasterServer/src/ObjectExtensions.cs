/*
 * Returns the GameObject's existing component of type T, and adds one only when none is found.
 */
using UnityEngine;

public static class ObjectExtensions
{
    public static T FetchComponent<T>(this GameObject obj) where T : MonoBehaviour
    {
        T comp = obj.GetComponent<T>();
        if (comp != null)
        {
            return comp;
        }
        else
        {
            return obj.AddComponent<T>();
        }
    }
}
