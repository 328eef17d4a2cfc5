/*
 * Keeps the player's saved progress in memory and mirrors each change into PreviewLabs
 * PlayerPrefs. The constructor reads every value with its default, bumps the stored launch
 * counter, then calls Chengjiu to load the achievement flags. After that, getters return cached
 * fields, and each setter updates its field and writes the same key back. Only the Coins setter
 * calls Flush after writing. The achievement flags are static, so all instances share them, and
 * they read false until some Player has been constructed.
 */
using UnityEngine;
public class Player
{
    /// <summary>
    /// Keys for first-time flags. The constructor defaults each to true, so a missing key reads as
    /// not yet seen until the matching setter stores false.
    /// </summary>
    private const string STR_FRIST_CC = "STR_FRIST_CC";
    private const string STR_FRIST_HS = "STR_FRIST_HS";
    private const string STR_FRIST_CCOMBO = "STR_FRIST_CCOMBO";
    private const string STR_FRIST_ERRORROAD = "STR_FRIST_ERRORROAD";
    /// <summary>
    /// The launch and play counters default to 1, not 0, when their key is missing.
    /// </summary>
    private const string STR_PLAY_GAME_NUM = "STR_PLAY_GAME_NUM";
    private const string STR_OPEN_APPLICATION = "STR_OPEN_APPLICATION";
    private const string STR_SHOW_RATE = "STR_SHOW_RATE";
    /// <summary>
    /// OPEN_SHOW_GIFT holds a day of the month as an int. REMOVE_ADS and BIG_GIFT are flags that
    /// default to false.
    /// </summary>
    private const string OPEN_SHOW_GIFT = "OPEN_SHOW_GIFT";
    private const string REMOVE_ADS = "REMOVE_ADS";//去除广告
    private const string BIG_GIFT = "BIG_GIFT";

