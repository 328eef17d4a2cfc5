// The race played through the host, then the rules it rests on.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays races through the host and checks driving, scoring, mode rules and the screens after a
/// crash, then pins down the rules behind them with table-driven cases. Race loads a Play scene for
/// a chosen map and mode, waits out the countdown and turns traffic spawning off unless asked for.
/// Cruise, Traffic and Crash then set up speed and other cars relative to the player. The Game, Car
/// and X properties read the singletons again on every access, so after a restart they see the new
/// scene's controller and car. Player and game-manager state such as coins, best scores and offer
/// counters is set before a race and read after it.
/// </summary>
public class RaceTests : HostTest
{
    static GameController Game => GameMgr.Instance.GameController;
    static LineCarControl Car => Game.lineCarControl;
    static float X => Car.transform.position.x;
    /// <summary>
    /// The throttle button name is picked by the saved ControlType: 0 gives btnThrottleG, 1 gives
    /// btnThrottleA and 2 gives btnThrottleW. Any other value throws IndexOutOfRangeException.
    /// </summary>
    static string Throttle => new[] { "btnThrottleG", "btnThrottleA", "btnThrottleW" }[SetManager.Instance.ControlType];

    // Loads the race of map in mode as the garage's Play does and runs past the countdown; the
    // first-time tips count as seen and the spawners stay off unless asked for.
    void Race(ModeType mode = ModeType.One, int map = 0, bool tips = false, bool traffic = false)
    {
        PlayerManager p = PlayerManager.Instance;
        // Without tips, the four first-time flags are cleared so that no tip pauses the clock
        // mid-test. HighSpeedScoresOvertakesComboAndTheFirstTipPauses passes tips to see the first
        // one.
        if (!tips)
            p.FristHS = p.FristCC = p.FristCCombo = p.FristErrorRoad = false;
        MapManager.Instance.currentMap = MapManager.Instance.mapList[map];
        // The mode is written onto the chosen map entry before its scene loads; map 2, for
        // example, loads Play2.
        MapManager.Instance.currentMap.type = mode;
        SceneManager.LoadScene("Play" + map);
        // The wait covers the countdown. The spawner is switched afterwards, on the controller of
        // the newly loaded scene.
        Run("wait 2.5");
        Game.spawnParent.enabled = traffic;
    }

    // A traffic car from the pool, dz metres ahead of the player car at lane x.
    static CarAI Traffic(float x, float dz, bool oncoming = false)
    {
        CarAI ai = PoolW.Instance.GetAICar();
        // BeforeGetObject places the pooled car on lane x, dz metres past the player's z. An
        // oncoming car is turned 180 degrees about y to face the player.
        ai.BeforeGetObject(Way.One, new Vector3(x, 0f, Car.transform.position.z + dz), Quaternion.Euler(0f, oncoming ? 180f : 0f, 0f));
        return ai;
    }

    // Holds the throttle at a steady kmh: the top speed is set to it.
    void Cruise(float kmh)
    {
        // Setting the top speed to the target keeps the held throttle from pushing past it. kmh /
        // 3.6 converts to metres per second, so 120 km/h starts the car at 33.3.
        Car.MaxSpeed = kmh;
        Car.speed = kmh / 3.6f;
        Run("hold " + Throttle);
    }

    // Runs into a slow car ahead in the same lane at 120 km/h.
    void Crash()
    {
        Cruise(120f);
        // The slow car sits in the player's lane, 8 m ahead and slowed to speed 10, so the
        // half-second wait ends in a collision wherever crashes count.
        Traffic(X, 8f).speed = 10f;
        Run("wait 0.5");
    }

