// The menu, the garage, the map and the mode played through the host, then the rules they rest on.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuGarageTests : HostTest
{
    /// <summary>
    /// Both read live game state, so assertions can check what the taps changed and not only what
    /// was printed.
    /// </summary>
    static Car Current => CarManager.Instance.currentCar;
    static int Coins => PlayerManager.Instance.Coins;

    // Opens the garage with n more coins.
    string Garage(int coins = 0)
    {
        // Coins are added on the menu before btnPlay is tapped; the one-second wait matches what
        // PlayShowsTheCoverAndLoadsTheGarage needs for the Garage scene to load.
        PlayerManager.Instance.AddCoins(coins);
        return Run("tap btnPlay", "wait 1");
    }

    [Fact]
    public void StartShowsTheMenu()
    {
        // The constructor has already booted once; booting again with Console.Out captured is how
        // the SDK's start message is seen.
        StringWriter printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try
        {
            Program.Boot(dir);
        }
        finally
        {
            // Restored even if Boot throws, so later output is not swallowed by the StringWriter.
            Console.SetOut(console);
        }
        Assert.Contains("SDK: game start", printed.ToString());
        string s = Run("show");
        Assert.Contains("scene Start", s);
        // The trailing newline makes the match exact, so a longer button name that starts the same
        // would not pass.
        Assert.Contains("button btnPlay\n", s);
        Assert.Contains("button btnMore\n", s);
        Assert.Contains("button btnExit\n", s);
    }

    [Fact]
    public void PlayShowsTheCoverAndLoadsTheGarage()
    {
        Run("tap btnPlay");
        // Checked before any wait: the cover is up and the play button is gone at once, while the
        // Garage scene only shows after a second.
        Assert.NotNull(Engine.Find("Cover"));
        Assert.Null(Engine.Find("btnPlay"));
        Assert.Contains("scene Garage", Run("wait 1", "show"));
    }

    [Fact]
    public void MoreOpensTheSharePanelWithoutYesNo()
    {
        string s = Run("tap btnMore", "show");
        Assert.Contains("text txtTitle: MORE", s);
        Assert.DoesNotContain("btnYes", s);
        Assert.DoesNotContain("txtTitle", Run("tap btnClose", "show"));
    }

    [Fact]
    public void ExitAsksQuitNoHidesYesEnds()
    {
        string s = Run("tap btnExit", "show");
        Assert.Contains("text txtTitle: QUIT", s);
        Assert.Contains("button btnYes", s);
        Assert.DoesNotContain("txtTitle", Run("tap btnNo", "show"));
        // Only Yes requests quitting; No and the first Exit tap leave the flag false.
        Assert.False(Engine.QuitRequested);
        Run("tap btnExit", "tap btnYes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CheckInClaimsOnceADay()
    {
        // On a fresh save, day 1 is claimable, day 2 shows LOCKED and nothing is claimed yet.
        string s = Run("tap btnCheckIn", "wait 1", "show");
        Assert.Contains("text txtDay1: DAY 1", s);
        Assert.DoesNotContain("txtLocked1", s);
        Assert.Contains("text txtLocked2: LOCKED", s);
        Assert.DoesNotContain("CLAIMED", s);
        s = Run("tap btnSign", "show");
        Assert.DoesNotContain("txtDay1", s);
        // Signing stores the claim count and today's day of the month, the same keys the next
        // theory writes itself.
        Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("SIGNNUM"));
        Assert.Equal(DateTime.Now.Day, UnityEngine.PlayerPrefs.GetInt("Day_STR"));
        // Reopened on the same day, day 1 is marked claimed and no sign button is offered.
        s = Run("tap btnCheckIn", "wait 2", "show");
        Assert.Contains("text txtClaimed1: CLAIMED", s);
        Assert.Contains("text txtLocked2: LOCKED", s);
        Assert.DoesNotContain("btnSign", s);
        Assert.DoesNotContain("txtDay1", Run("tap btnClose", "show"));
    }

    [Theory]
    [InlineData(1, 1, true)]
    [InlineData(6, 2, true)]
    [InlineData(3, 0, false)]
    [InlineData(7, 1, false)]
    public void CheckInOpensOnAnotherDayUntilSeven(int count, int daysAgo, bool open)
    {
        // The stored keys give the moment of the last claim, and Reboot makes the game read them
        // as a new run would. One claim a day ago and six claims two days ago both reopen signing.
        // Three claims earlier today must wait, and seven claims a day ago stay closed because
        // every day is taken.
        DateTime last = DateTime.Now.AddDays(-daysAgo);
        UnityEngine.PlayerPrefs.SetInt("SIGNNUM", count);
        UnityEngine.PlayerPrefs.SetInt("Year_STR", last.Year);
        UnityEngine.PlayerPrefs.SetInt("Month_STR", last.Month);
        UnityEngine.PlayerPrefs.SetInt("Day_STR", last.Day);
        UnityEngine.PlayerPrefs.SetInt("Hour_STR", last.Hour);
        UnityEngine.PlayerPrefs.SetInt("Minute_STR", last.Minute);
        UnityEngine.PlayerPrefs.SetInt("Second_STR", last.Second);
        Reboot();
        string s = Run("tap btnCheckIn", "wait 2", "show");
        Assert.Equal(open, s.Contains("button btnSign"));
        Assert.Contains("text txtClaimed" + count + ": CLAIMED", s);
        // The next day shows LOCKED only while signing is closed and a next day exists. Count 3
        // today shows txtLocked4, count 7 has no eighth day, and with count 1 open, day 2 is
        // claimable rather than locked.
        Assert.Equal(count < 7 && !open, s.Contains("txtLocked" + (count + 1)));
        if (open)
        {
            Run("tap btnSign");
            Assert.Equal(count + 1, UnityEngine.PlayerPrefs.GetInt("SIGNNUM"));
        }
    }

    [Fact]
    public void PromoShowsAtMostThreeTimes()
    {
        // This is the first of three showings; the icon shown is the one at the current index of
        // the icon list.
        Assert.Contains("button btnGame3", Run("tap btnPromo", "show"));
        PopularizeViewPresenter promo = PopularizeViewPresenter.Instance;
        Assert.Same(promo.icons[promo.index], promo.TGIcon.sprite);
        Assert.DoesNotContain("btnGame3", Run("tap btnClose", "show"));
        // These are showings two and three, so the fourth at the next line opens no promo.
        Run("tap btnPromo", "tap btnClose", "tap btnPromo", "tap btnClose");
        Assert.DoesNotContain("btnGame3", Run("tap btnPromo", "show"));
    }

    [Fact]
    public void BrowseShowsEachCarAndThePaletteHidesBrowsing()
    {
        Garage();
        string s = Run("tap btnNextCar", "show");
        // One tap forward from car 0 gives car 1: it is locked, shows speed 150 and a next speed
        // upgrade of 1500, and offers no btnNext out of the garage.
        Assert.Equal(1, Current.id);
        Assert.Contains("text txtSpeed: 150", s);
        Assert.Contains("text txtSpeedUpCoins: 1500", s);
        Assert.Contains("text txtLocked: LOCKED", s);
        Assert.DoesNotContain("button btnNext\n", s);
        Assert.Equal(0.75f, CarsViewPresenter.Instance.imgSpeed.fillAmount, 3);
        // Two taps back from car 1 pass car 0 and wrap to car 7, and one tap forward from 7 wraps
        // to 0, so browsing runs in a ring.
        Run("tap btnPreCar", "tap btnPreCar");
        Assert.Equal(7, Current.id);
        s = Run("tap btnNextCar", "tap btnColor", "show");
        Assert.Equal(0, Current.id);
        // Opening the palette on unlocked car 0 shows the colours and hides both browse buttons.
        Assert.Contains("button btnRed", s);
        Assert.DoesNotContain("btnNextCar", s);
        Assert.DoesNotContain("btnPreCar", s);
    }

    [Theory]
    [InlineData(0, null)]
    [InlineData(1, "text txtCarCoinC: 20000")]
    [InlineData(3, "text txtCarCoinA: 5")]
    [InlineData(7, "text txtCarCoinM: 2.99")]
    public void EachCarShowsItsUnlockPriceByType(int id, string price)
    {
        // Car 0 is unlocked. The tests below buy car 1 with coins, car 3 with ads and car 7
        // through billing, matching the C, A and M price texts here.
        Garage();
        string s = Run("show");
        for (int i = 0; i < id; i++)
            s = Run("tap btnNextCar", "show");
        Assert.Equal(price != null, s.Contains("txtLocked: LOCKED"));
        Assert.Equal(price == null, s.Contains("button btnNext\n"));
        // Splitting on the prefix counts its appearances: one price text gives two pieces, so 1,
        // and none gives one piece, so 0.
        Assert.Equal(price == null ? 0 : 1, s.Split("txtCarCoin").Length - 1);
        if (price != null)
            Assert.Contains(price, s);
    }

    [Theory]
    [InlineData(20000, false)]
    [InlineData(19999, true)]
    public void BuyACarWithCoins(int coins, bool locked)
    {
        // Exactly 20000 buys car 1 and leaves 0 coins. With 19999 the purchase is refused, the
        // coins are kept and the message popup shows.
        Garage(coins);
        string s = Run("tap btnNextCar", "tap btnBuyCar", "wait 1", "show");
        Assert.Equal(locked, Current.Locked);
        Assert.Equal(locked ? coins : 0, Coins);
        Assert.Equal(locked, s.Contains("text txtMessageTanKuang"));
        Assert.Equal(!locked, s.Contains("button btnNext\n"));
        if (locked)
        {
            Run("tap btnFree");
            // The popup's free button adds 3000, so 19999 becomes 22999.
            Assert.Equal(coins + 3000, Coins);
            Assert.DoesNotContain("txtMessageTanKuang", Run("tap btnCanel", "show"));
        }
    }

    [Fact]
    public void EachAdCountsTheCarsPriceDown()
    {
        Garage();
        Run("tap btnNextCar", "tap btnNextCar", "tap btnNextCar");
        Assert.Equal(UnLockType.Ads, Current.UnLockType);
        // Each buy tap counts one ad: the 5 falls to 4 after the first tap and to 1 after four
        // taps, and the fifth tap unlocks the car.
        Assert.Contains("text txtCarCoinA: 4", Run("tap btnBuyCar", "show"));
        Run("tap btnBuyCar", "tap btnBuyCar", "tap btnBuyCar");
        Assert.True(Current.Locked);
        Run("tap btnBuyCar");
        Assert.False(Current.Locked);
        Assert.Contains("button btnNext\n", Run("wait 1", "show"));
    }

    [Fact]
    public void MoneyCarStaysLockedUntilPaid()
    {
        Garage();
        // One tap back from car 0 wraps to car 7, which is paid with money; the billing answer is
        // unpaid, so the car stays locked.
        string s = Run("tap btnPreCar", "tap btnBuyCar");
        Assert.Contains("SDK: billing answered unpaid for Blaze", s);
        Assert.True(Current.Locked);
        // Only Pay, which reports the purchase under the car's name, unlocks it.
        GameInterface.gameInterface.Pay(Current.CarnName);
        Assert.False(Current.Locked);
    }

    [Theory]
    [InlineData("Speed", "text txtSpeed: 150")]
    [InlineData("Brake", "text txtBrake: 9")]
    [InlineData("Fuel", "text txtFuel: 3.5")]
    [InlineData("Acc", "text txtAcc: 4.5")]
    public void UpgradeRaisesTheStatForCoins(string stat, string shown)
    {
        Garage(1000);
        string s = Run("tap btnUp" + stat, "show");
        // Reads the stat's level property, such as SpeedLevel, by reflection: 1000 coins buy
        // exactly level 1 and leave 0, and the next level costs 2000.
        Assert.Equal(1, (int)typeof(Car).GetProperty(stat + "Level").GetValue(Current));
        Assert.Equal(0, Coins);
        Assert.Contains(shown, s);
        Assert.Contains("text txt" + stat + "UpCoins: 2000", s);
    }

    [Theory]
    [InlineData(0, "1000")]
    [InlineData(3, "8000")]
    [InlineData(4, "Max")]
    public void UpgradePriceFollowsTheLevel(int level, string price)
    {
        // Set before the garage opens, so the shown price follows the stored level: level 0 costs
        // 1000, level 3 costs 8000, and level 4 shows Max with the max image.
        CarManager.Instance.cars[0].SpeedLevel = level;
        Garage();
        Assert.Contains("text txtSpeedUpCoins: " + price, Run("show"));
        Assert.Equal(level == 4, Engine.Find("imgMaxSpeed") != null);
    }

    [Theory]
    [InlineData(100000, 1, 0)]
    [InlineData(100000, 0, 4)]
    [InlineData(999, 0, 0)]
    public void UpgradeRefusedForALockedCarAMaxedStatOrTooFewCoins(int coins, int car, int level)
    {
        // Three refusals: car 1 is locked despite 100000 coins, car 0 at level 4 is maxed, and 999
        // coins are below the 1000 for level 1. In each case the level and the coins stay
        // unchanged.
        CarManager.Instance.cars[car].SpeedLevel = level;
        Garage(coins);
        for (int i = 0; i < car; i++)
            Run("tap btnNextCar");
        Run("tap btnUpSpeed");
        Assert.Equal(level, Current.SpeedLevel);
        Assert.Equal(coins, Coins);
    }

    [Fact]
    public void PaintTintsAndApplyingKeepsItForTheNextRun()
    {
        Garage(1000);
        // Locked car 1 opens no palette; the refused tap leaves btnBuyCar turned on z, which the
        // next line takes as the visible sign.
        Assert.DoesNotContain("btnRed", Run("tap btnNextCar", "tap btnColor", "show"));
        Assert.NotEqual(0f, CarsViewPresenter.Instance.btnBuyCar.transform.localEulerAngles.z);
        // Back on car 0, red tints the current colour and the body material before anything is
        // paid.
        Run("tap btnPreCar", "tap btnColor", "tap btnRed");
        Assert.Equal(Color.red, CarManager.Instance.currentColor);
        Assert.Equal(Color.red, UnityEngine.Object.FindObjectOfType<PlayShare>().bodyMaterial.color);
        string s = Run("tap btnApplyColor", "show");
        // Applying costs the 1000 coins, stores the colour on the car and returns to browsing;
        // Reboot shows that the colour was saved.
        Assert.Equal(0, Coins);
        Assert.Equal(Color.red, Current.color);
        Assert.Contains("button btnNextCar", s);
        Reboot();
        Assert.Equal(Color.red, CarManager.Instance.currentCar.color);
    }

    [Theory]
    [InlineData("tap btnBack")]
    [InlineData("tap btnApplyColor")]
    public void PaintUnappliedOrUnpaidKeepsTheOldColour(string line)
    {
        // 999 is one coin short of the 1000 that applying cost above. Back leaves the palette
        // without paying, while applying opens the message popup instead; either way the colour
        // stays white.
        Garage(999);
        string s = Run("tap btnColor", "tap btnBlue", line, "show");
        Assert.Equal(Color.white, Current.color);
        Assert.Equal(999, Coins);
        Assert.Equal(line == "tap btnBack", s.Contains("button btnNextCar"));
        Assert.Equal(line != "tap btnBack", s.Contains("text txtMessageTanKuang"));
    }

    [Fact]
    public void SettingsOverThePaletteGiveTheOrbitCameraBackToDragging()
    {
        Garage();
        // Settings opened over the palette and then both closed must end in browsing, with the
        // orbit camera's setTarget cleared.
        string s = Run("tap btnColor", "tap btnBlue", "tap btnSet", "tap btnClose", "show");
        Assert.Contains("button btnNextCar", s);
        Assert.False(CarsViewPresenter.Instance.cameraRotate.setTarget);
    }

    [Fact]
    public void FreeCoinsAdGivesThreeThousand()
    {
        Garage();
        string s = Run("tap btnGetFree", "show");
        Assert.Contains("SDK: rewarded ad completed", s);
        Assert.Equal(3000, Coins);
        Assert.Contains("text txtPlayerCoin: 3000", s);
        // The coin effect appears at once and is gone within two seconds.
        Assert.NotNull(Engine.Find("goldCoinsPF"));
        Run("wait 2");
        Assert.Null(Engine.Find("goldCoinsPF"));
    }

    [Fact]
    public void SettingsAreKeptForTheNextRun()
    {
        Garage();
        Assert.Contains("button btnSound", Run("tap btnSet", "show"));
        // pick chooses an option index of a dropdown; turning the sound off also stops the music
        // at once.
        Run("tap btnSound", "tap btnMirrors", "pick dropCamera 2", "pick dropControl 1");
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
        string s = Run("tap btnClose", "show");
        Assert.DoesNotContain("btnSound", s);
        Assert.Contains("button btnNextCar", s);
        // After Reboot the settings come back from the save, and reopening settings shows them on
        // the controls.
        Reboot();
        Assert.True(SetManager.Instance.SoundMute);
        Assert.False(SetManager.Instance.UseMirrors);
        Assert.Equal(2, SetManager.Instance.CameraType);
        Assert.Equal(1, SetManager.Instance.ControlType);
        Garage();
        Run("tap btnSet");
        Assert.Equal(2, SetViewPresenter.Instance.dropCamera.value);
        Assert.NotNull(Engine.Find("imgoffsound"));
        Assert.NotNull(Engine.Find("imgoffmirrors"));
    }

    [Fact]
    public void LeaderboardAchievementsAndShareReachTheServices()
    {
        Garage();
        string s = Run("tap btnRank", "tap btnLevel", "tap btnShare");
        Assert.Contains("SDK: leaderboards shown", s);
        Assert.Contains("SDK: achievements shown", s);
        Assert.Contains("SDK: share sheet opened", s);
    }

    [Theory]
    [InlineData("btnGift", GameContext.BigGiftItem)]
    [InlineData("btnRemoveAds", GameContext.RemoveAdsItem)]
    public void OffersCancelAndBuyingIsUnpaidUntilPaid(string button, string item)
    {
        Garage();
        // Both offers share one window with btnGetGift and btnCanel.
        Assert.Contains("button btnGetGift", Run("tap " + button, "show"));
        Assert.DoesNotContain("btnGetGift", Run("tap btnCanel", "show"));
        Assert.Contains("SDK: billing answered unpaid for " + item, Run("tap " + button, "tap btnGetGift"));
        Assert.Contains("button " + button + "\n", Run("show"));
        // Until Pay reports the item, the offer's button stays. After Pay and a short wait, the
        // button and the window are gone and the flag is set, and Reboot keeps the button hidden.
        GameInterface.gameInterface.Pay(item);
        string s = Run("wait 0.1", "show");
        Assert.DoesNotContain("button " + button + "\n", s);
        Assert.DoesNotContain("btnGetGift", s);
        Assert.True(item == GameContext.BigGiftItem ? PlayerManager.Instance.BigGift : PlayerManager.Instance.RemoveAds);
        Reboot();
        Assert.DoesNotContain("button " + button + "\n", Garage() + Run("show"));
    }

    [Fact]
    public void GiftOfferOpensByItselfOnANewDay()
    {
        // A fresh save has the flag off. Set by hand, it opens the gift offer on entering the
        // garage and is then cleared, so the offer opens once.
        Assert.False(PlayerManager.Instance.showOpenGift);
        PlayerManager.Instance.showOpenGift = true;
        Assert.Contains("button btnGetGift", Garage() + Run("show"));
        Assert.False(PlayerManager.Instance.showOpenGift);
    }

    [Fact]
    public void BackReturnsToTheMenu()
    {
        Garage();
        Run("tap btnBack");
        // ggo is present right after Back, a second before the menu shows.
        Assert.NotNull(Engine.Find("ggo"));
        Assert.Contains("button btnPlay", Run("wait 1", "show"));
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DragOrbitsIdleStartsTheTourATouchEndsIt()
    {
        Garage();
        Transform cam = Camera.main.transform;
        Vector3 before = cam.forward;
        // A 60-pixel drag must turn the camera by more than a degree.
        Run("drag dragCar 60 0");
        Assert.True(Vector3.Angle(before, cam.forward) > 1f);
        DragCamera drag = UnityEngine.Object.FindObjectOfType<DragCamera>();
        // There is no tour after 7 seconds idle but there is one after 9, so the idle limit lies
        // between them. The tour camera replaces Main Camera until a small drag ends it.
        Run("wait 7");
        Assert.False(drag.wander);
        Run("wait 2");
        Assert.True(drag.wander);
        Assert.NotNull(Engine.Find("TourCamera"));
        Assert.Null(Engine.Find("Main Camera"));
        Run("drag dragCar 5 0", "wait 1");
        Assert.False(drag.wander);
        Assert.Null(Engine.Find("TourCamera"));
        Assert.NotNull(Engine.Find("Main Camera"));
    }

    [Fact]
    public void IdleTourStartsFromItsFirstSegmentWithoutAFadeMaterial()
    {
        Garage();
        DragCamera drag = UnityEngine.Object.FindObjectOfType<DragCamera>();
        // Without a fade material and starting from segment 2, the tour must still start, from
        // segment 0, and print no exception.
        drag.cm.mat = null;
        drag.cm.currentIndex = 2;
        string s = Run("wait 9");
        Assert.True(drag.wander);
        Assert.Equal(0, drag.cm.currentIndex);
        Assert.DoesNotContain("Exception", s);
    }

    [Fact]
    public void OrbitCameraKeepsAStartTurnedLeftAndUp()
    {
        Garage();
        GameObject cam = new GameObject("Cam");
        // With rotateOnOff at 0, a camera that starts turned 30 degrees left and 10 up must keep
        // its facing within a degree.
        cam.transform.rotation = Quaternion.Euler(-10f, -30f, 0f);
        cam.AddComponent<CameraRotate>().rotateOnOff = 0f;
        Vector3 forward = cam.transform.forward;
        Run("wait 0.5");
        Assert.True(Vector3.Angle(forward, cam.transform.forward) < 1f);
    }

    [Fact]
    public void BonusSpinsLocksItsButtonsAndEnlargesAPrize()
    {
        Garage();
        Bonus bonus = UnityEngine.Object.FindObjectOfType<Bonus>();
        Run("tap btnBonusStart");
        Assert.True(bonus.isStart);
        // While the wheel spins, both bonus buttons refuse taps.
        Assert.Contains("cannot tap btnBonusBack", Run("tap btnBonusBack"));
        Assert.Contains("cannot tap btnBonusStart", Run("tap btnBonusStart"));
        float seconds = 0f, biggest = 0f;
        // Polls in half seconds, up to 20, to time the spin and track the largest prize scale. The
        // spin must stop between 12 and 15.5 seconds, with the largest prize scaled between 1.5
        // and 2.01.
        while (bonus.isStart && seconds < 20f)
        {
            Run("wait 0.5");
            seconds += 0.5f;
            foreach (Image prize in bonus.imgBonus)
                biggest = Math.Max(biggest, prize.transform.localScale.x);
        }
        Assert.InRange(seconds, 12f, 15.5f);
        Assert.InRange(biggest, 1.5f, 2.01f);
        // check appears when the spin ends, and Back then removes the Bonus object.
        Assert.NotNull(Engine.Find("check"));
        Run("tap btnBonusBack");
        Assert.Null(Engine.Find("Bonus"));
    }

    [Theory]
    [InlineData(1, 30000, 1, false, false)]
    [InlineData(1, 29999, 1, false, true)]
    [InlineData(2, 0, 5, false, false)]
    [InlineData(2, 0, 4, false, true)]
    [InlineData(3, 0, 1, false, true)]
    [InlineData(3, 0, 1, true, false)]
    public void LockedMapsUnlockByTheirType(int map, int coins, int taps, bool paid, bool locked)
    {
        // Map 1 costs 30000 coins: exactly that amount unlocks it and spends everything, while one
        // coin less keeps it locked. Map 2 needs 5 ad taps, so 4 are too few. Map 3 unlocks only
        // once paid.
        Garage(coins);
        string s = Run("tap btnNext", "show");
        Assert.Contains("text txtBiaoTi: MAP SELECTION", s);
        Assert.Contains("button btnLocked" + map, s);
        Run("tap btnMap" + map);
        // Tapping a locked map's own button does not select it, so map 0 stays current.
        Assert.Equal(0, MapManager.Instance.currentMap.Id);
        for (int i = 0; i < taps; i++)
            Run("tap btnLocked" + map);
        if (paid)
            GameInterface.gameInterface.Pay(MapManager.Instance.mapList[map].MapName);
        Assert.Equal(locked, MapManager.Instance.mapList[map].Locked);
        Assert.Equal(locked ? 0 : map, MapManager.Instance.currentMap.Id);
        Assert.Equal(locked, Engine.Find("btnLocked" + map) != null);
        // The given coins are kept only when map 1 is refused. Buying map 1 spends all 30000, and
        // maps 2 and 3 start from 0 coins.
        Assert.Equal(map == 1 && locked ? coins : 0, Coins);
        Reboot();
        Assert.Equal(locked, MapManager.Instance.mapList[map].Locked);
    }

    [Fact]
    public void PriceTagsAndSelectingAnUnlockedMap()
    {
        Garage();
        string s = Run("tap btnNext", "show");
        Assert.Contains("text txtCoins1: 30000", s);
        Assert.Contains("text txtAds2: 5", s);
        Assert.Contains("text txtPrice3: 1.99", s);
        Assert.DoesNotContain("txtAds1", s);
        Assert.DoesNotContain("btnLocked0", s);
        // Map 2 is unlocked by data rather than taps, so selecting it can be checked on its own;
        // the highlight image moves under its button.
        MapManager.Instance.mapList[2].Locked = false;
        Run("tap btnMap2");
        Assert.Equal(2, MapManager.Instance.currentMap.Id);
        Assert.Same(Engine.Find("btnMap2").transform, MapViewPresenter.Instance.imgMapbg.transform.parent);
    }

    [Fact]
    public void ModesShowBestScoresOneIsChosenBackReturns()
    {
        PlayerManager.Instance.Score1 = 500;
        Garage();
        // Two Nexts go from the garage to maps to modes; Score1, set before entering, shows as
        // mode 1's best.
        string s = Run("tap btnNext", "tap btnNext", "show");
        Assert.Contains("text txtBiaoTi: MODE SELECTION", s);
        Assert.Contains("text txtScore1: 500", s);
        Assert.Contains("button btnType3", s);
        Run("tap btnType3");
        Assert.Equal(ModeType.No, MapManager.Instance.currentMap.type);
        // Each Back steps one screen: modes to maps, then maps to the garage.
        s = Run("tap btnBack", "show");
        Assert.Contains("button btnMap0", s);
        Assert.DoesNotContain("btnType0", s);
        s = Run("tap btnBack", "show");
        Assert.DoesNotContain("txtBiaoTi", s);
        Assert.Contains("button btnNextCar", s);
    }

    [Fact]
    public void PlayFadesLoadsAndOpensTheRace()
    {
        Garage(30000);
        // 30000 coins unlock map 1, which is then carried through modes into play.
        Run("tap btnNext", "tap btnLocked1", "tap btnNext", "tap btnPlay");
        Assert.NotNull(Engine.Find("Fade"));
        Assert.DoesNotContain("button btnBack", Run("show"));
        Run("wait 2");
        float fill = UnityEngine.Object.FindObjectOfType<LoadImg>().imgload.fillAmount;
        // At 2 seconds the load bar must be part way full, and by 5 seconds Play1 is the active
        // scene.
        Assert.InRange(fill, 0.1f, 0.9f);
        Run("wait 3");
        Assert.Equal("Play1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayFadeRunsAgainAfterAFinishedFade()
    {
        Garage();
        Run("tap btnNext");
        int done = 0;
        // Show is called twice, the second time after the first fade had 1.2 seconds to finish.
        // Both callbacks must run, so a finished fade can start again.
        MapViewPresenter.Instance.colorAni.Show(() => done++);
        Run("wait 1.2");
        MapViewPresenter.Instance.colorAni.Show(() => done++);
        Run("wait 1.2");
        Assert.Equal(2, done);
    }

    [Fact]
    public void PurchasesCoinsAndTheChosenCarAreKeptForTheNextRun()
    {
        // 21500 is car 1's 20000 plus a 1500 brake upgrade, so 0 coins are left. After Reboot, car
        // 1 stays chosen and unlocked with brake level 1, shown as 10.
        Garage(21500);
        Run("tap btnNextCar", "tap btnBuyCar", "tap btnUpBrake");
        Reboot();
        Assert.Equal(1, Current.id);
        Assert.False(Current.Locked);
        Assert.Equal(1, Current.BrakeLevel);
        Assert.Equal(0, Coins);
        Assert.Contains("text txtBrake: 10", Garage() + Run("show"));
    }
}
