/*
 * Drives the in-race HUD. Other code pushes speed, score, distance, combo and timer values into
 * the Update and ShowOrHide methods, which only write text, fill amounts and rotation onto the
 * assigned UI elements. The high-speed badge and the wrong-road badge share two screen slots
 * captured in Start: pos0 from the high-speed badge's starting position and pos1 from the
 * wrong-road image's. The badge that appears first sits at pos0, a badge shown while the other is
 * visible goes to pos1, and when one hides, the other moves back to pos0. Overtake score popups go
 * to a left or right ScoreAni.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏中显示界面
/// </summary>
public class GameInfoViewPresenter : PanelBase<GameInfoViewPresenter>
{
    public Text txtCurrentSpeed;
    public Text txtHighSpeed;
    public Text txtScore;
    public Text txtCurrentGear;
    public Text txtDis;
    public Text txtTime;
    public Text txtCombo;
    public Text txtErrorRoadTime;
    public Text txtDistance;
    public Image imgTime;
    public Image imgTimeBg;
    public Image imgSpeed;
    public Image imgIndic;
    public Image imgHighSpeed;
    public Image imgOverTake;
    public Image imgComboTime;
    public Image imgErrorRoad;

    /// <summary>
    /// Reused Euler-angle vector for the speed needle; only its z component is ever changed.
    /// </summary>
    private Vector3 temp = Vector3.zero;
    /// <summary>
    /// Primary badge slot. It stays Vector3.zero until Start has passed its one-frame wait.
    /// </summary>
    private Vector3 pos0;
    private Vector3 pos1;
    public ScoreAni LeftScoreAni;
    public ScoreAni RightScoreAni;
    public UIMoveAni uiMoveAni;
    private IEnumerator Start()
    {
        // Both badges start hidden, so the first show call in either method takes the placement
        // branch.
        imgOverTake.gameObject.SetActive(false);
        imgErrorRoad.gameObject.SetActive(false);
        // Yielding a plain value waits a single frame, so both positions are read after the first
        // frame instead of inside Start's first step.
        yield return 1f;
        pos0 = imgHighSpeed.transform.position;
        pos1 = imgErrorRoad.transform.position;
     
    }
    /// <summary>
    /// 错误路上显示间隔时间
    /// </summary>
    public void UpdateErrorRoad(float errorRoadTime)
    {
        // Exactly zero means there is no wrong-road time. The badge is hidden, and a visible
        // high-speed badge moves into the freed primary slot. This path returns before the text is
        // written.
        if (errorRoadTime == 0)
        {
            if (imgErrorRoad.gameObject.activeSelf)
            {
                imgErrorRoad.gameObject.SetActive(false);
                if (imgHighSpeed.gameObject.activeSelf)
                {
                    imgHighSpeed.transform.position = pos0;
                }
            }
            return;
        }
        else
        {
            // Placement happens only when the badge is turned on. Later nonzero calls just refresh
            // the time, and 2.34 shows as 2.3.
            if (!imgErrorRoad.gameObject.activeSelf)
            {
                imgErrorRoad.gameObject.SetActive(true);
                if (imgHighSpeed.gameObject.activeSelf)
                {
                    imgErrorRoad.transform.position = pos1;
                }else
                {
                    imgErrorRoad.transform.position = pos0;
                }
            }
        }
        txtErrorRoadTime.text = errorRoadTime.ToString("0.0");
    }
    /// <summary>
    /// 更新连击倒计时显示
    /// </summary>
    public void UpdateComboTime(float f)
    {
        imgComboTime.fillAmount = f;
    }
    /// <summary>
    /// 显示超车增加分数
    /// </summary>
    public void ShowOrHideOverTake(bool isShow, int combo)
    {
        if (isShow)
        {
            // The combo text is rewritten on every show call; hiding leaves the last value in
            // place.
            txtCombo.text = "X" + combo;
            if (!imgOverTake.gameObject.activeSelf)
            {
                imgOverTake.gameObject.SetActive(true);
            }
        }
        else
        {
            imgOverTake.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示特快奖励
    /// </summary>
    public void ShowOrHideHighSpeed(bool b)
    {
        if (b)
        {
            // Placement happens only when the badge turns on: pos0 if the wrong-road badge is
            // hidden, otherwise pos1 beneath it.
            if (!imgHighSpeed.gameObject.activeSelf)
            {
                imgHighSpeed.gameObject.SetActive(true);
                if (!imgErrorRoad.gameObject.activeSelf)
                {
                    imgHighSpeed.transform.position = pos0;
                }else
                {
                    imgHighSpeed.transform.position = pos1;
                }
            }
        }
        else
        {
            // When the high-speed badge turns off, a visible wrong-road badge moves up into pos0.
            if (imgHighSpeed.gameObject.activeSelf)
            {
                imgHighSpeed.gameObject.SetActive(false);
                if (imgErrorRoad.gameObject.activeSelf)
                {
                    imgErrorRoad.transform.position = pos0;
                }
            }
        }
    }
    /// <summary>
    /// 更新已经获得的特快奖励
    /// </summary>
    public void UpdateHighSpeed(float f)
    {
        txtHighSpeed.text = f.ToString("0.0");
    }
    /// <summary>
    /// 更新分数 
    /// </summary>
    public void UpdateScore(int score)
    {
        txtScore.text = score.ToString();
    }
    /// <summary>
    /// 更新当前速度
    /// </summary>
    public void UpdateCurrentSpeed(float speed)
    {
        // The 00 format pads to two digits, so 7 shows as 07.
        txtCurrentSpeed.text = speed.ToString("00");
        // Mathf.Lerp clamps speed/150 to 0..1, so the needle turns from 165 degrees at rest to 10
        // degrees at 150 and above. A speed of 75 gives 87.5.
        temp.z = Mathf.Lerp(165, 10, speed / 150);
        imgIndic.transform.localEulerAngles = temp;
    }
    /// <summary>
    /// 更新当前行驶距离
    /// </summary>
    public void UpdateDistance(float distance)
    {
        txtDistance.text = distance.ToString("0.00");
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
    }

    public void ShowOverTakeScore(bool isRight,string str)
    {
        // isRight chooses which side's ScoreAni gets the text.
        if (isRight)
        {
            RightScoreAni.SetText(str);
        }
        else
        {
            LeftScoreAni.SetText(str);
        }
    }
}
