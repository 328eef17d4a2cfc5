/*
 * Loads resources from the Resources folder once and keeps them by path.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResManager : Single<ResManager>
{
    private Dictionary<string, Object> cache = new Dictionary<string, Object>();

    public Object LoadPrefab(string path)
    {
        Object res;
        if (!cache.TryGetValue(path, out res) || res == null)
        {
            res = Resources.Load(path);
            cache[path] = res;
        }
        return res;
    }

    /// <summary>
    /// Typed load, so a missing file still gives a blank asset of that type.
    /// </summary>
    public T LoadPrefab<T>(string path) where T : Object
    {
        T res = LoadPrefab(path) as T;
        if (res == null)
        {
            res = Resources.Load<T>(path);
            cache[path] = res;
        }
        return res;
    }
}
