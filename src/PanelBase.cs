/*
 * Generic panel base that publishes its T component as a static Instance in Awake and offers
 * RegisterBtn overloads that wrap a callback in a click listener.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button的回调函数的有用的几种形式
/// </summary>
public class PanelBase<T> : MonoBehaviour
{
    public static T Instance;
    public GameObject UIGameObject;

    protected virtual void Awake()
    {
        // The last panel of this type to awake wins; subclasses that override Awake must call
        // base.Awake.
        Instance = GetComponent<T>();
    }

    public void RegisterBtn(Button btn, RegisterGameObj register, GameObject go)
    {
        btn.onClick.AddListener(() =>
        {
            // The extra argument is captured at registration, so later changes to the caller's
            // variable do not reach the callback.
            register(go);
        });
    }

    public void RegisterBtn(Button btn, RegisterNull register)
    {
        btn.onClick.AddListener(() =>
        {
            register();
        });
    }

    public void RegisterBtn(Button btn, RegisterName register)
    {
        btn.onClick.AddListener(() =>
        {
            // btn.name is read at click time.
            register(btn.name);
        });
    }

    public void RegisterBtn(Button btn, RegisterNum register, int num)
    {
        btn.onClick.AddListener(() =>
        {
            register(num);
        });
    }

    public void RegisterBtn(Button btn, RegisterBool register, bool b)
    {
        btn.onClick.AddListener(() =>
        {
            register(b);
        });
    }

    public void RegisterBtn(Button btn, RegisterButton register)
    {
        btn.onClick.AddListener(() =>
        {
            register(btn);
        });
    }
}
