/*
 * Slides the object in along x: Init records its resting local position, Show jumps it to the
 * curve's starting offset, and Update follows positionAc after delay, then disables itself. Init
 * must run before Show, otherwise pos stays zero.
 */
using UnityEngine;

public class PositionAni : MonoBehaviour
{

    /// <summary>
    /// 元素入场动画的延迟时间
    /// </summary>
    public float delay;

    float timer;

    /// <summary>
    /// 位置动画的动画曲线
    /// </summary>
    public AnimationCurve positionAc;

    /// <summary>
    /// 动画出场需要推移的距离，因本方法在unity的 Awake() 中调用，用于 记录初始位置
    /// </summary>
    public Vector3 pos;
    /// <summary>
    /// 动画出场时，偏移量
    /// </summary>
    public float x;

    /// <summary>
    /// 动画展示时间
    /// </summary>
    float aniTime = 1f;

    /// <summary>
    /// 初始化，记录各个元素的初始位置//可放在次unity生命周期的awake()中
    /// </summary>
    public void Init()
    {
        pos = transform.localPosition;
    }

    /// <summary>
    /// 播放出场动画
    /// </summary>
    public void Show()
    {
        Vector3 posOffset;
        posOffset.z = posOffset.y = 0;
        // x scales the curve, so with x 200 and a start value of 1 the object begins 200 units to
        // the right of pos.
        posOffset.x = x * positionAc.Evaluate(0);
        transform.localPosition = pos + posOffset;
        // A negative timer holds off the motion; the curve is still evaluated at those negative
        // times.
        timer = -delay;
        this.enabled = true;
    }

    void Update()
    {
        Vector3 posOffset;
        posOffset.z = posOffset.y = 0;
        
        // Triple speed makes the slide last a third of a second, and a delay of 0.3 ends after 0.1
        // s.
        timer += Time.deltaTime*3;
        posOffset.x = x * positionAc.Evaluate(timer / aniTime);
        transform.localPosition = pos + posOffset;

        if (timer > aniTime)
        {
            HideAni();
        }
    }
    void HideAni()
    {
        timer = 0;
        this.enabled = false;
    }
}
