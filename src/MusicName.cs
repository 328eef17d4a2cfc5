/*
 * Holds sound names as string constants. Every value matches its field name exactly, so callers
 * can refer to a clip by field instead of a literal.
 */
using UnityEngine;

public class MusicName
{
    /// <summary>
    /// The two background music names.
    /// </summary>
    public const string BGM0 = "BGM0";
    public const string BGM1 = "BGM1";

    /// <summary>
    /// Interface sounds: a button click and the sound for a purchase that fails for lack of coins.
    /// </summary>
    public const string ButtonClick = "ButtonClick";//按钮
    public const string NoUse = "NoUse";           //没钱购买

    /// <summary>
    /// Gameplay and shop effect names. Each value is a plain string, and Collsion keeps that exact
    /// spelling in both the field and the value.
    /// </summary>
    public const string buy = "buy";               //成功购买
    public const string ZQ = "ZQ";                 //转圈
    public const string Moca = "Moca";                 //摩擦声
    public const string CarUp = "CarUp";               //车启动
    public const string error = "error";               //出错提示
    public const string medium_horn_0 = "medium_horn_0";    //1号声音
    public const string medium_horn_1 = "medium_horn_1";    //2号声音
    public const string Collsion = "Collsion";             //碰撞声音
    public const string dq = "dq";                         //点前
    public const string gear = "gear";                     //加速轮
    public const string CC = "CC";                         //音效 电驴自转车子
    public const string ClockTicking = "ClockTicking";     //音效 倒数声音  滴滴滴滴滴滴滴滴滴

    /// <summary>
    /// Unlock and free-coin effects used around rewards.
    /// </summary>
    public const string Unlocked = "Unlocked";             //音效 解锁成功 时间在（0：26）
    public const string UnlockAni = "UnlockAni";           //音效 解锁动画
    public const string FreeCoins = "FreeCoins";            //免费金币

    /// <summary>
    /// Single effect names for the ad progress bar, the road entry animation and in-game button
    /// clicks.
    /// </summary>
    public const string Du = "Du";                         //广告读进度条

    public const string Da = "Da";                         //车子进入道路激期动画

    public const string PlayClick = "PlayClick";               //游戏中按钮点击
}
