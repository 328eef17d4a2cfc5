/// <summary>
/// Holds one finished run's statistics, converts each into coins in the constructor and sums them
/// into totalCoins. These values cannot change afterwards, while the three show flags are public
/// fields.
/// </summary>
public class OverArgs
{
    public OverArgs(ModeType modeType, int score, float distance, int miss, float highSpeedTime, float errorRoadTime)
    {
        this.modeType = modeType;
        this.score = score;
        this.distance = distance;
        this.miss = miss;
        this.highSpeedTime = highSpeedTime;
        this.errorRoadTime = errorRoadTime;
        this.scoreCoins = score / 100;
        this.distanceCoins = (int)(distance * 100);
        this.missCoins = miss * 20;
        // The cast binds before the multiply, so the time is truncated first: 3.9 s gives 3 × 10 =
        // 30.
        this.highSppedTimeCoins = (int)highSpeedTime * 10;
        this.errorRoadTimeCoins = (int)errorRoadTime * 5;
        // Example: score 2550, distance 1.234, miss 2, high speed 3.9 and error road 2.5 give 25 +
        // 123 + 40 + 30 + 10 = 228.
        this.totalCoins = this.scoreCoins + this.distanceCoins + this.missCoins + this.highSppedTimeCoins + this.errorRoadTimeCoins;
    }

    public ModeType modeType { get; private set; }

    public int score { get; private set; }
    /// <summary>
    /// 金币数量是分数的1/100倍
    /// </summary>
    public int scoreCoins { get; private set; }

    public float distance { get; private set; }
    /// <summary>
    /// 金币数量是距离的100倍
    /// </summary>
    public int distanceCoins { get; private set; }


    public int miss { get; private set; }
    /// <summary>
    /// 金币数量是miss的20倍
    /// </summary>
    public int missCoins { get; private set; }

    public float highSpeedTime { get; private set; }
    /// <summary>
    /// 金币数量是highspeed的10倍
    /// </summary>
    public int highSppedTimeCoins { get; private set; }

    public float errorRoadTime { get; private set; }
    /// <summary>
    /// 金币数量是errorroad的5倍
    /// </summary>
    public int errorRoadTimeCoins { get; private set; }

    public int totalCoins { get; private set; }

    public bool showRate = false;

    public bool showCar3 = false;

    public bool showCar7 = false;
}
