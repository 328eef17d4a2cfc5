/*
 * Drives the garage screen where the player browses cars, unlocks them, upgrades four stats and
 * repaints the body. Awake wires the buttons and picks the canvas match mode. Start waits one
 * frame, records the layout positions that the Lock animation returns to, then calls UpdatePanel
 * and ShowPanel. Browsing, purchases and upgrades all end in ShowCar or UpdateInfo, which read
 * CarManager.Instance.currentCar to rebuild the displayed model, texts, bars and lock layout. Coin
 * costs go through PlayerManager.Instance.SpendCoins, followed by UpdateCoins to refresh the
 * balance. ShowOrHideColor switches between the data panel and the palette.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Car系统界面
/// </summary>
public class CarsViewPresenter : PanelBase<CarsViewPresenter>,IGetCoinsUpdate
{

    //  window
    public MessageWindow messageWindow;

    // front
    public Button btnBack;               // 返回
    public Button btnNext;
    public Button btnNextCar;                // 下一辆车
    public Button btnPreCar;             // 上一辆车
    public Button btnBuyCar;             // 购买界面
    public Button btnGetFree;            // 获得免费金币
    public Button btnUpSpeed;            // 升级速度
    public Button btnUpBrake;            // 升级刹车
    public Button btnUpFuel;             // 升级油量
    public Button btnUpAcc;              // 升级加速
    public Button btnColor;              // 换色 
    public Button btnShare;              // 分享
    public Button btnRank;               // 排行
    public Button btnLevel;              // 等级
    public Button btnSet;                // 设置界面

    public Button btnRemoveAds;                  // 移除广告
    public Button btnGift;               // 礼包

    public Button btnApplyColor;         // 应用颜色
    public Button[] btnColors;           // 调色板按钮

    public Image imgData;        // 数据面板
    public Image imgColor;       // 调色板
    public Image imgColorSelect; //颜色选择图片
    public Image imgSpeed;                   // 速度图片
    public Image imgBrake;               // 刹车图片
    public Image imgFuel;                // 油量图片
    public Image imgAcc;             // 加速图片

    public Image imgMaxAcc;
    public Image imgMaxFuel;
    public Image imgMaxBrake;
    public Image imgMaxSpeed;


    public UpSuccessAni upAcc;     //升级加速按钮特效
    public UpSuccessAni upFuel;    //升级油量按钮特效
    public UpSuccessAni  upBrake;   //升级刹车按钮特效
    public UpSuccessAni upSpeed;    //升级速度按钮特效

    public Text txtPlayerCoin;        // 玩家金币文本
    public Text txtCarCoinC;          // 车辆金币解锁文本
    public Text txtCarCoinA;          //  广告解锁默认文本
    public Text txtCarCoinM;          // 钱解锁文本
    public Text txtAcc;               // 加速文本
    public Text txtFuel;              // 油量文本
    public Text txtBrake;             // 刹车文本
    public Text txtSpeed;             // 速度文本

    //提示升级所需文字
    public Text txtSpeedUpCoins;      // 速度升级花费金币
    public Text txtBrakeUpCoins;      // 刹车升级花费金币
    public Text txtFuelUpCoins;       // 油量升级花费金币
    public Text txtAccUpCoins;        // 加速升级花费金币

    /// <summary>
    /// Component on the displayed car instance, used to tint its body; ShowCar(int, Car) re-reads
    /// it after each new instance, so it is only valid once a car is shown.
    /// </summary>
    private PlayShare playShare;      //  脚本

    /// <summary>
    /// The one car instance on display under CarPos; ShowCar(int) destroys the previous instance
    /// before creating the next, so at most one exists.
    /// </summary>
    private GameObject CurrCarObj;     // 当前Car对象

    //显示界面中的按钮坐标
    private Vector3 btnUpAccShowPos;
    /// <summary>
    /// Button positions recorded in Start; the Lock setter slides the buttons back to them on
    /// unlock and 80 units right of them on lock. They stay at zero until Start has run.
    /// </summary>
    private Vector3 btnUpFuelShowPos;
    private Vector3 btnUpBrakeShowPos;
    private Vector3 btnUpSpeedShowPos;
    //显示界面中的数值的父对象
    private Transform ACC;
    private Transform FUEL;
    private Transform BRAKE;
    private Transform SPD;
    //显示界面中的数值的父对象
    private Vector3 ACCShowPos;
    private Vector3 FUELShowPos;
    private Vector3 BRAKEShowPos;
    private Vector3 SPDShowPos;

    public GameObject objLock;      // 锁图标
    /// <summary>
    /// 下一关按钮

    /// </summary>
    public GameObject objNext;

    /// <summary>
    /// 车队
    /// </summary>
    public GameObject CarPos;

    /// <summary>
    /// Played whenever a purchase path marks the current car unlocked.
    /// </summary>
    public UnLockAni unLockAni;     // 解锁动画

    public IMGAni imgdown;         // 三角旋转
    public CameraRotate cameraRotate;//相机绕车
    /// <summary>
    /// 金钱动画
    /// </summary>
    public GameObject goldCoinsPF;//金币粒子动画
    /// <summary>
    /// 奖品界面
    /// </summary>
    public GameObject biggift;  //奖品界面
    public GameObject removeAds;  //去广告界面
    /// <summary>
    /// Backdrop shown while the Start scene loads, after the car and UI are hidden.
    /// </summary>
    public GameObject ggo;//场景跳转用的底图
    /// <summary>
    /// 两行填表按钮的偏移量
    /// </summary>
    private Vector3 rightMove0 = new Vector3(80, 0, 0);

    /// <summary>
    /// //成绩车辆填表的偏移量
    /// </summary>
    private Vector3 rightMove1 = new Vector3(40, 0, 0);

    /// <summary>
    /// 异步加载场景
    /// </summary>
    private AsyncOperation operation;
    /// <summary>
    /// Shown in a stat's price text instead of a number once that stat is at its limit.
    /// </summary>
    private string Max = "Max";
    /// <summary>
    /// 开始

    /// </summary>
    internal void EnterCameraWander()
    {
    }
    /// <summary>
    /// Runs before Start, so the handlers and the canvas match mode are set before the first frame
    /// is drawn.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // WaitForSeconds in AsyncLoading uses scaled time, so with a timeScale of zero left over
        // from elsewhere that wait would never end.
        Time.timeScale = 1;

        // Each palette button shares OnBtnColorClick, which takes the clicked Button and reads its
        // image color.
        for (int i = 0; i < btnColors.Length; i++)
        {
            RegisterBtn(btnColors[i], OnBtnColorClick);
        }

        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnNextCar, ShowNextCar);
        RegisterBtn(btnPreCar, ShowPreCar);
        RegisterBtn(btnBuyCar, OnBtnBuyCarClick);
        RegisterBtn(btnGetFree, OnBtnGetFreeClick);
        RegisterBtn(btnUpSpeed, OnBtnUpSpeedClick);
        RegisterBtn(btnUpBrake, OnBtnUpBrakeClick);
        RegisterBtn(btnUpFuel, OnBtnUpFuelClick);
        RegisterBtn(btnUpAcc, OnBtnUpAccClick);
        RegisterBtn(btnRank, OnBtnRankClick);
        RegisterBtn(btnLevel, OnBtnLevelClick);
        RegisterBtn(btnColor, ShowColor);
        RegisterBtn(btnApplyColor, OnBtnApplyColorClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnShare, OnBtnShareClick);
        //  MessageWindow
        messageWindow.Init();

        #region  宽屏适配
        // The layout targets 854x480, an aspect of about 1.779; the screen's own aspect decides
        // whether the CanvasScaler matches width or height.
        float width = 854;                      //适配画布的宽

        float height = 480;                     //适配画布的高

        float realWidth = 0;                    //屏幕真实宽度

        float realHeight = 0;                   //屏幕真实高度

        float param = 0;

        realWidth = Screen.width;               //获取屏幕的宽度

        realHeight = Screen.height;             //获取屏幕的高度

        float l_adaptType = width / height;

        float l_realType = realWidth / realHeight;

        // param stays 0 unless the screen is narrower than 854:480. Example: 1920x1080 gives
        // 1.7778, just under 1.7792, so param is about 1.0008 and the canvas matches width (0).
        // 2160x1080 gives 2.0, param stays 0 and the canvas matches height (1). A 4:3 screen gives
        // param near 1.334 and matches width.
        if (l_realType < l_adaptType)
        {
            param = l_adaptType / l_realType;
        }

        // Assumes this panel's direct parent carries the CanvasScaler.
        CanvasScaler canvasScaler = transform.parent.GetComponent<CanvasScaler>();

        if (param == 0)
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
        #endregion
    }

    IEnumerator Start()
    {
        // Yielding a plain value resumes the coroutine on the next frame, which gives the layout
        // one frame to settle before positions are read.
        yield return 1f;


        #region 三角标识显示
        // These positions must be captured before UpdatePanel and ShowPanel, because ShowPanel
        // sets Lock through UpdateInfo and the Lock setter animates toward them.
        btnUpAccShowPos = btnUpAcc.transform.localPosition;
        btnUpFuelShowPos = btnUpFuel.transform.localPosition;
        btnUpBrakeShowPos = btnUpBrake.transform.localPosition;
        btnUpSpeedShowPos = btnUpSpeed.transform.localPosition;

        // The stat rows are the parents of the value texts, so whole rows move together.
        ACC = txtAcc.transform.parent;
        FUEL = txtFuel.transform.parent;
        BRAKE = txtBrake.transform.parent;
        SPD = txtSpeed.transform.parent;

        ACCShowPos = ACC.localPosition;
        FUELShowPos = FUEL.localPosition;
        BRAKEShowPos = BRAKE.localPosition;
        SPDShowPos = SPD.localPosition;
        #endregion

        UpdatePanel();
        ShowPanel();
    }

    /// <summary>
    /// 结束
    /// </summary>
    public void ExitCameraWander()
    {
    }

    // 分享回调 
    private void OnBtnShareClick()
    {
        GameManager.ShareOther();
    }

    // 获得金币广告 
    private void OnBtnGetFreeClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // The panel passes itself and no completion callback here.
        GameContext.gameContext. WatchVedio(AdGetType.GetCoinInGrage,null,this);
    }

    // 返回 
    void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // 当前视图显示汽车涂装界面，调色板功能界面
        if (imgColor.gameObject.activeSelf)
        {
            // ShowCarColor reapplies the car's saved color, which discards any unapplied palette
            // preview, and then the palette is closed.
            ShowCarColor();
            ShowOrHideColor();
        }
        // 汽车数据界面，
        else
        {
            // The car is destroyed and the UI hidden before loading so only the backdrop shows
            // during the transition.
            DestroyCar();
            CarPos.SetActive(false);
            UIGameObject.SetActive(false);
            //场景之间添加一个过渡，在此过渡里面添加一个底图
            ggo.SetActive(true);
            StartCoroutine(AsyncLoading());
        }
    }

    IEnumerator AsyncLoading()
    {
        // Activation is allowed from the start, so the Start scene can replace this one as soon as
        // it is loaded, even before the two-second wait ends.
        operation = SceneManager.LoadSceneAsync("Start");
        // 加载完成后自动切换
        operation.allowSceneActivation = true;
        

        yield return new WaitForSeconds(2f);

        yield return operation;

    }

    // 下一步
    private void OnBtnNextClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // Opens the map panel on top; this panel is not hidden here.
        MapViewPresenter.Instance.ShowPanel();
        MapViewPresenter.Instance.ShowScene(true);
    }

    // 显示下一辆车
    private void ShowNextCar()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // C# evaluates arguments left to right, so currentCar is read after GetNextCar has run and
        // reflects any car change it made.
        ShowCar(CarManager.Instance.GetNextCar().id,CarManager.Instance.currentCar);

        //  刷新车的颜色
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    // 展示上一辆车
    private void ShowPreCar()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");

        // Same pattern as ShowNextCar: currentCar is read after GetPreCar returns.
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);

        //   刷新车的颜色
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    // 购买车
    void OnBtnBuyCarClick()
    {
       
        // Each unlock type has its own path; only the Coin path can fail at once, and that failure
        // returns early and skips the achievement check below.
        switch (CarManager.Instance.currentCar.UnLockType)
        {
            // 广告购买
            case UnLockType.Ads:
             // The callback raises AdNum and only then reads Price, so the car unlocks on the view
             // that makes Price zero or less. UpdateInfo runs on every view so the shown price
             // follows AdNum.
             GameContext.gameContext.WatchVedio(AdGetType.GetCar,()=> {
                 CarManager.Instance.currentCar.AdNum++;
                 if(CarManager.Instance.currentCar.Price<=0)
                {
                    CarManager.Instance.currentCar.Locked = false;
                    unLockAni.Show();
                }
                    UpdateInfo(CarManager.Instance.currentCar);
                 }, null
                 );
                break;
            // 金币购买
            case UnLockType.Coin:
                // The coin price is charged in one call; the car unlocks only when SpendCoins
                // returns true.
                if (PlayerManager.Instance.SpendCoins( (int)CarManager.Instance.currentCar.Price))
                {
                    //  刷新当前车信息
                    CarManager.Instance.currentCar.Locked = false;
                    unLockAni.Show();

                    // Setting Lock here plays the slide-back animation without a full UpdateInfo
                    // refresh.
                    Lock = CarManager.Instance.currentCar.Locked;
                    UpdateCoins(false);
                    SoundManager.Instance.PlayAudio("buy");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("NoUse");
                    // Not enough coins: a message window opens and the method returns, so no
                    // unlock and no achievement check.
                    MessageWindow.Instance.ShowMessageTangKuang(null,this);
                    return;
                }
                break;
            // 钱购买
            case UnLockType.Money:
                // The purchase is identified by the car's CarnName; the unlock and refresh happen
                // only inside the success callback.
                GameContext.gameContext.DoIapPurchase(CarManager.Instance.currentCar.CarnName,()=> {
                    CarManager.Instance.currentCar.Locked = false;
                    unLockAni.Show();
                    UpdateInfo(CarManager.Instance.currentCar);
                });
                break;
        }
        //解锁车辆成就统计
        int smget = CarManager.Instance.UnLockedCarNum();

        if (!CarManager.Instance.currentCar.Locked)
        {
            // Thresholds of 3, 5 and 8 unlocked cars, each guarded by its own Player flag so it
            // fires once. Example: with no flags set and smget of 5, both the first and second
            // achievements unlock on the same click.
            if (!Player.B_Richie_Rich_Bronze && smget >= 3)
            {
                Player.B_Richie_Rich_Bronze = true;
                GameManager.unlockAchievement("ACHIEVEMENT_ID_RICHIE_RICH_BRONZE");
            }
            if (!Player.B_Richie_Rich_Bronze2 && smget >= 5)
            {
                Player.B_Richie_Rich_Bronze2 = true;
                GameManager.unlockAchievement("ACHIEVEMENT_ID_RICHIE_RICH_BRONZE2");
            }
            if (!Player.B_Richie_Rich_Bronze3 && smget >= 8)
            {
                Player.B_Richie_Rich_Bronze3 = true;
                GameManager.unlockAchievement("ACHIEVEMENT_ID_RICHIE_RICH_BRONZE3");
            }
        }

    }

    private void OnBtnUpSpeedClick()
    {
        // Locked cars and maxed stats are refused with the NoUse sound before any price is
        // checked.
        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        if ( CarManager.Instance.currentCar.SpeedMax)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }

        // Only a coin price is charged here; for a diamond price the click changes nothing.
        switch (CarManager.Instance.currentCar.NextSpeedCoinOrDiamond)
        {
            case CoinDiamond.Coins:
                // On success the level rises by one and UpdateInfo re-reads the next price, max
                // state and bar from the car; on failure only the message and sound play.
                if (PlayerManager.Instance.SpendCoins(CarManager.Instance.currentCar.NextSpeedPrice))
                {
                    // 速度等级加1
                    CarManager.Instance.currentCar.SpeedLevel += 1;
                    // 刷新当前车信息
                    UpdateInfo(CarManager.Instance.currentCar);

                    UpdateCoins(false);
                    upSpeed.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(null,this);
                    SoundManager.Instance.PlayAudio("NoUse");
                }
                break;
            case CoinDiamond.Diamond:
                break;
        }
    }

    private void OnBtnUpBrakeClick()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        if (CarManager.Instance.currentCar.BrakeMax)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }

        switch (CarManager.Instance.currentCar.NextBrakeCoinsOrDiamond)
        {
            case CoinDiamond.Coins:
                // Same flow as the speed upgrade, applied to BrakeLevel and NextBrakePrice.
                if (PlayerManager.Instance.SpendCoins(CarManager.Instance.currentCar.NextBrakePrice))
                {
                    // 刹车等级加1
                    CarManager.Instance.currentCar.BrakeLevel += 1;
                    // 刷新当前车信息
                    UpdateInfo(CarManager.Instance.currentCar);

                    UpdateCoins(false);
                    upBrake.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("NoUse");
                    MessageWindow.Instance.ShowMessageTangKuang(null,this);
                }
                break;
            case CoinDiamond.Diamond:
                break;
        }

    }

    private void OnBtnUpFuelClick()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        if (CarManager.Instance.currentCar.FuelMax)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        } 

        switch (CarManager.Instance.currentCar.NextFuelCoinsOrDiamond)
        {
            case CoinDiamond.Coins:
                // Same flow as the speed upgrade, applied to FuelLevel and NextFuelPrice.
                if (PlayerManager.Instance.SpendCoins(CarManager.Instance.currentCar.NextFuelPrice))
                {
                    // 油量等级加1
                    CarManager.Instance.currentCar.FuelLevel += 1;
                    // 刷新当前车信息
                    UpdateInfo(CarManager.Instance.currentCar);

                    UpdateCoins(false);
                    upFuel.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("NoUse");
                    MessageWindow.Instance.ShowMessageTangKuang(null,this);
                }
                break;
            case CoinDiamond.Diamond:
                break;
        }

    }
    
    private void OnBtnUpAccClick()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        if (CarManager.Instance.currentCar.AccMax )
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }

        // Same flow as the speed upgrade, here priced by NextAccCoins and raising AccLevel.
        switch (CarManager.Instance.currentCar.NextAccCoinsOrPrice)
        {
            case CoinDiamond.Coins:
                if (PlayerManager.Instance.SpendCoins(CarManager.Instance.currentCar.NextAccCoins))
                {
                    // 加速等级加1
                    CarManager.Instance.currentCar.AccLevel += 1;
                    // 刷新当前车信息
                    UpdateInfo(CarManager.Instance.currentCar);

                    UpdateCoins(false);
                    upAcc.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("NoUse");
                    MessageWindow.Instance.ShowMessageTangKuang(null,this);
                }
                break;
            case CoinDiamond.Diamond:
                break;
        }

    }

    // 打开排行榜 
    private void OnBtnRankClick()
    {
        //操作三角提示设置
        imgdown.ShowAni();
        // The rotating marker jumps to whichever button was pressed last; the level, color and
        // settings handlers do the same.
        imgdown.transform.position = btnRank.transform.position;
        SoundManager.Instance.PlayAudio("ButtonClick");

        GameManager.ShowLeaderboardsRequested();
    }

    // 打开等级,成就 
    private void OnBtnLevelClick()
    {
        //操作三角提示设置
        imgdown.ShowAni();
        imgdown.transform.position = btnLevel.transform.position;
        SoundManager.Instance.PlayAudio("ButtonClick");
        GameManager.ShowAchievementsRequested();
    }
    /// <summary>
    /// 打开或者关闭调色板 
    /// </summary>
    private void ShowColor()
    {
        //操作三角提示设置
        imgdown.ShowAni();
        imgdown.transform.position = btnColor.transform.position;
        SoundManager.Instance.PlayAudio("ButtonClick");
        // A locked car cannot be repainted; the buy button shakes to point the player at unlocking
        // first.
        if (CarManager.Instance.currentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("error");
            UIAnimation.Instance.Shake(btnBuyCar.transform);
        }
        else
        {
            ShowOrHideColor();
        }
    }
    /// <summary>
    /// 应用颜色
    /// 
    /// </summary>
    private void OnBtnApplyColorClick()
    {
        // The repaint costs a fixed 1000 coins. If the charge fails, the previewed color stays on
        // the model and the palette stays open.
        if (PlayerManager.Instance.SpendCoins(1000))
        {
            // Saved under the car's CarnName, then copied onto the car so ShowCarColor and later
            // views use it.
            PreviewLabs.PlayerPrefs.SetColor(CarManager.Instance.currentCar.CarnName, CarManager.Instance.currentColor);
            UpdateCoins(false);
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            ShowOrHideColor();
            SoundManager.Instance.PlayAudio("ButtonClick");

        }
        else
        {
            MessageWindow.Instance.ShowMessageTangKuang(null,this);
            SoundManager.Instance.PlayAudio("NoUse");
        }
    }

    // 设置界面
    private void OnBtnSetClick()
    {
        //操作三角提示设置
        imgdown.ShowAni();
        imgdown.transform.position = btnSet.transform.position;
        SoundManager.Instance.PlayAudio("ButtonClick");

        //这个 列表里面有粒子效果，删除游戏对象镜头记得销毁
        if (imgColor.gameObject.activeSelf)
        {
            // Closes the palette directly rather than through ShowOrHideColor, so imgData and the
            // car arrows keep whatever state they had.
            imgColor.gameObject.SetActive(false);
            cameraRotate.ClearTarget();
        }

        SetViewPresenter.Instance.ShowSeting();
    }

    // 点击调色板材质按钮事件 
    private void OnBtnColorClick(Button btn)
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        imgColorSelect.gameObject.SetActive(true);
        // The selection frame is moved onto the clicked swatch.
        imgColorSelect.transform.position = btn.transform.position;

        // The swatch's own image color is the color applied, so the palette colors are set in the
        // scene, not in code.
        var color = btn.image.color;

        // 设置body颜色
        playShare.SetBodyMaterialColor(color);
        // A preview only: currentColor is saved by OnBtnApplyColorClick, and ShowCarColor restores
        // the car's saved color.
        CarManager.Instance.currentColor = color;
    }
    /// <summary>
    /// 打开礼包界面
    /// </summary>
    private void OnBtnGiftClick()
    {

        SoundManager.Instance.PlayAudio("ButtonClick");
        CreateBigGift(biggift);
    }

    /// <summary>
    /// Write-only property that syncs the lock icon, the next button and the layout. True slides
    /// the upgrade buttons 80 units right and the stat rows 40 units right of their recorded
    /// positions over 0.2 seconds.
    /// </summary>
    bool Lock
    {
        set
        {

            if (value)
            {
                objLock.SetActive(value);
                objNext.SetActive(!value);

                UIAnimation.Instance.TransfromPosition(btnUpAcc.transform, btnUpAcc.transform.localPosition,
                btnUpAccShowPos + rightMove0, 0.2f);

                UIAnimation.Instance.TransfromPosition(btnUpFuel.transform, btnUpFuel.transform.localPosition,
              btnUpFuelShowPos + rightMove0, 0.2f);

                UIAnimation.Instance.TransfromPosition(btnUpBrake.transform, btnUpBrake.transform.localPosition,
             btnUpBrakeShowPos + rightMove0, 0.2f);

                UIAnimation.Instance.TransfromPosition(btnUpSpeed.transform, btnUpSpeed.transform.localPosition,
             btnUpSpeedShowPos + rightMove0, 0.2f);

                UIAnimation.Instance.TransfromPosition(ACC, ACC.localPosition,
             ACCShowPos + rightMove1, 0.2f);

                UIAnimation.Instance.TransfromPosition(FUEL, FUEL.localPosition,
             FUELShowPos + rightMove1, 0.2f);

                UIAnimation.Instance.TransfromPosition(BRAKE, BRAKE.localPosition,
             BRAKEShowPos + rightMove1, 0.2f);

                UIAnimation.Instance.TransfromPosition(SPD, SPD.localPosition,
             SPDShowPos + rightMove1, 0.2f);

            }
            else
            {

                objLock.SetActive(false);

                objNext.SetActive(!value);

                // On unlock each column returns to its recorded position with delays of 0, 0.1,
                // 0.2 and 0.3 seconds, so acceleration, fuel, brake and speed move back one after
                // another.
                UIAnimation.Instance.TransfromPosition(btnUpAcc.transform, btnUpAcc.transform.localPosition, btnUpAccShowPos, 0.2f);

                UIAnimation.Instance.TransfromPosition(btnUpFuel.transform, btnUpFuel.transform.localPosition,
                btnUpFuelShowPos, 0.2f, 0.1f);

                UIAnimation.Instance.TransfromPosition(btnUpBrake.transform, btnUpBrake.transform.localPosition,
             btnUpBrakeShowPos, 0.2f, 0.2f);

                UIAnimation.Instance.TransfromPosition(btnUpSpeed.transform, btnUpSpeed.transform.localPosition,
             btnUpSpeedShowPos, 0.2f, 0.3f);

                UIAnimation.Instance.TransfromPosition(ACC, ACC.localPosition, ACCShowPos, 0.2f);

                UIAnimation.Instance.TransfromPosition(FUEL, FUEL.localPosition,
             FUELShowPos, 0.2f, 0.1f);

                UIAnimation.Instance.TransfromPosition(BRAKE, BRAKE.localPosition,
             BRAKEShowPos, 0.2f, 0.2f);

                UIAnimation.Instance.TransfromPosition(SPD, SPD.localPosition,
             SPDShowPos, 0.2f, 0.3f);
            }
        }
    }

    //展示当前汽车
    private void ShowCurrCar()
    {
        // Rebuilds the display for the car CarManager already holds as current, used when the
        // panel is opened.
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// 显示汽车
    /// </summary>
    /// <param name="id"> 车Id </param>
    /// <param name="carInfo"> 车辆信息 </param>
    private void ShowCar(int id, Car carInfo)
    {
        //  展示汽车
        ShowCar(id);

        //  初始化车脚本
        playShare = CurrCarObj.GetComponent<PlayShare>();

        // 展示当前颜色 
        ShowCarColor();

        // 初始化解锁价格显示
        txtCarCoinA.transform.parent.gameObject.SetActive(false);
        txtCarCoinC.transform.parent.gameObject.SetActive(false);
        txtCarCoinM.transform.parent.gameObject.SetActive(false);

        // All three price rows were hidden first, so exactly one shows for the Ads, Coin and Money
        // types and none for any other value.
        switch (carInfo.UnLockType)
        {
            case UnLockType.Ads:
                txtCarCoinA.transform.parent.gameObject.SetActive(true);
                break;
            case UnLockType.Coin:
                txtCarCoinC.transform.parent.gameObject.SetActive(true);
                break;
            case UnLockType.Money:
                txtCarCoinM.transform.parent.gameObject.SetActive(true);
                break;
        }

        // 显示汽车Info
        UpdateInfo(carInfo);
    }


    /// <summary>
    /// 展示汽车颜色  
    /// </summary>
    private void ShowCarColor()
    {
        // Needs playShare from the current instance, so it must run after ShowCar has created the
        // car.
        playShare.SetBodyMaterialColor( CarManager.Instance.currentCar.color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;

    }

    /// <summary>
    /// 给定车id 查看该车
    /// </summary>
    /// <param name="id"> 按车ID查看 </param>
    private void ShowCar(int id)
    {
        // The previous instance is removed first so switching cars never leaves two models under
        // CarPos.
        DestroyCar();

        // 实例化汽车
        CurrCarObj = Instantiate(GameContext.gameContext.prefabs[id]);
        // The car prefab carries its own AudioListener; it is disabled on the showroom copy.
        CurrCarObj.GetComponent<AudioListener>().enabled = false;

        //刚体无敌
        Rigidbody RigidbodyObj = CurrCarObj.GetComponent<Rigidbody>();

        // Kinematic so physics does not move or drop the display model.
        RigidbodyObj.isKinematic = true;

        //车写到 实例 挂点 

        CurrCarObj.transform.SetParent(CarPos.transform, false);

        // Parented with worldPositionStays false and then reset, so every car sits at the CarPos
        // origin at unit scale whatever its prefab transform was.
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    /// <param name="car"></param>
    private void UpdateInfo(Car car)
    {

        // 文字显示
        txtCarCoinC.text = car.Price.ToString();
        txtCarCoinA.text = car.Price.ToString();
        txtCarCoinM.text = car.Price.ToString();

        txtSpeed.text = car.CurrentMaxSpeed.ToString();
        txtFuel.text = car.CurrentFuel.ToString();
        txtBrake.text = car.CurrentBrake.ToString();
        txtAcc.text = car.CurrentAcc.ToString();

       
       
        // For each stat, a stat below its limit shows the next upgrade price and hides its Max
        // image; a maxed stat shows the Max text and image.
        if (car.SpeedMax ==false)
        {
            txtSpeedUpCoins.text = car.NextSpeedPrice.ToString();
            imgMaxSpeed.gameObject.SetActive(false);
        }
        else
        {
            txtSpeedUpCoins.text = Max;
            imgMaxSpeed.gameObject.SetActive(true);
        }

        if (car.BrakeMax==false)
        {
            txtBrakeUpCoins.text = car.NextBrakePrice.ToString();
            imgMaxBrake.gameObject.SetActive(false);
        }
        else
        {
            txtBrakeUpCoins.text = Max;
            imgMaxBrake.gameObject.SetActive(true);
        }

        if (car.FuelMax==false)
        {
            txtFuelUpCoins.text = car.NextFuelPrice.ToString();
            imgMaxFuel.gameObject.SetActive(false);
        }
        else
        {
            txtFuelUpCoins.text = Max;
            imgMaxFuel.gameObject.SetActive(true);
        }

        if (car.AccMax==false)
        {
            txtAccUpCoins.text = car.NextAccCoins.ToString();
            imgMaxAcc.gameObject.SetActive(false);
        }
        else
        {
            txtAccUpCoins.text = Max;
            imgMaxAcc.gameObject.SetActive(true);
        }
        // 进度条显示  
       //进度条数值
         imgSpeed.fillAmount =car.CurrentMaxSpeed / 200f;
         // Bars are scaled to fixed ceilings of 200 for speed, 20 for brake and 10 for fuel and
         // acceleration. Example: a CurrentMaxSpeed of 150 fills 150/200 = 0.75 of the bar; Image
         // clamps fillAmount to 0..1, so values over the ceiling show full.
         imgBrake.fillAmount = car.CurrentBrake / 20f;
         imgFuel.fillAmount = car.CurrentFuel / 10f;
         imgAcc.fillAmount = car.CurrentAcc / 10f;

        // The lock layout is reapplied from the car each time, so browsing to a locked car slides
        // the columns right again.
        Lock = car.Locked;

    }

    private void DestroyCar()
    {
        // Safe to call with no car shown; the field is cleared so a later call does nothing.
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }

    /// <summary>
    /// 隐藏或者显示调色板界面
    /// </summary>
    private void ShowOrHideColor()
    {

        // A toggle keyed on the palette's active state. Opening hides the car arrows and data
        // panel and starts the camera orbit; closing restores them and also hides the swatch
        // marker.
        if (imgColor.gameObject.activeSelf)
        {
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            imgColor.gameObject.SetActive(false);
            imgData.gameObject.SetActive(true);
            imgColorSelect.gameObject.SetActive(false);
            cameraRotate.ClearTarget();
            return;
        }
        else
        {
            btnPreCar.gameObject.SetActive(false);
            btnNextCar.gameObject.SetActive(false);
            imgColor.gameObject.SetActive(true);
            imgData.gameObject.SetActive(false);
            cameraRotate.SetTarget();
            return;
        }
    }

    /// <summary>
    /// Called from Start and from other panels returning here; it rebuilds the current car and
    /// resets to the data view with the palette closed.
    /// </summary>
    public void ShowPanel ()
    {
        UIGameObject.SetActive(true);
        CarPos.SetActive(true);
        ShowCurrCar();
        UpdateCoins(false);

        // The music source is enabled and BGM0 started only if nothing is playing, so returning to
        // the garage does not restart the track.
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.musicAudioCSource.enabled = true;
            if (!SoundManager.Instance.musicAudioCSource.isPlaying)
            {
                SoundManager.Instance.PlayBGM("BGM0");
            }
        }
        imgData.gameObject.SetActive(true);
        imgColor.gameObject.SetActive(false);
        btnNextCar.gameObject.SetActive(true);
        btnPreCar.gameObject.SetActive(true);
        // The gift panel is shown once per request: the flag is cleared right after it opens.
        if (PlayerManager.Instance.showOpenGift)
        {
            CreateBigGift(biggift);
            PlayerManager.Instance.showOpenGift = false;
        }
    }

    /// <summary>
    /// Refreshes the balance text; with true it also activates the coin particle object and plays
    /// the reward sound.
    /// </summary>
    public void UpdateCoins(bool showParticel)
    {

        txtPlayerCoin.text = PlayerManager.Instance.Coins.ToString();


        if (showParticel)
        {
            goldCoinsPF.SetActive(true);
            SoundManager.Instance.PlayAudio("FreeCoins");
        }
    }

    /// <summary>
    /// 礼包是否购买
    /// </summary>
    public void UpdatePanel()
    {

        // Listeners are cleared before registering so calling UpdatePanel again does not keep
        // earlier ones attached. Once the gift is bought the button is destroyed.
        if (PlayerManager.Instance.BigGift == false)
        {
            btnGift.onClick.RemoveAllListeners();
            RegisterBtn(btnGift, OnBtnGiftClick);
        }
        else
        {
            Destroy(btnGift.gameObject);
        }
        // The remove-ads button opens the removeAds prefab through the same CreateBigGift path as
        // the gift.
        if (PlayerManager.Instance.RemoveAds == false)
        {
            btnRemoveAds.onClick.RemoveAllListeners();
            RegisterBtn(btnRemoveAds, () => { CreateBigGift(removeAds); });
        }
        else
        {
            if (btnRemoveAds)
            {
                Destroy(btnRemoveAds.gameObject);
            }
        }
    }

    /// <summary>
    /// Instantiates a new panel under the UI root each time and resets its local position, rotation
    /// and scale so it appears centered regardless of the prefab's saved transform.
    /// </summary>
    private void CreateBigGift(GameObject prefab)
    {
        GameObject panel = Instantiate(prefab, UIGameObject.transform);
        panel.transform.localPosition= Vector3.zero;
        panel.transform.localEulerAngles = Vector3.zero;
        panel.transform.localScale = Vector3.one;
    }
}
