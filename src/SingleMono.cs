/*
 * Exposes the most recently awakened T as Instance; subclasses that override Awake must call
 * base.Awake to register.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour单例
/// </summary>
public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = this as T;
    }
}
