/*
 * Animates img's alpha along alphaAc for one second of scaled time, starting from opaque white
 * each time ShowAni is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class IMGAni : MonoBehaviour
{
    //启动累计时间
    float timer;
    //是否正在展示动画
    bool showing = false;

    public bool Showing
    {
        get
        {
            return showing;
        }
    }

    //动画展示时间
    float aniTime = 1f;

    public Image img;

    /// <summary>
    /// 透明度动画的动画曲线
    /// </summary>
    public AnimationCurve alphaAc;

    Color ctemp;

    void Update()
    {
        // The curve is sampled before timer advances, so the first frame uses alphaAc at 0.
        float per = timer / aniTime;

        ctemp.a = alphaAc.Evaluate(per);
        img.color = ctemp;

        timer += Time.deltaTime;

        if (timer > aniTime)
        {
            HideAni();
        }

    }

    /// <summary>
    /// 动画出场
    /// </summary>
    public void ShowAni()
    {
        showing = true;
        gameObject.SetActive(true);

        ctemp = Color.white;
        ctemp.a = 1f;

        timer = 0f;
    }
    /// <summary>
    /// 动画消失
    /// </summary>
    public void HideAni()
    {
        // Only the Showing flag is cleared; the component and its object stay active, so Update
        // keeps sampling the curve.
        showing = false;

    }

}
