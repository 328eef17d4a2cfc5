/*
 * Scene singleton that runs tween coroutines for other scripts. Each public method starts a
 * coroutine on this component that waits, then every frame adds Time.deltaTime to a timer and
 * lerps a property by timer over duration. Because both the wait and the timer use scaled time,
 * tweens stall when Time.timeScale is zero, and they stop if this component or its object is
 * disabled or destroyed. TipViewAni and Shake are separate effects that do not take a start
 * and end value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// UI的协程动画
/// </summary>
public class UIAnimation : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; with several instances the last to wake wins, and callers that run
    /// earlier see null.
    /// </summary>
    public static UIAnimation Instance;
    public AnimationCurve anic;//动画曲线
    public float tipTime;//toopTip动画展示时间
    /// <summary>
    /// Guards TipViewAni so only one tip animation runs at a time.
    /// </summary>
    private bool showing;//toopTip是否在展示中

    public void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 设置物体的显示与否
    /// </summary>
    /// <param name="go"></param>
    /// <param name="time"></param>
    /// <param name="show"></param>
    public void ShowOrHideGameObject(GameObject go, float time, bool show)
    {
        // Example: time 0.5 and show false deactivates go half a second of scaled time later.
        StartCoroutine(ShowOrHideObj(go, time, show));
    }
    /// <summary>
    /// 改变text显示的数字
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="time"></param>
    /// <param name="waitTime"></param>
    public void TransFontNum(Text txt, float from, float to, float time, float waitTime = 0f)
    {
        // Equal values start nothing and leave the text as it is.
        if (from != to)
        {
            StartCoroutine(TransNum(txt, from, to, time, waitTime));
        }
    }

    /// <summary>
    /// 改变text的大小，可以设置隐藏，True则修改完毕大小后隐藏，False则修改完大小不做处理
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="time"></param>
    /// <param name="hide"></param>
    public void TransFontSize(Text txt, float from, float to, float time, bool hide = false)
    {
        // The size change always starts without delay.
        StartCoroutine(TransSize(txt, from, to, time, 0f, hide));
    }
    /// <summary>
    /// 改变位置
    /// </summary>
    /// <param name="rct"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="time"></param>
    /// <param name="waitTime"></param>
    public void TransfromPosition(Transform rct, Vector3 from, Vector3 to, float time, float waitTime = 0f)
    {
        StartCoroutine(TransPos(rct, from, to, time, waitTime));
    }
    /// <summary>
    /// 改变位置，可以设置隐藏的情况
    /// </summary>
    /// <param name="rct"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="time"></param>
    /// <param name="waitTime"></param>
    /// <param name="hide"></param>
    public void TransfromPosition(Transform rct, Vector3 from, Vector3 to, float time, float waitTime, bool hide)
    {
        // Unlike the overload above, this one activates an inactive target during the move and can
        // hide it at the end.
        StartCoroutine(TransPos(rct, from, to, time, waitTime, hide));
    }
    /// <summary>
    /// 改变资源Image的颜色
    /// </summary>
    /// <param name="img"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="time"></param>
    /// <param name="waitTime"></param>
    public void TransfromColor(Image img, Color from, Color to, float time, float waitTime = 0f)
    {
        StartCoroutine(TransColor(img, from, to, time, waitTime));
    }
    /// <summary>
    /// 改变缩放大小
    /// </summary>
    /// <param name="rct"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="time"></param>
    public void TransfromScale(RectTransform rct, Vector3 from, Vector3 to, float time, float waitTime = 0f)
    {
        StartCoroutine(TransScale(rct, from, to, time, waitTime));
    }

    public void TransfromRatote(Transform tran, Vector3 from, Vector3 to, float time, float waitTime = 0f)
    {
        // The start rotation is applied at once, so the object holds it during the wait; Sign
        // relies on this to keep cells edge-on until their turn.
        tran.localEulerAngles = from;
        StartCoroutine(TransRotate(tran, from, to, time, waitTime));

    }
    IEnumerator TransRotate(Transform rct, Vector3 from, Vector3 to, float t, float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        // Vector3.Lerp clamps the fraction, so the last frame lands exactly on to; if t is zero or
        // less the loop never runs and to is never applied.
        while (timer < t)
        {
            // Yielding any ordinary value resumes on the next frame, so the first change appears
            // one frame after the wait.
            yield return 1;
            timer += Time.deltaTime;
            // Euler angles are lerped component by component rather than along the shortest turn.
            rct.localEulerAngles = Vector3.Lerp(from, to, timer / t);

        }
    }

    /// <summary>
    /// 协程活得物体的显示状态
    /// </summary>
    /// <param name="go"></param>
    /// <param name="waittime"></param>
    /// <param name="show"></param>
    /// <returns></returns>
    IEnumerator ShowOrHideObj(GameObject go, float waittime, bool show)
    {
        yield return new WaitForSeconds(waittime);
        go.SetActive(show);
    }
    /// <summary>
    /// 协程执行改变字体大小
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="t"></param>
    /// <param name="waitTime"></param>
    /// <param name="hide"></param>
    /// <returns></returns>
    IEnumerator TransSize(Text txt, float from, float to, float t, float waitTime, bool hide)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            // The cast truncates: from 20 to 40 over 1 s gives 29.2 at timer 0.46, shown as size
            // 29.
            txt.fontSize = (int)Mathf.Lerp(from, to, timer / t);

        }
        // Hiding happens only after the loop ends, at the final size.
        if (hide)
            txt.gameObject.SetActive(false);
    }
    /// <summary>
    /// 执行物体位置的动画
    /// </summary>
    /// <param name="rct"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="t"></param>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator TransPos(Transform rct, Vector3 from, Vector3 to, float t, float waitTime = 0f)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            // Example: from (0,0,0) to (100,0,0) over 0.5 s puts x at 50 when timer reaches 0.25.
            rct.localPosition = Vector3.Lerp(from, to, timer / t);
        }
    }
    /// <summary>
    /// 执行物体位置的动画重载
    /// </summary>
    /// <param name="rct"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="t"></param>
    /// <param name="wait"></param>
    /// <param name="hide"></param>
    /// <returns></returns>
    IEnumerator TransPos(Transform rct, Vector3 from, Vector3 to, float t, float wait, bool hide)
    {
        yield return new WaitForSeconds(wait);
        float timer = 0;
        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            rct.localPosition = Vector3.Lerp(from, to, timer / t);
            // A target that starts hidden is switched on after the first frame of movement, then
            // hidden again at the end when hide is true.
            if (!rct.gameObject.activeSelf)
            {
                rct.gameObject.SetActive(true);
            }
        }
        if (hide)
            rct.gameObject.SetActive(false);
    }
    /// <summary>
    /// 改变图片的颜色
    /// </summary>
    /// <param name="img"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="t"></param>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator TransColor(Image img, Color from, Color to, float t, float waitTime = 0f)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            img.color = Color.Lerp(from, to, timer / t);
            // As with the position overload, the image is switched on during the fade if it was
            // inactive.
            if (!img.gameObject.activeSelf)
                img.gameObject.SetActive(true);

        }
    }
    /// <summary>
    /// 中间值跳转
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="t"></param>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator TransNum(Text txt, float from, float to, float t, float waitTime)
    {
        // Unlike the other tweens, no wait is yielded at all when waitTime is zero.
        if (waitTime != 0f)
        {
            yield return new WaitForSeconds(waitTime);
        }

        float timer = 0;

        // Counts only upward: when from is greater than to the loop never runs and the text stays
        // unchanged.
        while (timer < t && from < to)
        {
            yield return 1;
            timer += Time.deltaTime;
            // Truncation: from 0 to 10 over 1 s shows 5 at timer 0.55, and the clamped last frame
            // shows 10.
            txt.text = ((int)Mathf.Lerp(from, to, timer / t)).ToString();

        }
    }
    /// <summary>
    /// 改变物体缩放尺寸
    /// </summary>
    /// <param name="rct"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="t"></param>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator TransScale(RectTransform rct, Vector3 from, Vector3 to, float t, float waitTime = 0f)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;

        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            // Same clamped lerp as the position tween, applied to localScale.
            rct.localScale = Vector3.Lerp(from, to, timer / t);

        }
    }
    /// <summary>
    /// 缩放动画tips展示
    /// </summary>
    /// <param name="rct"></param>
    public void TipViewAni(RectTransform rct)
    {

        // A request while a tip is playing is dropped, not queued.
        if (showing)
        {
            return;
        }
        StartCoroutine(Ani(rct));
    }
    /// <summary>
    /// tips缩放动画
    /// </summary>
    /// <param name="rct"></param>
    /// <returns></returns>
    IEnumerator Ani(RectTransform rct)
    {
        showing = true;
        float timer = 0;
        // timer starts one frame ahead, so the first sample already lies past the curve's start.
        timer += Time.deltaTime;

        Vector3 temp;
        // z scale stays zero; only x and y follow anic.
        temp.z = 0;
        while (timer < tipTime)
        {
            yield return 1f;

            timer += Time.deltaTime;
            // The last frame can pass tipTime, so anic is evaluated slightly beyond 1 and the
            // curve's end behaviour decides that value; tipTime 0.5 with timer 0.25 samples anic
            // at 0.5.
            temp.x = anic.Evaluate(timer / tipTime);
            temp.y = anic.Evaluate(timer / tipTime);
            rct.localScale = temp;
        }
        // The tip is hidden when done and this method never activates it, so the caller must show
        // it again before the next call.
        rct.gameObject.SetActive(false);
        showing = false;

    }

    public void Shake(Transform tran)
    {
        StartCoroutine(ShakeRoutine(tran));
    }
    /// <summary>
    /// Shakes tran for 45 frames with a random z angle between -10 and 10 degrees, then sets all
    /// angles to zero, clearing any x or y rotation too.
    /// </summary>
    IEnumerator ShakeRoutine(Transform tran)
    {
        Vector3 temp;

        temp.x = temp.y = 0;
        for (int i = 0; i < 45; i++)
        {
            // Yielding 2 still waits just one frame.
            yield return 2;
            temp.z = UnityEngine.Random.Range(-10f, 10f);
            tran.localEulerAngles = temp;
        }

        tran.localEulerAngles = Vector3.zero;
    }
}