    /// <summary>
    /// Reads each value from storage once. Later reads come from the fields below and never go back
    /// to storage.
    /// </summary>
    public Player()
    {
        // STR_COINS, STR_TICKETS and STR_TYPESCORE are instance fields declared further down. C#
        // runs field initializers before the constructor body, so they already hold their strings
        // here.
        coins = PreviewLabs.PlayerPrefs.GetInt(STR_COINS, 0);
        tickets = PreviewLabs.PlayerPrefs.GetInt(STR_TICKETS, 0);
        fristCC = PreviewLabs.PlayerPrefs.GetBool(STR_FRIST_CC, true);
        fristHS = PreviewLabs.PlayerPrefs.GetBool(STR_FRIST_HS, true);
        fristCCombo = PreviewLabs.PlayerPrefs.GetBool(STR_FRIST_CCOMBO, true);
        fristErrorRoad = PreviewLabs.PlayerPrefs.GetBool(STR_FRIST_ERRORROAD, true);
        playGameNum = PreviewLabs.PlayerPrefs.GetInt(STR_PLAY_GAME_NUM, 1);
        openApplicationNum = PreviewLabs.PlayerPrefs.GetInt(STR_OPEN_APPLICATION, 1);
        // The launch counter is bumped here, on every construction. On a first launch the code
        // reads the default 1 and stores 2. The field then counts launches including this one,
        // while storage already holds the number for the next launch.
        PreviewLabs.PlayerPrefs.SetInt(STR_OPEN_APPLICATION, openApplicationNum + 1);
        // Score keys are built by concatenation: STR_TYPESCORE + 0 gives "STR_TYPESCORE0". The
        // Score setters use the same expressions, so both sides must change together.
        score0 = PreviewLabs.PlayerPrefs.GetInt(STR_TYPESCORE + 0, 0);
        score1 = PreviewLabs.PlayerPrefs.GetInt(STR_TYPESCORE + 1, 0);
        score2 = PreviewLabs.PlayerPrefs.GetInt(STR_TYPESCORE + 2, 0);
        rateShowed = PreviewLabs.PlayerPrefs.GetBool(STR_SHOW_RATE, false);
        // With no stored value, the default is today's local day of the month (1 to 31). On a
        // first run on the 15th this reads 15. Nothing is written until Show_GiftDay is set, and
        // only the day is kept, not the month.
        show_giftday = PreviewLabs.PlayerPrefs.GetInt(OPEN_SHOW_GIFT, System.DateTime.Now.Day);
        removeAds = PreviewLabs.PlayerPrefs.GetBool(REMOVE_ADS, false);
        bigGift = PreviewLabs.PlayerPrefs.GetBool(BIG_GIFT, false);
        // Must run during construction, because the static achievement flags are only filled from
        // storage here.
        Chengjiu ();
    }
    /// <summary>
    /// Public identifier strings for achievements and the high-score leaderboard. This class
    /// declares them but stores nothing under them.
    /// </summary>
    public const string achievement_undeath__bronze = "ACHIEVEMENT_UNDEATH_BRONZE_ID";
    public const string achievement_no_brake__gold = "ACHIEVEMENT_NO_BRAKE_GOLD_ID";
    public const string achievement_coffee_break__bronze = "ACHIEVEMENT_COFFEE_BREAK_BRONZE_ID";
    public const string achievement_no_brake__sliver = "ACHIEVEMENT_NO_BRAKE_SILVER_ID";
    public const string achievement_around_the_world__bronze = "ACHIEVEMENT_AROUND_THE_WORLD_BRONZE_ID";
    public const string achievement_richie_rich__gold = "ACHIEVEMENT_RICHIE_RICH_GOLD_ID";
    public const string achievement_on_fire__bronze = "ACHIEVEMENT_ON_FIRE_BRONZE_ID";
    public const string achievement_richie_rich__sliver = "ACHIEVEMENT_RICHIE_RICH_SILVER_ID";
    public const string achievement_on_fire__gold = "ACHIEVEMENT_ON_FIRE_GOLD_ID";
    public const string achievement_no_brake__bronze = "ACHIEVEMENT_NO_BRAKE_BRONZE_ID";
    public const string achievement_the_champion__sliver = "ACHIEVEMENT_THE_CHAMPION_SILVER_ID";
    public const string achievement_around_the_world__gold = "ACHIEVEMENT_AROUND_THE_WORLD_GOLD_ID";
    public const string achievement_undeath__gold = "ACHIEVEMENT_UNDEATH_GOLD_ID";
    public const string achievement_coffee_break__gold = "ACHIEVEMENT_COFFEE_BREAK_GOLD_ID";
    public const string achievement_undeath__sliver = "ACHIEVEMENT_UNDEATH_SILVER_ID";
    public const string achievement_coffee_break__sliver = "ACHIEVEMENT_COFFEE_BREAK_SILVER_ID";
    public const string achievement_the_champion__gold = "ACHIEVEMENT_THE_CHAMPION_GOLD_ID";
    public const string achievement_richie_rich__bronze = "ACHIEVEMENT_RICHIE_RICH_BRONZE_ID";
    public const string achievement_around_the_world__sliver = "ACHIEVEMENT_AROUND_THE_WORLD_SILVER_ID";
    public const string achievement_the_champion__bronze = "ACHIEVEMENT_THE_CHAMPION_BRONZE_ID";
    public const string achievement_on_fire__sliver = "ACHIEVEMENT_ON_FIRE_SILVER_ID";
    public const string leaderboard_high_score = "LEADERBOARD_HIGH_SCORE_ID";

