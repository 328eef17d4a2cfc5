/*
 * Extension method that returns the GameObject's existing component of type T and adds a new one
 * only when none is found.
 */
using UnityEngine;
using UnityEngine.UI;
public static class Help
{
    public static T GetOrCreateComponent<T>(this GameObject go) where T : MonoBehaviour
    {
        T tempComponent = go.GetComponent<T>();
        if (tempComponent == null)
        {
            tempComponent = go.AddComponent<T>();
        }
        return tempComponent;
    }
}
