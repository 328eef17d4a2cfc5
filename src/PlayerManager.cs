/*
 * Wraps the one saved Player: coins are spent only when the balance covers them, each mode keeps
 * only its best score, and the first-time flags and purchases pass through to Player, saved at
 * once. showOpenGift offers the big gift on the first opening of each new day of the month.
 */
using UnityEngine;

public class PlayerManager : Single<PlayerManager>
{
    private Player player = new Player();

    public int Coins
    {
        get
        {
            return player.Coins;
        }
    }

    /// <summary>
    /// Spends n coins; false, and nothing spent, when the balance is too low.
    /// </summary>
    public bool SpendCoins(int n)
    {
        if (player.Coins < n)
        {
            return false;
        }
        player.Coins -= n;
        return true;
    }

    public void AddCoins(int n)
    {
        player.Coins += n;
    }

    /// <summary>
    /// The setters keep only a higher score.
    /// </summary>
    public int Score0
    {
        get
        {
            return player.Score0;
        }
        set
        {
            if (value > player.Score0)
            {
                player.Score0 = value;
                PreviewLabs.PlayerPrefs.Flush();
            }
        }
    }

    public int Score1
    {
        get
        {
            return player.Score1;
        }
        set
        {
            if (value > player.Score1)
            {
                player.Score1 = value;
                PreviewLabs.PlayerPrefs.Flush();
            }
        }
    }

    public int Score2
    {
        get
        {
            return player.Score2;
        }
        set
        {
            if (value > player.Score2)
            {
                player.Score2 = value;
                PreviewLabs.PlayerPrefs.Flush();
            }
        }
    }

    /// <summary>
    /// The best score of the three modes, sent to the leaderboard.
    /// </summary>
    public int BestScore
    {
        get
        {
            return Mathf.Max(player.Score0, Mathf.Max(player.Score1, player.Score2));
        }
    }

    public bool FristCC
    {
        get
        {
            return player.FristCC;
        }
        set
        {
            player.FristCC = value;
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public bool FristHS
    {
        get
        {
            return player.FristHS;
        }
        set
        {
            player.FristHS = value;
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public bool FristCCombo
    {
        get
        {
            return player.FristCCombo;
        }
        set
        {
            player.FristCCombo = value;
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public bool FristErrorRoad
    {
        get
        {
            return player.FristErrorRoad;
        }
        set
        {
            player.FristErrorRoad = value;
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public bool RateShowed
    {
        get
        {
            return player.RateShowed;
        }
        set
        {
            player.RateShowed = value;
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public bool BigGift
    {
        get
        {
            return player.BigGift;
        }
        set
        {
            player.BigGift = value;
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public bool RemoveAds
    {
        get
        {
            return player.RemoveAds;
        }
        set
        {
            player.RemoveAds = value;
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    /// <summary>
    /// True while the big gift is not bought and the gift was last offered on another day of the
    /// month; setting false records today.
    /// </summary>
    public bool showOpenGift
    {
        get
        {
            return !player.BigGift && player.Show_GiftDay != System.DateTime.Now.Day;
        }
        set
        {
            // Day 0 never matches a real day, so setting true offers the gift again.
            player.Show_GiftDay = value ? 0 : System.DateTime.Now.Day;
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
}
