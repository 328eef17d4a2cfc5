/*
 * Game-wide enums, UI callback delegate types, an interface for coin-display updates and a static
 * class of string constants for achievement and leaderboard identifiers, all in the global
 * namespace.
 */
using UnityEngine;
using UnityEngine.UI;

public enum UnLockType
{
    Coin = 0,
    Ads = 1,
    Money =2
}

public enum CoinDiamond
{
    Coins = 0,
    Diamond =1 
}

public interface IGetCoinsUpdate
{
    void UpdateCoins(bool showParticel);
}

public enum AdGetType
{
    None=0,
    GetCoinInGrage = 1,
    GetCar = 2,
    GetMap = 3,
    GetLifeInGame = 4
}

public enum GameStateLc
{
    NONE,
    MENU,
    EXIT,
    PAUSE,
    GAMEPLAY,
    GAMEOVER,
    MORE
}
/// <summary>
/// Members are cast to int and passed as camera-parent indices. Their implicit values 0 to 3 equal
/// the camera dropdown index.
/// </summary>
public enum Way
{
    One,
    Two,
    Three,
    Foure,
}

public enum Dir
{
    ZHENG,
    FAN,
}

public enum TStype
{
    HighSpeed,
    OverTake,
    OverTakeCombo,
    ErrorRoad,
}

public enum AIType
{
    NORMAL,
    SPORT,
    LONG,
}

/// <summary>
/// The presenters compare against these members. Two shows the error-road row on the game-over
/// panel, and One unlocks the champion achievements.
/// </summary>
public enum ModeType
{
    One = 0,
    Two = 1,
    Timer = 2,
    No = 3,
}

public enum InputType
{
    Keyboard,
    Mobile
}

public delegate void RegisterButton(Button btn);

public delegate void RegisterNull();

public delegate void RegisterGameObj(GameObject go);

public delegate void RegisterBool(bool b);

public delegate void RegisterNum(int num);

public delegate void RegisterName(string btnName);



public static class GPGSIds
{
    public const string achievement_novice = "YOUR_ACHIEVEMENT_NOVICE_ID";
    public const string leaderboard_score_rank = "YOUR_LEADERBOARD_SCORE_RANK_ID";
    public const string achievement_peak_speed = "YOUR_ACHIEVEMENT_PEAK_SPEED_ID";
    public const string achievement_bonus_harvester = "YOUR_ACHIEVEMENT_BONUS_HARVESTER_ID";
    public const string achievement_diamond_tycoon = "YOUR_ACHIEVEMENT_DIAMOND_TYCOON_ID";
    public const string achievement_famous_car_collector = "YOUR_ACHIEVEMENT_FAMOUS_CAR_COLLECTOR_ID";
}