    [Fact]
    public void RaceStartsWithTheChosenCarInItsColourAfterTheCountdown()
    {
        CarManager.Instance.currentCar.color = Color.red;
        // The taps go menu, garage, map 0, mode 0, then Play. After 5 s the countdown is still
        // running, so start is false and timeScale is 0.
        Run("tap btnPlay", "wait 3", "tap btnNext", "wait 1", "tap btnMap0", "tap btnNext", "wait 1", "tap btnType0", "tap btnPlay", "wait 5");
        Assert.Equal("Play0", SceneManager.GetActiveScene().name);
        Assert.False(Game.start);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Engine.Find("PauseAni"));
        // Two more seconds finish the countdown: start is set and timeScale returns to 1.
        Run("wait 2");
        Assert.True(Game.start);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Car0(Clone)", Car.name);
        Assert.Equal(Color.red, Car.GetComponent<PlayShare>().bodyMaterial.color);
        string s = Run("show");
        // The HUD opens at 28 km/h in gear 1 with no score or distance. Mode One shows no txtTime,
        // while timer races do.
        foreach (string shown in new[] { "txtCurrentSpeed: 28", "txtCurrentGear: 1", "txtScore: 0", "txtDistance: 0.0", "button btnPause" })
            Assert.Contains(shown, s);
        Assert.DoesNotContain("txtTime", s);
    }

    [Theory]
    [InlineData(0, "TiltControl", "tilt 0.3")]
    [InlineData(1, "ArrowControl", "hold btnSteerRight")]
    [InlineData(2, "WheelControl", "drag SteeringWheel 200 0")]
    public void SteersWithTheSavedControlType(int control, string group, string steer)
    {
        SetManager.Instance.ControlType = control;
        Race();
        Assert.NotNull(Engine.Find(group));
        // Three seconds of throttle come first, and the last assert checks the car is still above
        // its starting 28 km/h after steering.
        Run("hold " + Throttle, "wait 3");
        float x = X;
        Run(steer, "wait 0.3");
        // Each steering input must move the car more than 0.5 m to the right within 0.3 s.
        Assert.True(X > x + 0.5f, "steered right: " + X);
        Assert.True(Car.CurrentSpeed > 28f);
    }

    [Fact]
    public void ThrottleGearsBrakeSkidsCameraAndHorn()
    {
        Race();
        // Precision 1 compares both values rounded to one decimal.
        Assert.Equal(28f, Car.CurrentSpeed, 1);
        Run("hold btnThrottleG", "wait 30");
        // Thirty seconds of throttle reach the top speed in gear 4. Braking then lights the rear
        // lamp, starts both skids and the skid sound, and takes more than 5 km/h off.
        Assert.Equal(Car.MaxSpeed, Car.CurrentSpeed, 1);
        Assert.Contains("text txtCurrentGear: 4", Run("show"));
        Run("release btnThrottleG", "hold btnBrakeG", "wait 0.5");
        Assert.True(Car.rearLight.activeSelf);
        Assert.True(Car.leftSkid.skiding && Car.rightSkid.skiding);
        Assert.True(Object.FindObjectOfType<Skidmarks>().audio.isPlaying);
        Assert.True(Car.CurrentSpeed < Car.MaxSpeed - 5f);
        Run("release btnBrakeG", "tap btnCamera", "wait 0.1");
        Assert.Equal(1, Game.currentCameraParentIndex);
        // The first camera tap moves the container under cameraFollow2, at index 1, and the second
        // tap returns to index 0.
        Assert.Equal(Car.cameraFollow2, Car.cameraContnier.parent);
        Run("tap btnCamera", "tap btnHorn");
        Assert.Equal(0, Game.currentCameraParentIndex);
        // The horn button toggles the front light: on after the first tap, off after the second.
        Assert.True(Car.fontLight.activeSelf);
        Run("tap btnHorn");
        Assert.False(Car.fontLight.activeSelf);
        // Eight seconds of braking bring the gear back down to 1.
        Run("hold btnBrakeG", "wait 8");
        Assert.Contains("text txtCurrentGear: 1", Run("show"));
    }

    [Fact]
    public void CameraButtonFromTheSavedFourthViewGoesBackToTheFirst()
    {
        SetManager.Instance.CameraType = 3;
        Race();
        // Saved view 3 is cameraFollow3. The next press wraps to index 0 and cameraFollow1 instead
        // of going past the last view.
        Assert.Equal(Car.cameraFollow3, Game.tran);
        Run("tap btnCamera");
        Assert.Equal(0, Game.currentCameraParentIndex);
        Assert.Equal(Car.cameraFollow1, Game.tran);
    }

    [Fact]
    public void MotorbikeCameraRollEasesBackWithoutSwinging()
    {
        Race();
        Car.isMoto = true;
        Run("hold btnThrottleG", "tilt 0.5");
        // localEulerAngles.z lies between 0 and 360, so a small roll the other way reads just
        // under 360. Every sample over one second must stay within 10 degrees of level.
        for (int i = 0; i < 10; i++)
        {
            float roll = Car.cameraTransform.localEulerAngles.z;
            Assert.True(roll < 10f || roll > 350f, "roll " + roll);
            Run("wait 0.1");
        }
    }

    [Fact]
    public void BoostRaisesTheTopSpeedWhileFuelBurnsThenRefills()
    {
        Race();
        Run("hold btnThrottleG", "wait 15");
        float max = Car.MaxSpeed, fuel = Car.Fuel;
        // After 15 s the car is at its top speed. Holding boost for 1 s adds 20 to it, lights the
        // flame, takes the car past the old top speed and burns more than 0.9 fuel.
        Run("hold btnFull", "wait 1");
        Assert.Equal(max + 20f, Car.MaxSpeed);
        Assert.True(Car.flame.activeSelf);
        Assert.True(Car.CurrentSpeed > max);
        Assert.True(Car.Fuel < fuel - 0.9f);
        float burnt = Car.Fuel;
        Run("release btnFull", "wait 5");
        Assert.Equal(max, Car.MaxSpeed);
        Assert.False(Car.flame.activeSelf);
        // Five seconds without boost restore the top speed and refill 0.45 to 0.55 fuel, about 0.1
        // per second.
        Assert.InRange(Car.Fuel, burnt + 0.45f, burnt + 0.55f);
    }

    [Fact]
    public void HighSpeedScoresOvertakesComboAndTheFirstTipPauses()
    {
        Race(tips: true);
        Cruise(120f);
        Run("wait 0.5");
        // The first high-speed pass brings up its tip, which freezes the clock until btnClose is
        // tapped. The clock runs again 2.5 s after closing.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("text txtTip: HIGH SPEED", Run("show"));
        Run("tap btnClose", "wait 2.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Engine.Find("txtTip"));
        // The overtake and combo tips are marked as seen, so the overtakes below score without
        // another pause.
        PlayerManager.Instance.FristCC = PlayerManager.Instance.FristCCombo = false;
        float score = Game.score;
        // A car 3.5 m to the right and 2 m ahead is passed within a second. That gives one miss, a
        // right-side X200 label, combo X2 and a score rise of 240 to 260.
        Traffic(X + 3.5f, 2f);
        string s = Run("wait 1", "show");
        Assert.Contains("text txtHighSpeed: ", s);
        Assert.Contains("text RightScoreAni: X200", s);
        Assert.Contains("text txtCombo: X2", s);
        Assert.Equal(1, Game.miss);
        Assert.InRange(Game.score - score, 240f, 260f);
        Traffic(X - 3.5f, 2f);
        // A second pass on the left inside the combo window pays X300.
        Assert.Contains("text LeftScoreAni: X300", Run("wait 1", "show"));
    }

    [Fact]
    public void TrafficSpawnsInLanesAheadLeavesBehindAndTheRoadLoops()
    {
        Race(ModeType.No, traffic: true);
        Cruise(160f);
        float[] lanes = RoadSetting.Instance.roadWay;
        int seen = 0;
        for (int i = 0; i < 20; i++)
        {
            Run("wait 1");
            // There are never more than five active pooled cars. Each sits exactly on a roadWay
            // lane x and is never more than 30 m behind the player.
            Assert.InRange(PoolW.Instance.caraiActive.Count, 0, 5);
            foreach (CarAI ai in PoolW.Instance.caraiActive)
            {
                Assert.Contains(ai.transform.position.x, lanes);
                Assert.True(ai.transform.position.z > Car.transform.position.z - 30f);
                seen++;
            }
        }
        Assert.True(seen > 20);
        float z = Car.transform.position.z;
        // At 160 km/h, or 44.4 m/s, twenty seconds cover about 889 m, so z must pass 800 and at
        // least two road pieces must still lie ahead of the car.
        Assert.True(z > 800f);
        int ahead = 0;
        foreach (GameObject road in RoadSetting.Instance.roads)
            if (road.transform.position.z > z)
                ahead++;
        Assert.True(ahead >= 2);

        // At x 7 the loop sound plays, and back at the middle it stops.
        Car.transform.position = new Vector3(7f, 0f, z);
        Run("wait 0.1");
        Assert.True(SoundManager.Instance.loopAudioSource.isPlaying);
        Car.transform.position = new Vector3(0f, 0f, z);
        Run("wait 0.1");
        Assert.False(SoundManager.Instance.loopAudioSource.isPlaying);
    }

    [Fact]
    public void EachModeKeepsItsOwnCount()
    {
        Race(ModeType.Two, 2);
        // In mode Two on map 2, one second left of the middle shows 1.0 s of wrong-side time.
        Car.transform.position = new Vector3(-3f, 0f, Car.transform.position.z);
        Assert.Contains("text txtErrorRoadTime: 1.0", Run("wait 1", "show"));

        Race(ModeType.Timer, 1);
        // Timer mode starts at 60. A pickup 3 m ahead adds more than 2 s net of the 1.5 s wait,
        // and it is deactivated once taken.
        Assert.Contains("text txtTime: 60", Run("show"));
        GameObject pickup = Object.FindObjectOfType<SpawnTime>().go;
        pickup.transform.position = Car.transform.position + Vector3.forward * 3f;
        pickup.SetActive(true);
        int time = Game.time;
        string s = Run("wait 1.5", "show");
        Assert.Contains("text txtTime: " + Game.time, s);
        Assert.True(Game.time > time + 2);
        Assert.False(pickup.activeSelf);

        Race(ModeType.No, 3);
        Crash();
        // Mode No never ends on a crash, so no OverPanel appears.
        Assert.False(GameMgr.Instance.over);
        Assert.Null(Engine.Find("OverPanel"));
    }

    [Fact]
    public void CrashShowsTheResultsAddsTheCoinsThenTheGameOverScreen()
    {
        Race();
        // Twelve seconds of throttle give the run some score and distance before the crash.
        Run("hold btnThrottleG", "wait 12");
        int coins = PlayerManager.Instance.Coins;
        Crash();
        Assert.True(GameMgr.Instance.over);
        Assert.True(Car.simpleColorCorrection.enabled);
        int score = (int)Game.score;
        Assert.Equal(score, PlayerManager.Instance.Score0);
        // OverArgs rebuilt from the run's values gives the coin total the results screen must
        // show. The score is also saved as Score0 for mode One.
        OverArgs args = new OverArgs(ModeType.One, score, Game.distance, Game.miss, Game.highSpeedAll, 0f);
        string s = Run("show");
        Assert.Contains("text txtScore: " + score, s);
        Assert.Contains("text txtTotalCoins: " + args.totalCoins, s);
        Assert.DoesNotContain("txtErrorRoadTime", s);
        Assert.DoesNotContain("button", s);
        // Coins are unchanged at first and are paid after 2 s, when the score and achievement are
        // sent. The results show no buttons until then.
        Assert.Equal(coins, PlayerManager.Instance.Coins);
        s = Run("wait 2");
        Assert.Equal(coins + args.totalCoins, PlayerManager.Instance.Coins);
        Assert.Contains("SDK: score " + score + " sent", s);
        Assert.Contains("SDK: achievement unlocked YOUR_ACHIEVEMENT_ID_1", s);
        Assert.Contains("button btnFree", Run("show"));
        // Four seconds later btnFree is gone and restart and menu are offered. Each of the four
        // buttons then reaches its SDK call.
        s = Run("wait 4", "show");
        Assert.Contains("button btnRestart", s);
        Assert.Contains("button btnMenu", s);
        Assert.DoesNotContain("button btnFree", s);
        s = Run("tap btnRank", "tap btnLevel", "tap btnShare", "tap btnRateGame");
        foreach (string sdk in new[] { "leaderboards shown", "achievements shown", "share sheet opened", "store rating page opened" })
            Assert.Contains("SDK: " + sdk, s);
    }

    [Fact]
    public void ReviveWithAnAdResumesAfterTheCountdownWithTheScoreKept()
    {
        Race();
        Game.score = 1234f;
        Crash();
        // btnFree is tapped 2.5 s after the crash, while it is still offered. The rewarded ad
        // revives the run into a paused countdown.
        Assert.Contains("SDK: rewarded ad completed", Run("wait 2.5", "tap btnFree"));
        Assert.False(GameMgr.Instance.over);
        Assert.Equal(0f, Time.timeScale);
        Run("wait 2.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.score >= 1234f);
        string s = Run("show");
        Assert.Contains("button btnPause", s);
        Assert.DoesNotContain("txtTotalCoins", s);
        Crash();
        // After the revive, a second crash must leave the body's local z between -10 and 0.
        Assert.InRange(Car.Body.localPosition.z, -10f, 0f);
    }

    [Theory]
    [InlineData("btnRestart", "Play0")]
    [InlineData("btnMenu", "Garage")]
    public void ResultsRestartOrGoBackToTheGarage(string button, string scene)
    {
        Race();
        GameController first = Game;
        Crash();
        // Six seconds bring up restart and menu. Restarting must create a new controller with
        // start set and score 0.
        Run("wait 6", "tap " + button, "wait 3");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        if (scene == "Play0")
            Assert.True(Game != first && Game.start && Game.score == 0f);
    }

    [Fact]
    public void PauseShowsTheRunAndChangesSettingsLive()
    {
        Race();
        Run("hold btnThrottleG", "wait 8", "tap btnPause");
        Assert.Equal(0f, Time.timeScale);
        string s = Run("show");
        // The pause panel shows high-speed time ending in SEC and distance ending in KM, each with
        // one decimal, plus the miss count.
        Assert.Matches(@"text txtHightSpeed: \d+\.\dSEC", s);
        Assert.Matches(@"text txtDistance: \d+\.\dKM", s);
        Assert.Contains("text txtMiss: 0", s);
        Assert.Contains("SDK: leaderboards shown", Run("tap btnRank"));
        Assert.Contains("SDK: achievements shown", Run("tap btnShowSet", "tap btnLevel"));
        // Picking camera 1 and control 1 and toggling mirrors and sound take effect on the paused
        // race. Control 1 shows ArrowControl once the race resumes.
        Run("pick dropCamera 1", "pick dropControl 1", "tap btnMirrors", "tap btnSound");
        Assert.Equal(Car.cameraFollow2, Game.tran);
        Assert.False(Car.backCamera.activeSelf);
        Assert.True(SetManager.Instance.SoundMute);
        Run("tap btnCloseSet", "tap btnResume", "wait 2.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Engine.Find("ArrowControl"));
        Assert.Null(Engine.Find("TiltControl"));
        // Losing focus pauses the race again and shows the pause panel. Restarting from there
        // keeps camera choice 1.
        Run("focus");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Engine.Find("PausePanel"));
        Run("tap btnRestart", "wait 3");
        Assert.Equal(0f, Game.score);
        Assert.Equal(1, SetManager.Instance.CameraType);
        // Quit from the pause panel goes back to the Garage.
        Run("tap btnPause", "tap btnQuit", "wait 1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FocusLostDuringTheResumeCountdownKeepsThePause()
    {
        Race();
        // Focus is lost 0.5 s into the resume countdown. Three seconds later the race is still
        // paused with the panel showing, and only a new resume restarts the clock.
        Run("tap btnPause", "tap btnResume", "wait 0.5", "focus", "wait 3");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Engine.Find("PausePanel"));
        Run("tap btnResume", "wait 2.5");
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData("btnRate", true, "SDK: store rating page opened")]
    [InlineData("btnCanel", false, "")]
    public void RatePanelAfterThreeGoodRuns(string button, bool rated, string printed)
    {
        // With two good runs counted, this run scoring 2500 is the third and brings up the rate
        // panel. The trailing newline in the assert keeps btnRateGame from matching.
        GameMgr.Instance.showOverRateNum = 2;
        Race();
        Game.score = 2500f;
        Crash();
        Assert.Contains("button btnRate\n", Run("wait 6", "show"));
        Assert.Contains(printed, Run("tap " + button, "wait 0.1"));
        Assert.Null(Engine.Find("RatePanel(Clone)"));
        // Either button closes the panel, but only btnRate opens the store page and sets
        // RateShowed.
        Assert.Equal(rated, PlayerManager.Instance.RateShowed);
    }

    [Fact]
    public void CarOfferAfterTwoShortRunsBuysByAdsOrMoneyOrCancels()
    {
        // A previous run of 20 s makes this short crash the second short run, so the car offer
        // appears.
        GameMgr.Instance.lastGameTime = 20f;
        Race();
        Crash();
        // Car 3 costs five ads. Each tap counts one ad watched, and the fifth unlocks the car and
        // closes the offer.
        Assert.Contains("text carPrice: x 5", Run("wait 6", "show"));
        Assert.Contains("text carPrice: x 4", Run("tap btnBuy", "show"));
        Car car3 = CarManager.Instance.cars[3];
        Assert.Equal(1, car3.AdNum);
        Run("tap btnBuy", "tap btnBuy", "tap btnBuy", "tap btnBuy");
        Assert.False(car3.Locked);
        Assert.Null(Engine.Find("CarOffer3(Clone)"));

        Run("tap btnRestart", "wait 3");
        Crash();
        // With car 3 now unlocked, the next offer is car 7 for money. An unpaid billing answer
        // leaves it locked, and cancel closes the offer.
        Assert.Contains("text carPrice: $2.99", Run("wait 6", "show"));
        Assert.Contains("SDK: billing answered unpaid for Blaze", Run("tap btnBuy"));
        Assert.True(CarManager.Instance.cars[7].Locked);
        Run("tap btnCanel", "wait 0.1");
        Assert.Null(Engine.Find("CarOffer7(Clone)"));
    }

    [Theory]
    [InlineData(50f, 0f, false)]
    [InlineData(80f, 30f, false)]
    [InlineData(120f, 50f, true)]
    public void SpeedScoresPerSecondAndTheHighSpeedStreakShows(float kmh, float perSecond, bool streak)
    {
        Race();
        Cruise(kmh);
        float score = Game.score;
        Run("wait 2");
        Assert.Equal(kmh, Car.CurrentSpeed, 1);
        // The expected gain is perSecond * 61 / 30, for example 50 * 61 / 30 = 101.67, and
        // precision 0 compares both values as whole numbers. 50 km/h scores nothing, 80 scores
        // without a streak, and only 120 shows the streak and adds 2 s to highSpeedAll.
        Assert.Equal(perSecond * 61 / 30, Game.score - score, 0);
        Assert.Equal(streak, Engine.Find("imgHighSpeed") != null);
        Assert.Equal(streak ? 2f : 0f, Game.highSpeedAll, 0);
    }

    [Theory]
    [InlineData(120f, 1f, 300, 3)]
    [InlineData(120f, 3.5f, 200, 2)]
    [InlineData(90f, 1f, 0, 1)]
    public void OvertakesScoreAtHighSpeedWithinTheComboWindow(float kmh, float gap, int second, int combo)
    {
        Race();
        Cruise(kmh);
        // A first overtake opens the combo. The second, gap seconds later, pays 300 at 1 s with
        // combo 3 and 200 at 3.5 s with combo 2. At 90 km/h it pays nothing and the combo stays at
        // 1.
        Game.OverTake(true);
        Run("wait " + gap);
        float score = Game.score;
        Game.OverTake(false);
        Assert.Equal(second, Game.score - score, 0);
        Assert.Equal(combo, Game.overtakeComboCount);
    }

    [Theory]
    [InlineData(ModeType.Two, -3f, 2f)]
    [InlineData(ModeType.Two, 0f, 0f)]
    [InlineData(ModeType.One, -3f, 0f)]
    public void WrongSideTimeCountsOnlyInModeTwoLeftOfTheMiddle(ModeType mode, float x, float seconds)
    {
        // Two seconds at x -3 count 2 s of wrong-side time only in mode Two. The middle of the
        // road and mode One count none, and the warning image follows the count.
        Race(mode);
        Car.transform.position = new Vector3(x, 0f, Car.transform.position.z);
        Run("wait 2");
        Assert.Equal(seconds, Game.onErrorRoadAllTime, 1);
        Assert.Equal(seconds, Game.onErrorRoadOnceTime, 1);
        Assert.Equal(seconds > 0f, Engine.Find("imgErrorRoad") != null);
    }

    [Fact]
    public void TimerCountsDownAddsFiveSecondsPerPickupAndSavesTheScoreAtZero()
    {
        Race(ModeType.Timer);
        int time = Game.time;
        Run("wait 3");
        // Three seconds take 2 or 3 off the clock. The pickup then adds five seconds, so after the
        // 1.1 s wait the clock is up by 4 or 5.
        Assert.InRange(Game.time, time - 3, time - 2);
        time = Game.time;
        GameObject pickup = Object.FindObjectOfType<SpawnTime>().go;
        pickup.transform.position = Car.transform.position;
        pickup.SetActive(true);
        Run("wait 1.1");
        Assert.InRange(Game.time, time + 4, time + 5);
        Game.score = 777f;
        // With one second left, the run ends within the next wait: Score2 takes 777, the run is
        // over, and both the clock and its label read 0.
        Game.time = 1;
        Run("wait 1.1");
        Assert.Equal(777, PlayerManager.Instance.Score2);
        Assert.True(GameMgr.Instance.over);
        Assert.Contains("text txtTotalCoins", Run("show"));
        Assert.Contains("button btnRestart", Run("wait 6", "show"));
        Assert.Equal(0, Game.time);
        Assert.Equal("0", PanelBase<GameInfoViewPresenter>.Instance.txtTime.text);
    }

    [Theory]
    [InlineData(ModeType.One, 120f, 10f, false, true)]
    [InlineData(ModeType.One, 40f, 5f, true, true)]
    [InlineData(ModeType.One, 40f, 5f, false, false)]
    [InlineData(ModeType.No, 120f, 10f, false, false)]
    public void CrashOnlyFastIntoTheBackOrHeadOnAndNeverInModeNo(ModeType mode, float kmh, float aiSpeed, bool oncoming, bool over)
    {
        Race(mode);
        Cruise(kmh);
        // In mode One, 120 km/h into a slow car ends the run and 40 km/h into an oncoming car ends
        // it too. 40 km/h into a car ahead only bumps and slows the player, and mode No never
        // ends.
        Traffic(X, 8f, oncoming).speed = aiSpeed;
        Run("wait 0.8");
        Assert.Equal(over, GameMgr.Instance.over);
        if (!over && mode == ModeType.One)
            Assert.True(Car.CurrentSpeed < kmh, "a bump slows the car");
    }

    [Theory]
    [InlineData(2550, 1.234f, 2, 3.9f, 2.5f, 228)]
    [InlineData(199, 0.5f, 3, 12.5f, 0.99f, 231)]
    public void ResultsPayCoinsPerLine(int score, float km, int miss, float high, float wrong, int total)
    {
        // Mode Two results with these score, distance, miss, high-speed and wrong-side values pay
        // 228 and 231 coins.
        Assert.Equal(total, new OverArgs(ModeType.Two, score, km, miss, high, wrong).totalCoins);
    }

    [Theory]
    [InlineData(ModeType.One, 5000, 3000, false)]
    [InlineData(ModeType.Two, 1000, 3000, true)]
    [InlineData(ModeType.Timer, 1000, 3000, true)]
    public void EachModeKeepsItsBestScore(ModeType mode, int best, int run, bool replaced)
    {
        PlayerManager p = PlayerManager.Instance;
        int[] before = { p.Score0, p.Score1, p.Score2 };
        // The index (int)mode maps One, Two and Timer onto Score0, Score1 and Score2. Only the
        // played mode's slot may change, and only when the run beats it.
        before[(int)mode] = best;
        p.Score0 = before[0];
        p.Score1 = before[1];
        p.Score2 = before[2];
        Race(mode);
        Game.score = run;
        Crash();
        int[] after = { p.Score0, p.Score1, p.Score2 };
        for (int i = 0; i < 3; i++)
            Assert.Equal(i == (int)mode && replaced ? (int)Game.score : before[i], after[i]);
    }

    [Theory]
    [InlineData(20f, 10f, 0, 0f, true, "CarOffer3")]
    [InlineData(20f, 10f, 0, 0f, false, "CarOffer7")]
    [InlineData(40f, 10f, 0, 0f, true, null)]
    [InlineData(0f, 10f, 0, 0f, true, null)]
    [InlineData(20f, 40f, 0, 0f, true, null)]
    [InlineData(0f, 10f, 2, 2500f, true, "RatePanel")]
    [InlineData(0f, 50f, 2, 0f, true, "RatePanel")]
    [InlineData(0f, 10f, 1, 2500f, true, null)]
    [InlineData(20f, 10f, 2, 2500f, true, "RatePanel")]
    public void RatePromptAndCarOfferConditions(float lastRun, float run, int goodRuns, float score, bool car3Locked, string offer)
    {
        // A short previous run plus a short run with car 3 locked gives CarOffer3, and with car 3
        // unlocked it gives CarOffer7. A previous run of 40 s or 0 s, or a 40 s run, gives no
        // offer. Two good runs with a 2500 score, or with a 50 s run, show RatePanel even where a
        // car offer would come. One good run does not.
        GameMgr.Instance.lastGameTime = lastRun;
        GameMgr.Instance.showOverRateNum = goodRuns;
        CarManager.Instance.cars[3].Locked = car3Locked;
        Race();
        Run("wait " + run);
        Game.score = score;
        Crash();
        Run("wait 6");
        foreach (string o in new[] { "CarOffer3", "CarOffer7", "RatePanel" })
            Assert.Equal(o == offer, Engine.Find(o + "(Clone)") != null);
    }
}
