/*
 * One car of the shipped car config: unlock type and price, and four stats (speed, brake, fuel,
 * acceleration) that are bought level by level. A row's stat arrays hold the value per level
 * (the last is Max); price[0] is the UnLockType, price[1] the unlock price and price[2 + level]
 * the coins for the next level. Levels, the lock, the ads watched and the colour are saved.
 */
using UnityEngine;

public class Car
{
    private const string STR_CAR_SPEED = "STR_CAR_SPEED";
    private const string STR_CAR_BRAKE = "STR_CAR_BRAKE";
    private const string STR_CAR_FUEL = "STR_CAR_FUEL";
    private const string STR_CAR_ACC = "STR_CAR_ACC";
    private const string STR_CAR_LOCKED = "STR_CAR_LOCKED";
    private const string STR_CAR_ADNUM = "STR_CAR_ADNUM";

    public int id;
    public string CarnName;

    private CarInfoConfigSheet info;
    private Color carColor;
    private int speedLevel;
    private int brakeLevel;
    private int fuelLevel;
    private int accLevel;
    private int adNum;
    private bool locked;

    public Car(CarInfoConfigSheet info)
    {
        this.info = info;
        id = info.carid;
        CarnName = info.carname;
        speedLevel = PreviewLabs.PlayerPrefs.GetInt(STR_CAR_SPEED + id, 0);
        brakeLevel = PreviewLabs.PlayerPrefs.GetInt(STR_CAR_BRAKE + id, 0);
        fuelLevel = PreviewLabs.PlayerPrefs.GetInt(STR_CAR_FUEL + id, 0);
        accLevel = PreviewLabs.PlayerPrefs.GetInt(STR_CAR_ACC + id, 0);
        adNum = PreviewLabs.PlayerPrefs.GetInt(STR_CAR_ADNUM + id, 0);
        // A car whose unlock price is 0 starts unlocked.
        locked = PreviewLabs.PlayerPrefs.GetBool(STR_CAR_LOCKED + id, info.price[1] > 0);
        carColor = PreviewLabs.PlayerPrefs.GetColor(CarnName, Color.white);
    }

    public UnLockType UnLockType
    {
        get
        {
            return (UnLockType)(int)info.price[0];
        }
    }

    /// <summary>
    /// Coins, dollars, or for ad cars the views still to watch.
    /// </summary>
    public float Price
    {
        get
        {
            return UnLockType == UnLockType.Ads ? info.price[1] - adNum : info.price[1];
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
            Save(STR_CAR_ADNUM, value);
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
            PreviewLabs.PlayerPrefs.SetBool(STR_CAR_LOCKED + id, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    /// <summary>
    /// The paint; setting it saves it under the car's name.
    /// </summary>
    public Color color
    {
        get
        {
            return carColor;
        }
        set
        {
            carColor = value;
            PreviewLabs.PlayerPrefs.SetColor(CarnName, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public int SpeedLevel
    {
        get
        {
            return speedLevel;
        }
        set
        {
            speedLevel = value;
            Save(STR_CAR_SPEED, value);
        }
    }

    public int BrakeLevel
    {
        get
        {
            return brakeLevel;
        }
        set
        {
            brakeLevel = value;
            Save(STR_CAR_BRAKE, value);
        }
    }

    public int FuelLevel
    {
        get
        {
            return fuelLevel;
        }
        set
        {
            fuelLevel = value;
            Save(STR_CAR_FUEL, value);
        }
    }

    public int AccLevel
    {
        get
        {
            return accLevel;
        }
        set
        {
            accLevel = value;
            Save(STR_CAR_ACC, value);
        }
    }

    /// <summary>
    /// Top speed in km/h.
    /// </summary>
    public float CurrentMaxSpeed
    {
        get
        {
            return info.carMaxSpeed[speedLevel];
        }
    }

    public int CurrentBrake
    {
        get
        {
            return info.carBrake[brakeLevel];
        }
    }

    /// <summary>
    /// Seconds of boost.
    /// </summary>
    public float CurrentFuel
    {
        get
        {
            return info.carNos[fuelLevel];
        }
    }

    public float CurrentAcc
    {
        get
        {
            return info.carAcc[accLevel];
        }
    }

    public bool SpeedMax
    {
        get
        {
            return speedLevel >= info.carMaxSpeed.Length - 1;
        }
    }

    public bool BrakeMax
    {
        get
        {
            return brakeLevel >= info.carBrake.Length - 1;
        }
    }

    public bool FuelMax
    {
        get
        {
            return fuelLevel >= info.carNos.Length - 1;
        }
    }

    public bool AccMax
    {
        get
        {
            return accLevel >= info.carAcc.Length - 1;
        }
    }

    public int NextSpeedPrice
    {
        get
        {
            return NextPrice(speedLevel);
        }
    }

    public int NextBrakePrice
    {
        get
        {
            return NextPrice(brakeLevel);
        }
    }

    public int NextFuelPrice
    {
        get
        {
            return NextPrice(fuelLevel);
        }
    }

    public int NextAccCoins
    {
        get
        {
            return NextPrice(accLevel);
        }
    }

    /// <summary>
    /// Every upgrade is paid in coins.
    /// </summary>
    public CoinDiamond NextSpeedCoinOrDiamond
    {
        get
        {
            return CoinDiamond.Coins;
        }
    }

    public CoinDiamond NextBrakeCoinsOrDiamond
    {
        get
        {
            return CoinDiamond.Coins;
        }
    }

    public CoinDiamond NextFuelCoinsOrDiamond
    {
        get
        {
            return CoinDiamond.Coins;
        }
    }

    public CoinDiamond NextAccCoinsOrPrice
    {
        get
        {
            return CoinDiamond.Coins;
        }
    }

    int NextPrice(int level)
    {
        return (int)info.price[2 + level];
    }

    void Save(string key, int value)
    {
        PreviewLabs.PlayerPrefs.SetInt(key + id, value);
        PreviewLabs.PlayerPrefs.Flush();
    }
}
