/*
 * Reports this rect's anchoredPosition to the getPos callback when setShowColor is called; getPos
 * must be assigned and Start must have run so rt is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorCircle : MonoBehaviour
{
    public delegate void RetureTextuePosition(Vector2 pos);

    /// <summary>
    /// 返回位置的回调初始为空
    /// </summary>
    public RetureTextuePosition getPos;

    private RectTransform rt;

    void Start()
    {
        rt = GetComponent<RectTransform>();

    }

    public void setShowColor()
    {
        getPos(rt.anchoredPosition);
    }

}