    /// <summary>
    /// These strings are the literal PlayerPrefs keys for the static unlock flags below, spaces and
    /// hyphens included. Each achievement has three tiers, told apart by no suffix, 2 and 3.
    /// Changing a string makes previously saved unlocks read as false.
    /// </summary>
    public const string No_Brake_Bronze = "No Brake - Bronze";
    public const string No_Brake_Bronze2 = "No Brake - Bronze2";
    public const string No_Brake_Bronze3 = "No Brake - Bronze3";
    public const string Around_the_World_Bronze = "Around the World - Bronze";
    public const string Around_the_World_Bronze2 = "Around the World - Bronze2";
    public const string Around_the_World_Bronze3 = "Around the World - Bronze3";
    public const string The_Champion_Bronze = "The Champion - Bronze";
    public const string The_Champion_Bronze2 = "The Champion - Bronze2";
    public const string The_Champion_Bronze3 = "The Champion - Bronze3";
    public const string On_Fire_Bronze = "On Fire - Bronze";
    public const string On_Fire_Bronze2 = "On Fire - Bronze2";
    public const string On_Fire_Bronze3 = "On Fire - Bronze3";
    public const string Coffee_Break_Bronze = "Coffee Break - Bronze";
    public const string Coffee_Break_Bronze2 = "Coffee Break - Bronze2";
    public const string Coffee_Break_Bronze3 = "Coffee Break - Bronze3";
    public const string Undeath_Bronze = "Undeath - Bronze";
    public const string Undeath_Bronze2 = "Undeath - Bronze2";
    public const string Undeath_Bronze3 = "Undeath - Bronze3";
    public const string Richie_Rich_Bronze = "Richie Rich - Bronze";
    public const string Richie_Rich_Bronze2 = "Richie Rich - Bronze2";
    public const string Richie_Rich_Bronze3 = "Richie Rich - Bronze3";
    /// <summary>
    /// Backing fields for the unlock flags. They are false until Chengjiu loads them.
    /// </summary>
    private static bool no_Brake_Bronze;
    private static bool no_Brake_Bronze2;
    private static bool no_Brake_Bronze3;
    private static bool around_the_World_Bronze;
    private static bool around_the_World_Bronze2;
    private static bool around_the_World_Bronze3;
    private static bool the_Champion_Bronze;
    private static bool the_Champion_Bronze2;
    private static bool the_Champion_Bronze3;
    private static bool on_Fire_Bronze;
    private static bool on_Fire_Bronze2;
    private static bool on_Fire_Bronze3;
    private static bool coffee_Break_Bronze;
    private static bool coffee_Break_Bronze2;
    private static bool coffee_Break_Bronze3;
    private static bool undeath_Bronze;
    private static bool undeath_Bronze2;
    private static bool undeath_Bronze3;
    private static bool richie_Rich_Bronze;
    private static bool richie_Rich_Bronze2;
    private static bool richie_Rich_Bronze3;

    /// <summary>
    /// All 21 unlock properties follow this pattern: set the static field, then write the matching
    /// key. No Flush is called, and nothing stops a tier from being set back to false.
    /// </summary>
    public static bool B_No_Brake_Bronze
    {
        get { return no_Brake_Bronze; }
        set
        {
            no_Brake_Bronze = value;
            PreviewLabs.PlayerPrefs.SetBool(No_Brake_Bronze, value);
        }
    }

    public static bool B_No_Brake_Bronze2
    {
        get { return no_Brake_Bronze2; }
        set
        {
            no_Brake_Bronze2 = value;
            PreviewLabs.PlayerPrefs.SetBool(No_Brake_Bronze2, value);
        }
    }

    public static bool B_No_Brake_Bronze3
    {
        get { return no_Brake_Bronze3; }
        set
        {
            no_Brake_Bronze3 = value;
            PreviewLabs.PlayerPrefs.SetBool(No_Brake_Bronze3, value);
        }
    }

    public static bool B_Around_the_World_Bronze
    {
        get { return around_the_World_Bronze; }
        set
        {
            around_the_World_Bronze = value;
            PreviewLabs.PlayerPrefs.SetBool(Around_the_World_Bronze, value);
        }
    }

    public static bool B_Around_the_World_Bronze2
    {
        get { return around_the_World_Bronze2; }
        set
        {
            around_the_World_Bronze2 = value;
            PreviewLabs.PlayerPrefs.SetBool(Around_the_World_Bronze2, value);
        }
    }

