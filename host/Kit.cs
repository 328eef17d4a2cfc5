// Small helpers with which the host builds its scenes in code, as a scene file would lay them out:
// objects, UI elements, inspector links, curves and the objects every scene holds.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Kit
{
    /// <summary>A new object under parent at a local position; inactive when active is false.</summary>
    public static GameObject Go(string name, Transform parent = null, bool active = true, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    /// <summary>Links each named field of c to a new child of parent named after it (a GameObject, or one with the field's component), as the inspector links it.</summary>
    public static void Fields(Component c, Transform parent, params string[] names)
    {
        foreach (string name in names)
        {
            FieldInfo f = c.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            GameObject go = Go(name, parent);
            f.SetValue(c, f.FieldType == typeof(GameObject) ? go : (object)Component(go, f.FieldType));
        }
    }

    static Component Component(GameObject go, Type t)
    {
        Component c = go.AddComponent(t);
        if (c is Button b)
            b.image = go.AddComponent<Image>();
        return c;
    }

    public static Button Btn(string name, Transform parent, UnityAction click = null)
    {
        Button b = (Button)Component(Go(name, parent), typeof(Button));
        if (click != null)
            b.onClick.AddListener(click);
        return b;
    }

    public static Image Img(string name, Transform parent, bool active = true)
    {
        return Add<Image>(name, parent, active);
    }

    public static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>Blank sprites path0..path(n-1): the art is missing.</summary>
    public static Sprite[] Sprites(string path, int n)
    {
        Sprite[] s = new Sprite[n];
        for (int i = 0; i < n; i++)
            s[i] = Resources.Load<Sprite>(path + i);
        return s;
    }

    /// <summary>A curve through (time, value) pairs.</summary>
    public static AnimationCurve Curve(params float[] tv)
    {
        Keyframe[] k = new Keyframe[tv.Length / 2];
        for (int i = 0; i < k.Length; i++)
            k[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
        return new AnimationCurve(k);
    }

    /// <summary>What every scene holds: SoundManager, TimeWJ, UIAnimation, the main camera; returns the canvas the panels hang on.</summary>
    public static Transform Common(out Camera main)
    {
        GameObject managers = Go("Managers");
        managers.AddComponent<SoundManager>();
        managers.AddComponent<TimeWJ>();
        managers.AddComponent<UIAnimation>();
        main = Add<Camera>("Main Camera", null, true);
        main.tag = "MainCamera";
        main.transform.localPosition = new Vector3(0f, 2f, -6f);
        GameObject canvas = Go("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(854, 480);
        return canvas.transform;
    }

    /// <summary>A panel presenter under the canvas with its UI root (UIGameObject) as a child.</summary>
    public static T Panel<T>(string name, Transform canvas, bool shown) where T : Component
    {
        T p = Add<T>(name, canvas);
        GameObject ui = Go(name + "Panel", p.transform, shown);
        typeof(T).GetField("UIGameObject").SetValue(p, ui);
        return p;
    }
}
