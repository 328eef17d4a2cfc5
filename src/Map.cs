/*
 * One map of the shipped map config: locktype[0] is its UnLockType and locktype[1] its price
 * (coins, ad views or dollars). The lock and the ads watched are saved; type is the mode chosen
 * for the next race.
 */
using UnityEngine;

public class Map
{
    private const string STR_MAP_LOCKED = "STR_MAP_LOCKED";
    private const string STR_MAP_ADNUM = "STR_MAP_ADNUM";

    public int Id;
    public string MapName;
    public ModeType type = ModeType.One;

    private float price;
    private int adNum;
    private bool locked;

    public Map(MapInfoConfigSheet info)
    {
        Id = info.mapid;
        MapName = info.scene_name;
        unLockType = (UnLockType)(int)info.locktype[0];
        price = info.locktype[1];
        adNum = PreviewLabs.PlayerPrefs.GetInt(STR_MAP_ADNUM + Id, 0);
        // A map whose price is 0 starts unlocked.
        locked = PreviewLabs.PlayerPrefs.GetBool(STR_MAP_LOCKED + Id, price > 0);
    }

    public UnLockType unLockType { get; private set; }

    /// <summary>
    /// Coins, dollars, or for ad maps the views still to watch.
    /// </summary>
    public float Price
    {
        get
        {
            return unLockType == UnLockType.Ads ? price - adNum : price;
        }
    }

    public int AdNum
    {
        get
        {
            return adNum;
        }
        set
        {
            adNum = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_MAP_ADNUM + Id, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public bool Locked
    {
        get
        {
            return locked;
        }
        set
        {
            locked = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_MAP_LOCKED + Id, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
}