    public static bool B_Around_the_World_Bronze3
    {
        get { return around_the_World_Bronze3; }
        set
        {
            around_the_World_Bronze3 = value;
            PreviewLabs.PlayerPrefs.SetBool(Around_the_World_Bronze3, value);
        }
    }

    public static bool B_The_Champion_Bronze
    {
        get { return the_Champion_Bronze; }
        set
        {
            the_Champion_Bronze = value;
            PreviewLabs.PlayerPrefs.SetBool(The_Champion_Bronze, value);
        }
    }
   
    public static bool B_The_Champion_Bronze2
    {
        get { return the_Champion_Bronze2; }
        set
        {
            the_Champion_Bronze2 = value;
            PreviewLabs.PlayerPrefs.SetBool(The_Champion_Bronze2, value);
        }
    }
    public static bool B_The_Champion_Bronze3
    {
        get { return the_Champion_Bronze3; }
        set
        {
            the_Champion_Bronze3 = value;
            PreviewLabs.PlayerPrefs.SetBool(The_Champion_Bronze3, value);
        }
    }
    public static bool B_On_Fire_Bronze
    {
        get { return on_Fire_Bronze; }
        set
        {
            on_Fire_Bronze = value;
            PreviewLabs.PlayerPrefs.SetBool(On_Fire_Bronze, value);
        }
    }
    public static bool B_On_Fire_Bronze2
    {
        get { return on_Fire_Bronze2; }
        set
        {
            on_Fire_Bronze2 = value;
            PreviewLabs.PlayerPrefs.SetBool(On_Fire_Bronze2, value);
        }
    }
    public static bool B_On_Fire_Bronze3
    {
        get { return on_Fire_Bronze3; }
        set
        {
            on_Fire_Bronze3 = value;
            PreviewLabs.PlayerPrefs.SetBool(On_Fire_Bronze3, value);
        }
    }
    public static bool B_Coffee_Break_Bronze
    {
        get { return coffee_Break_Bronze; }
        set
        {
            coffee_Break_Bronze = value;
            PreviewLabs.PlayerPrefs.SetBool(Coffee_Break_Bronze, value);
        }
    }

    public static bool B_Coffee_Break_Bronze2
    {
        get { return coffee_Break_Bronze2; }
        set
        {
            coffee_Break_Bronze2 = value;
            PreviewLabs.PlayerPrefs.SetBool(Coffee_Break_Bronze2, value);
        }
    }
    public static bool B_Coffee_Break_Bronze3
    {
        get { return coffee_Break_Bronze3; }
        set
        {
            coffee_Break_Bronze3 = value;
            PreviewLabs.PlayerPrefs.SetBool(Coffee_Break_Bronze3, value);
        }
    }
    public static bool B_Undeath_Bronze
    {
        get { return undeath_Bronze; }
        set
        {
            undeath_Bronze = value;
            PreviewLabs.PlayerPrefs.SetBool(Undeath_Bronze, value);
        }
    }
    public static bool B_Undeath_Bronze2
    {
        get { return undeath_Bronze2; }
        set
        {
            undeath_Bronze2 = value;
            PreviewLabs.PlayerPrefs.SetBool(Undeath_Bronze2, value);
        }
    }
    public static bool B_Undeath_Bronze3
    {
        get { return undeath_Bronze3; }
        set
        {
            undeath_Bronze3 = value;
            PreviewLabs.PlayerPrefs.SetBool(Undeath_Bronze3, value);
        }
    }
    public static bool B_Richie_Rich_Bronze
    {
        get { return richie_Rich_Bronze; }
        set
        {
            richie_Rich_Bronze = value;
            PreviewLabs.PlayerPrefs.SetBool(Richie_Rich_Bronze, value);
        }
    }

