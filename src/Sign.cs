/*
 * Runs a seven-day check-in panel. Init loads the last check-in time and count from PlayerPrefs,
 * wires the buttons, hides the panel and decides canSign. ShowSign must come after Init; it lays
 * out each day's cell and the sign button. Signing saves the new time and count and closes the
 * panel. lastSign, signNum and canSign are shared by all methods, and while the panel is open the
 * UpdateTime coroutine reveals the button once the wait ends.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到系统
/// </summary>
public class Sign : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys; the check-in time is saved as six separate ints, one per date field.
    /// </summary>
    string SIGNNUM = "SIGNNUM";

    string Year = "Year_STR";
    string Month = "Month_STR";
    string Day = "Day_STR";
    string Hour = "Hour_STR";
    string Minute = "Minute_STR";

    string Second = "Second_STR";

    int signNum;//累计签到次数

    public DateTime lastSign;//上一次签到时间

    public Button btnSign;//签到按钮ui
    public Button btnClose;//关闭按钮

    public Image[] Geteds;//已领取图片（对勾）
    public Image[] Locked;//未领取图片（锁定状态）
    public bool canSign;//是否可以签到

    void Awake() { Init(); }

    #region 启动
    /// <summary>
    /// 签到系统  初始化启动
    /// </summary>
    public void Init()
    {
        /*
         *  签到流程
         *  游戏启动初始化  获取上一次签到时间 和签到次数
         *  判断上次签到时间 是否到了签到时间
         *  ===>在面板显示期间判断  不可签到转为可签到状态
         *  ===>到达签到时间 取消锁定状态
         *  ===>到达签到时间 显示签到按钮
         * 
         * 签到领取奖励流程
         *  更新签到时间
         *  取消相应位置的锁定状态
         *  刷新领取展示状态
         *  隐藏签到按钮
         *  隐藏签到面板==>数据保存
         *  
         * */

        lastSign = new DateTime(PlayerPrefs.GetInt(Year, 2018), PlayerPrefs.GetInt(Month, 4), PlayerPrefs.GetInt(Day, 16), PlayerPrefs.GetInt(Hour, 10), PlayerPrefs.GetInt(Minute, 30), PlayerPrefs.GetInt(Second, 5));

        // When nothing is saved, signNum starts at 0 and lastSign uses the built-in defaults
        // above.
        signNum = PlayerPrefs.GetInt(SIGNNUM, 0);

        // Each call adds the listeners again, so Init should run only once per panel.
        btnSign.onClick.AddListener(OnBtnSignClick);
        btnClose.onClick.AddListener(OnBtnCloseClick);

        gameObject.SetActive(false);

        // After seven check-ins the cycle is complete and signing stays off.
        if (signNum < 7)
        {
            // Eligible when more than one whole day has passed or the calendar day or month
            // differs; a check-in at 23:00 seen at 00:30 next day gives Days 0 but a different
            // Day, so canSign is true.
            if ((DateTime.Now - lastSign).Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month))
            {
                canSign = true;
            }
            else
            {
                canSign = false;
            }
        }
        else
        {
            canSign = false;
        }
    }

    #endregion

    #region 响应事件

    private void OnBtnSignClick()
    {
        GetArardAndUplastSign();
    }
    private void OnBtnCloseClick()
    {
        // Stopping by name matches the string form used to start UpdateTime.
        StopCoroutine("UpdateTime");
        gameObject.SetActive(false);
    }
    #endregion

    #region 内容显示
    /// <summary>
    /// 显示面板<面板显示之前调用布局确定位置并初始化显示状态>
    /// </summary>
    public void ShowSign()
    {

        gameObject.SetActive(true);
        // Stops a countdown left from an earlier showing so only one runs.
        StopCoroutine("UpdateTime");

        btnSign.gameObject.SetActive(false);

        Vector3 temp = new Vector3(0, -90, 0);
        for (int i = 0; i < Geteds.Length; i++)
        {
            float t = 0.2f * i;
            // Each cell's parent starts turned -90 on y and turns back over 0.2 s, cell i starting
            // 0.2*i s later, so the cells flip in one after another.
            UIAnimation.Instance.TransfromRatote(Geteds[i].transform.parent, temp, Vector3.zero, 0.2f, t);

            // Example: signNum 2 with canSign true gives checks on cells 0 and 1, cell 2 open and
            // cells 3 to 6 locked; Locked must be at least as long as Geteds.
            if (i < signNum)
            {
                //展示已领取
                Geteds[i].gameObject.SetActive(true);
                Locked[i].gameObject.SetActive(false);
                continue;
            }
            Geteds[i].gameObject.SetActive(false);
            if (i == signNum && canSign)
            {
                //可领取
                Locked[i].gameObject.SetActive(false);
                continue;

            }
            //未领取
            Locked[i].gameObject.SetActive(true);
        }

        if (signNum < 7)
        {
            btnSign.gameObject.SetActive(true);
            // This test needs a full 24 hours; otherwise the button hides and UpdateTime polls
            // with the calendar test, so a 23:00 check-in reopened at 00:30 shows the button on
            // the coroutine's first pass.
            if ((DateTime.Now - lastSign).Days >= 1)
            {
                btnSign.gameObject.SetActive(true);
            }
            else
            {
                btnSign.gameObject.SetActive(false);
                //刷新时间
                StartCoroutine("UpdateTime");
            }
        }
    }
    #endregion

    /// <summary>
    /// 刷新倒计时
    /// 到达签到时间后显示签到按钮并停止协程
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateTime()
    {
        while (true)
        {
            // Polls once a second with the same test as Init and ends after revealing the button;
            // deactivating the panel also ends it.
            TimeSpan ts = System.DateTime.Now - lastSign;

            if (ts.Days > 1 || (System.DateTime.Now.Day != lastSign.Day || System.DateTime.Now.Month != lastSign.Month))
            {
                btnSign.gameObject.SetActive(true);
                yield break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// 领取奖励并更新签到时间
    /// </summary>
    void GetArardAndUplastSign()
    {

        switch (signNum)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
        }

        // The new time and count are written to PlayerPrefs immediately.
        lastSign = DateTime.Now;
        signNum++;

        PlayerPrefs.SetInt(SIGNNUM, signNum);

        PlayerPrefs.SetInt(Year, lastSign.Year);
        PlayerPrefs.SetInt(Month, lastSign.Month);

        PlayerPrefs.SetInt(Day, lastSign.Day);

        PlayerPrefs.SetInt(Hour, lastSign.Hour);

        PlayerPrefs.SetInt(Minute, lastSign.Minute);

        PlayerPrefs.SetInt(Second, lastSign.Second);



        // Just after signing the elapsed time is near zero and the day matches, so canSign
        // normally becomes false.
        if (signNum < 7)
        {
            if ((DateTime.Now - lastSign).Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month))
            {
                canSign = true;
            }
            else
            {
                canSign = false;
            }
        }
        else
        {
            canSign = false;
        }

        // Same cell rule as ShowSign, without the flip animation.
        for (int i = 0; i < Geteds.Length; i++)
        {

            if (i < signNum)
            {
                Geteds[i].gameObject.SetActive(true);
                Locked[i].gameObject.SetActive(false);
                continue;
            }
            Geteds[i].gameObject.SetActive(false);
            if (i == signNum && canSign)
            {
                Locked[i].gameObject.SetActive(false);
                continue;
            }
            Locked[i].gameObject.SetActive(true);
        }
        btnSign.gameObject.SetActive(false);
        // Hiding the panel also stops any running UpdateTime coroutine.
        gameObject.SetActive(false);
    }
}
