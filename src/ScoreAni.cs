/*
 * Shows a floating score label: SetText writes "X" plus the value and restarts a one-second
 * animation in which positionAc times posY drives the label's height and alphaAc its text alpha,
 * after which HideAni deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreAni : MonoBehaviour
{


    /// <summary>
    /// 启动累计时间
    /// </summary>
    float timer;

    /// <summary>
    /// 是否正在展示动画
    /// </summary>
    bool showing = false;

    /// <summary>
    /// 动画展示时间
    /// </summary>
    float aniTime = 1f;

    public RectTransform rct;
    public Text txt;

    /// <summary>
    /// 运动轨迹的动画曲线
    /// </summary>
    public AnimationCurve positionAc;

    /// <summary>
    /// 透明度动画的动画曲线
    /// </summary>
    public AnimationCurve alphaAc;

    Color ctemp;

    public float posY = 20;

    public bool Showing
    {
        get
        {
            return showing;
        }
    }

    Vector3 temp;

    void Update()
    {
        float per = timer / aniTime;

        // localPosition is rebuilt from temp, whose x was captured in ShowAni and whose z is zero,
        // so only y moves; posY 20 with a curve value of 0.5 puts the label at y 10.
        temp.y = positionAc.Evaluate(per) * posY;
        transform.localPosition = temp;

        ctemp.a = alphaAc.Evaluate(per);
        txt.color = ctemp;

        timer += Time.deltaTime;

        // Deactivating the object stops Update, so the label plays again only after another
        // SetText.
        if (timer > aniTime)
        {
            HideAni();
        }

    }

    /// <summary>
    /// 动画出场
    /// </summary>
    private void ShowAni()
    {
        // x is taken from the current position so repeated pop-ups keep their horizontal place.
        temp.x = transform.localPosition.x;
        temp.z = 0f;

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

        showing = false;
        gameObject.SetActive(false);

    }
    /// <summary>
    /// 设置文字内容
    /// </summary>
    /// <param name="str"></param>
    public void SetText(string str)
    {
        //设置完内容后自动出场
        ShowAni();

        txt.text = "X" + str;
    }


}