    public static bool B_Richie_Rich_Bronze2
    {
        get { return richie_Rich_Bronze2; }
        set
        {
            richie_Rich_Bronze2 = value;
            PreviewLabs.PlayerPrefs.SetBool(Richie_Rich_Bronze2, value);
        }
    }
    public static bool B_Richie_Rich_Bronze3
    {
        get { return richie_Rich_Bronze3; }
        set
        {
            richie_Rich_Bronze3 = value;
            PreviewLabs.PlayerPrefs.SetBool(Richie_Rich_Bronze3, value);
        }
    }
    /// <summary>
    /// 成就初始化
    /// </summary>
    void Chengjiu() {
        // Each tier defaults to false, so a fresh install has everything locked. Calling this
        // again overwrites the statics from storage. Every setter has already written its key, so
        // a reload returns the values last set.
        no_Brake_Bronze = PreviewLabs.PlayerPrefs.GetBool(No_Brake_Bronze, false);
        no_Brake_Bronze2 = PreviewLabs.PlayerPrefs.GetBool(No_Brake_Bronze2, false);
        no_Brake_Bronze3 = PreviewLabs.PlayerPrefs.GetBool(No_Brake_Bronze3, false);
        around_the_World_Bronze = PreviewLabs.PlayerPrefs.GetBool(Around_the_World_Bronze, false);
        around_the_World_Bronze2 = PreviewLabs.PlayerPrefs.GetBool(Around_the_World_Bronze2, false);
        around_the_World_Bronze3 = PreviewLabs.PlayerPrefs.GetBool(Around_the_World_Bronze3, false);
        the_Champion_Bronze = PreviewLabs.PlayerPrefs.GetBool(The_Champion_Bronze, false);
        the_Champion_Bronze2 = PreviewLabs.PlayerPrefs.GetBool(The_Champion_Bronze2, false);
        the_Champion_Bronze3 = PreviewLabs.PlayerPrefs.GetBool(The_Champion_Bronze3, false);
        on_Fire_Bronze = PreviewLabs.PlayerPrefs.GetBool(On_Fire_Bronze, false);
        on_Fire_Bronze2 = PreviewLabs.PlayerPrefs.GetBool(On_Fire_Bronze2, false);
        on_Fire_Bronze3 = PreviewLabs.PlayerPrefs.GetBool(On_Fire_Bronze3, false);
        coffee_Break_Bronze = PreviewLabs.PlayerPrefs.GetBool(Coffee_Break_Bronze, false);
        coffee_Break_Bronze2 = PreviewLabs.PlayerPrefs.GetBool(Coffee_Break_Bronze2, false);
        coffee_Break_Bronze3 = PreviewLabs.PlayerPrefs.GetBool(Coffee_Break_Bronze3, false);
        undeath_Bronze = PreviewLabs.PlayerPrefs.GetBool(Undeath_Bronze, false);
        undeath_Bronze2 = PreviewLabs.PlayerPrefs.GetBool(Undeath_Bronze2, false);
        undeath_Bronze3 = PreviewLabs.PlayerPrefs.GetBool(Undeath_Bronze3, false);
        richie_Rich_Bronze = PreviewLabs.PlayerPrefs.GetBool(Richie_Rich_Bronze, false);
        richie_Rich_Bronze2 = PreviewLabs.PlayerPrefs.GetBool(Richie_Rich_Bronze2, false);
        richie_Rich_Bronze3 = PreviewLabs.PlayerPrefs.GetBool(Richie_Rich_Bronze3, false);
    }
    /// <summary>
    /// Stores whatever value it gets, including negatives. Callers keep the balance sensible.
    /// </summary>
    public int Tickets
    {
        get
        {
            return tickets;
        }
        set
        {
            tickets = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_TICKETS, tickets);
        }
    }

    /// <summary>
    /// Overwrites the stored score unconditionally. Keeping only a higher score is the caller's
    /// job.
    /// </summary>
    public int Score0
    {
        get
        {
            return score0;
        }
        set
        {
            score0 = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_TYPESCORE + 0, value);
        }
    }

    public int Score1
    {
        get
        {
            return score1;
        }
        set
        {
            score1 = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_TYPESCORE + 1, value);
        }
    }

    public int Score2
    {
        get
        {
            return score2;
        }
        set
        {
            score2 = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_TYPESCORE + 2, value);
        }
    }

    /// <summary>
    /// The only setter in this class that calls Flush after writing. Like Tickets, it accepts any
    /// int, so spending below zero would be stored as is.
    /// </summary>
    public int Coins
    {
        get
        {
            return coins;
        }
        set
        {
            coins = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_COINS, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    /// <summary>
    /// These keys are plain instance fields, not const. They still work in the constructor because
    /// of initializer order.
    /// </summary>
    private string STR_COINS = "STR_COINS";
    private string STR_TICKETS = "STR_TICKETS";
    private string STR_TYPESCORE = "STR_TYPESCORE";

    /// <summary>
    /// The first-time flags start true. Setting one false records that the first-time case has been
    /// handled.
    /// </summary>
    public bool FristCC
    {
        get
        {
            return fristCC;
        }
        set
        {
            fristCC = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_FRIST_CC, value);
        }
    }

    public bool FristHS
    {
        get
        {
            return fristHS;
        }
        set
        {
            fristHS = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_FRIST_HS, value);
        }
    }

    public bool FristCCombo
    {
        get
        {
            return fristCCombo;
        }
        set
        {
            fristCCombo = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_FRIST_CCOMBO, value);
        }
    }

    public bool FristErrorRoad
    {
        get
        {
            return fristErrorRoad;
        }
        set
        {
            fristErrorRoad = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_FRIST_ERRORROAD, value);
        }
    }

    /// <summary>
    /// Starts false until the rating prompt is marked as shown.
    /// </summary>
    public bool RateShowed
    {
        get
        {
            return rateShowed;
        }
        set
        {
            rateShowed = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_SHOW_RATE, value);
        }
    }
    /// <summary>
    /// Starts at 1 on a fresh install. This class never increments it; callers set the new count.
    /// </summary>
    public int PlayGameNum
    {
        get
        {
            return playGameNum;
        }
        set
        {
            playGameNum = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_PLAY_GAME_NUM, value);
        }
    }

    /// <summary>
    /// The constructor has already stored the launch count plus one. Setting this property replaces
    /// that stored value with the one given.
    /// </summary>
    public int OpenApplicationNum
    {
        get
        {
            return openApplicationNum;
        }
        set
        {
            openApplicationNum = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_OPEN_APPLICATION, value);

        }
    }
    /// <summary>
    /// Holds a day-of-month number. The default is the day of the first construction that found no
    /// key.
    /// </summary>
    public int Show_GiftDay
    {
        get
        {
            return show_giftday;
        }
        set
        {
            show_giftday = value;
            PreviewLabs.PlayerPrefs.SetInt(OPEN_SHOW_GIFT, value);
        }
    }

    /// <summary>
    /// Passes the value to AdsManager before updating the field and key. If that call throws,
    /// neither the cached nor the stored value changes.
    /// </summary>
    public bool RemoveAds
    {
        get
        {
            return removeAds;
        }
        set
        {
            AdsManager.SetRemoveAds(value);
            removeAds = value;
            PreviewLabs.PlayerPrefs.SetBool(REMOVE_ADS, value);
        }
    }

    /// <summary>
    /// Starts false. Set it to record the big gift.
    /// </summary>
    public bool BigGift
    {
        get
        {
            return bigGift;
        }
        set
        {
            bigGift = value;
            PreviewLabs.PlayerPrefs.SetBool(BIG_GIFT, value);
           
        }
    }
    /// <summary>
    /// Cached copies of the stored values, valid once the constructor has run.
    /// </summary>
    private int coins;
    private int tickets;
    private int score0;
    private int score1;
    private int score2;
    private int playGameNum;
    private int openApplicationNum;
    private bool fristCC;
    private bool fristHS;
    private bool fristCCombo;
    private bool fristErrorRoad;
    private bool rateShowed;
    private int show_giftday;
    private bool removeAds;
    private bool bigGift;

}
