/*
 * Runs one race session for the car: InitPlayer copies the chosen car's stats and wires up the
 * cameras, input and UI, and StartGame arms the session after a pause animation. GameUpdate then
 * runs each frame. It adds speed score, burns or refills boost fuel, moves the spawn anchor and
 * the third camera mount along the car's z, and updates distance plus either wrong-lane time or
 * the countdown, depending on the map mode. LateUpdate eases the camera rig toward the chosen
 * mount, and CarFull, CarHorn, SetCameraParent and OverTake react to player and trigger events.
 * CarCollisionOver saves the score for the mode and builds the results, and GetLife resumes the
 * same session with its score and counters kept.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏控制脚本.
/// </summary>
public class GameController
{
    /// <summary>
    /// Target local position for the colour-correction object in camera view 1; GameUpdate sets z
    /// to -2 while fuel burns and to 0 otherwise, and ChangeCameraPosition eases toward it.
    /// </summary>
    private Vector3 cameraTempPos = Vector3.zero;
    /// <summary>
    /// Field-of-view target for camera view 1; GameUpdate sets it to 80 or 60 every frame, so the
    /// starting 75 only holds until the first GameUpdate.
    /// </summary>
    private float camerafieldOfViewTarget = 75f;

    /// <summary>
    /// The start.
    /// </summary>
    public bool start = false;

    /// <summary>
    /// The over.
    /// </summary>
    public bool over;

    /// <summary>
    /// The police.
    /// </summary>
    public bool police;

    /// <summary>
    /// The score.
    /// </summary>
    public float score;

    /// <summary>
    /// The distance.
    /// </summary>
    public float distance;

    /// <summary>
    /// 超速总时间
    /// </summary>
    public float highSpeedAll = 0;

    /// <summary>
    /// 使用道具
    /// </summary>
    public bool useFull;

    /// <summary>
    /// 增加时长
    /// </summary>
    public bool addTime;

    private float timerFull;

    /// <summary>
    /// 变道次数
    /// </summary>
    public int miss = 0;

    /// <summary>
    /// The overtake.
    /// </summary>
    public bool overtake;

    /// <summary>
    /// 超车连击.
    /// </summary>
    public int overtakeComboCount;

    /// <summary>
    /// 超车得分
    /// </summary>
    public int overtakeScoreMultiple;

    /// <summary>
    /// Seconds left in the current combo window; OverTake sets it to 3 and OvertakeTime counts it
    /// down while overtake is true.
    /// </summary>
    private float overtaketime;

    /// <summary>
    /// 是否在异常的道路
    /// </summary>
    public bool onErrorRoad;

    /// <summary>
    /// 四车道错误路线总时间.
    /// </summary>
    public float onErrorRoadAllTime;

    /// <summary>
    /// 当前错误路线时间.
    /// </summary>
    public float onErrorRoadOnceTime;

    /// <summary>
    /// The spawn parent.
    /// </summary>
    public SpawnParent spawnParent;

    /// <summary>
    /// 游戏时间
    /// </summary>
    public int time = 60;

    /// <summary>
    /// Fraction of a countdown second in timer mode; UpdateTime drains it to zero before taking one
    /// from time, or fills it to 1 before adding one while addTime is set.
    /// </summary>
    private float timer = 1f;

    /// <summary>
    /// The line car control.
    /// </summary>
    public LineCarControl lineCarControl;

    /// <summary>
    /// The camera parent.
    /// </summary>
    public List<Transform> cameraParent;

    /// <summary>
    /// The tran.
    /// </summary>
    public Transform tran;

    /// <summary>
    /// The highspeedonce.
    /// </summary>
    private float highSpeedOnce;

    /// <summary>
    /// Position written to GamePlay's CameraFollow3 each frame; x and y come from the copy taken in
    /// InitPlayer, and only z is recomputed.
    /// </summary>
    private Vector3 follow3;
    /// <summary>
    /// Anchor for spawnParent: InitPlayer captures the car's full position and GameUpdate
    /// overwrites only z, so the spawner keeps the starting x and y while following the car
    /// forward.
    /// </summary>
    private Vector3 spawnParentTemp;

    /// <summary>
    /// The current index of the camera parent.
    /// </summary>
    public int currentCameraParentIndex;

    /// <summary>
    /// The star time.
    /// </summary>
    private float starTime;

    /// <summary>
    /// Fuel capacity, taken from the car's starting fuel in InitPlayer; refilling in GameUpdate is
    /// clamped to it.
    /// </summary>
    private float full;

    /// <summary>
    /// Per-frame lerp factor for the view 1 effects, set to three times the frame time.
    /// </summary>
    private float t;

    /// <summary>
    /// 初始化.
    /// </summary>
    public GameController()
    {
        this.start = false;
        this.highSpeedAll = 0;
        this.score = 0;
        this.distance = 0;
        this.miss = 0;

        this.highSpeedAll = 0;
        this.time = 60;
        this.timer = 1f;
        this.score = 0;

        this.overtake = false;
        // The combo starts at 1, so the first counted overtake in OverTake already pays 200
        // points.
        this.overtakeComboCount = 1;
    }

    /// <summary>
    /// 初始化小车.
    /// </summary>
    public void InitPlayer()
    {
        // Copies the selected car's stats onto the driving component; acc is seeded from Acc only
        // after Acc has been set.
        this.lineCarControl.MaxSpeed = CarManager.Instance.currentCar.CurrentMaxSpeed;
        this.lineCarControl.Brake = CarManager.Instance.currentCar.CurrentBrake;
        this.lineCarControl.Acc = CarManager.Instance.currentCar.CurrentAcc;
        this.lineCarControl.Fuel = CarManager.Instance.currentCar.CurrentFuel;
        this.full = lineCarControl.Fuel;
        this.lineCarControl.acc = this.lineCarControl.Acc;
        // mirrors
        SetManager.Instance.mirrorList.Clear();
        // The car's back camera is the only registered mirror, and the saved mirror setting is
        // applied to it again.
        SetManager.Instance.mirrorList.Add(this.lineCarControl.backCamera);
        SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
        // init camera parent
        this.cameraParent = new List<Transform>();
        // List order is the camera index: 0 and 1 are the car's first two mounts, 2 is GamePlay's
        // shared CameraFollow3, and 3 is the car's own cameraFollow3.
        this.cameraParent.Add(this.lineCarControl.cameraFollow1);
        this.cameraParent.Add(this.lineCarControl.cameraFollow2);
        this.cameraParent.Add(GamePlay.Instance.CameraFollow3);
        this.cameraParent.Add(this.lineCarControl.cameraFollow3);
        // Motorbikes always start on mount 0; other vehicles start on the saved camera type.
        if (this.lineCarControl.isMoto)
        {
            this.currentCameraParentIndex = 0;
        }
        else
        {
            this.currentCameraParentIndex = SetManager.Instance.CameraType;
        }

        this.tran = cameraParent[this.currentCameraParentIndex];

        this.lineCarControl.SetCarConfig(this.currentCameraParentIndex);

        // Vector3 is a struct, so this takes a copy; GameUpdate later changes only its z.
        this.follow3 = GamePlay.Instance.follow;

        GameViewPresenter.Instance.UpdateImgFull(this.lineCarControl.Fuel);

        PauseViewPresenter.Instance.SetDefController();

        // 时间特殊模式，分数变时间
        if (MapManager.Instance.currentMap.type == ModeType.Timer)
        {
            // Timer mode shows the countdown image and disables its movement animation component.
            GameInfoViewPresenter.Instance.imgTime.gameObject.SetActive(true);
            GameInfoViewPresenter.Instance.uiMoveAni.enabled = false;
        }
        else
        {
            GameInfoViewPresenter.Instance.imgTime.gameObject.SetActive(false);
            // Without the countdown, the pause and camera buttons move up to the hidden time
            // image's height and keep their own x and z.
            GameViewPresenter.Instance.btnPause.transform.position = new Vector3(GameViewPresenter.Instance.btnPause.transform.position.x,
                GameInfoViewPresenter.Instance.imgTime.transform.position.y,
                GameViewPresenter.Instance.btnPause.transform.position.z);

            GameViewPresenter.Instance.btnCamera.transform.position = new Vector3(GameViewPresenter.Instance.btnCamera.transform.position.x,
               GameInfoViewPresenter.Instance.imgTime.transform.position.y,
               GameViewPresenter.Instance.btnCamera.transform.position.z);
        }

        // init car and trigger
        this.lineCarControl.rigi.isKinematic = false;
        // Physics is switched back on and the collider made solid, so the car collides with
        // traffic again.
        this.lineCarControl.collider.isTrigger = false;
        this.lineCarControl.useFull = false;
        this.lineCarControl.startCameraAni.StartAni(this.currentCameraParentIndex);

        // control
        InputSystem.Instance.lineCarControl = this.lineCarControl;

        // 计分触发器
        spawnParentTemp.x = lineCarControl.transform.position.x;
        spawnParentTemp.y = lineCarControl.transform.position.y;
        spawnParentTemp.z = lineCarControl.transform.position.z;

        // The scoring trigger is parented to the car one unit above its origin, so it moves with
        // the car without per-frame updates.
        GamePlay.Instance.TirggerScoreCar.transform.SetParent(lineCarControl.transform);
        GamePlay.Instance.TirggerScoreCar.transform.localPosition = Vector3.up;
    }

    /// <summary>
    /// 开始游戏.
    /// </summary>
    public void StartGame()
    {
        // The game stays paused while the animation plays; the callback marks the run as started,
        // stamps starTime for run length and time achievements, enables spawning and resumes.
        PauseViewPresenter.Instance.Pause();
        PauseViewPresenter.Instance.pauseAni.Show(() =>
        {
            start = true;
            starTime = Time.time;
            spawnParent.enabled = true;
            PauseViewPresenter.Instance.Resume();
        });
    }

    /// <summary>
    /// 游戏UPDATE.
    /// </summary>
    public void GameUpdate()
    {
        // Per-frame order: speed score, combo countdown, camera mount and spawner follow, fuel,
        // and finally distance, which also drives the wrong-lane check or the countdown.
        this.CheckSpeed();
        if (overtake)
        {
            OvertakeTime();
        }
        // The third mount keeps a fixed z offset from the car: with follow.z at 5 and the car at z
        // 100, it sits at z 95.
        this.follow3.z = lineCarControl.transform.position.z - GamePlay.Instance.follow.z;
        GamePlay.Instance.CameraFollow3.position = this.follow3;
        spawnParentTemp.z = lineCarControl.transform.position.z;
        spawnParent.transform.position = spawnParentTemp;

        // 油
        if (useFull)
        {
            // This reads the controller's own useFull, not the lineCarControl.useFull that CarFull
            // sets; fuel burns one unit per second, and view 1 pulls back with a wider field of
            // view.
            if (lineCarControl.Fuel > 0)
            {
                lineCarControl.Fuel -= Time.deltaTime;
                GameViewPresenter.Instance.UpdateImgFull(this.lineCarControl.Fuel);
                cameraTempPos.z = -2f;
                camerafieldOfViewTarget = 80f;
            }
            else
            {
                // With an empty tank the camera returns to normal even while boost is still
                // flagged.
                cameraTempPos.z = 0f;
                camerafieldOfViewTarget = 60f;
            }
        }
        else
        {
            cameraTempPos.z = 0f;
            camerafieldOfViewTarget = 60f;
            // Refill runs at a tenth of the burn rate, so recovering 3 units takes 30 seconds, and
            // it never passes the starting fuel.
            lineCarControl.Fuel += Time.deltaTime * .1f;
            if (lineCarControl.Fuel > full)
            {
                lineCarControl.Fuel = full;
            }
            GameViewPresenter.Instance.UpdateImgFull(this.lineCarControl.Fuel);
        }


        // 距离计算
        UpdateDistanceAndSomeThing();

        // 时速
        GameInfoViewPresenter.Instance.UpdateCurrentSpeed(this.lineCarControl.CurrentSpeed);
    }

    public void LateUpdate()
    {
        this.ChangeCameraPosition();
    }

    /// <summary>
    /// 使用氮气开关
    /// </summary>
    public void CarFull(bool on)
    {
        // The flag is set first and cleared again if the tank is empty, so a press with no fuel
        // plays no sound and leaves MaxSpeed unchanged.
        this.lineCarControl.useFull = on;
        if (on)
        {
            if (lineCarControl.Fuel > 0)
            {
                this.lineCarControl.fullAudioSource.Play();
                // Boost raises the top speed by 20 while it is held.
                this.lineCarControl.MaxSpeed += 20f;
                this.lineCarControl.flame.SetActive(true);
            }
            else
            {
                this.lineCarControl.useFull = false;
            }
        }
        else
        {
            this.lineCarControl.fullAudioSource.Stop();
            this.lineCarControl.flame.SetActive(false);
            // The 20 is removed only when fuel is still above zero at the moment of release.
            if (lineCarControl.Fuel > 0)
            {
                this.lineCarControl.MaxSpeed -= 20f;
            }
        }
    }

    /// <summary>
    /// 喇叭
    /// </summary>
    public void CarHorn()
    {
        this.lineCarControl.OpenOrCloseFontLight(1);
        SoundManager.Instance.PlayAudio("Car_Horn2");
    }

    /// <summary>
    /// 改变摄像机的位置和朝向
    /// </summary>
    private void ChangeCameraPosition()
    {

    
        // After a mount change, the container is only reparented on this call; Transform.parent
        // keeps its world pose, and from the next call on it glides into the new mount.
        if (this.lineCarControl.cameraContnier.parent != this.tran)
        {
            this.lineCarControl.cameraContnier.parent = this.tran;
        }
        else
        {
            // Position and rotation each close about ten times the frame time of the remaining gap
            // per call; at 60 fps that is roughly a sixth per frame.
            this.lineCarControl.cameraContnier.localPosition = Vector3.Lerp(this.lineCarControl.cameraContnier.localPosition,
                Vector3.zero,
                Time.deltaTime * 10);
            this.lineCarControl.cameraContnier.rotation = Quaternion.Lerp(this.lineCarControl.cameraContnier.rotation,
                this.tran.rotation,
                Time.deltaTime * 10);

            // Only view 1 gets the boost effects: the colour-correction object moves toward
            // cameraTempPos and the field of view moves toward its target.
            if (currentCameraParentIndex == 1)
            {
                t = Time.deltaTime * 3f;
                lineCarControl.simpleColorCorrection.transform.localPosition = Vector3.Lerp(lineCarControl.simpleColorCorrection.transform.localPosition, cameraTempPos, t);
                lineCarControl.carCamera.fieldOfView = Mathf.Lerp(this.lineCarControl.carCamera.fieldOfView, camerafieldOfViewTarget, t);
            }
        }
    }

    /// <summary>
    /// 切换摄像机
    /// </summary>
    public void SetCameraParent()
    {
        // Cycles between 0 and 1 only; mounts 2 and 3 are reached through SetCameraParent(int) or
        // the starting camera type.
        this.currentCameraParentIndex++;
        if (currentCameraParentIndex >= 2)
        {
            currentCameraParentIndex = 0;
        }

        tran = cameraParent[currentCameraParentIndex];

        this.lineCarControl.SetCarConfig(this.currentCameraParentIndex);
    }

    /// <summary>
    /// 设置摄像机
    /// </summary>
    /// <param name="index">Index.</param>
    public void SetCameraParent(int index)
    {
        // index must fall within 0 to 3, the list built in InitPlayer, and the car config receives
        // the same index.
        tran = cameraParent[index];

        this.lineCarControl.SetCarConfig(index);
    }

    /// <summary>
    /// 撞车结束
    /// </summary>
    public void CarCollisionOver(GameObject aiCar)
    {
        // Skid sound and marks, looping audio and the front light are stopped before the results
        // are built.
        this.lineCarControl.leftSkid.StopAuido();
        this.lineCarControl.leftSkid.enabled = false;
        this.lineCarControl.rightSkid.enabled = false;
        SoundManager.Instance.StopLoopAudio();
        this.lineCarControl.fontLight.SetActive(false);

        // Each mode stores its truncated score in its own slot: One in Score0, Two in Score1,
        // Timer in Score2.
        switch (MapManager.Instance.currentMap.type)
        {
            case ModeType.One:
                PlayerManager.Instance.Score0 = (int)this.score;
                break;
            case ModeType.Two:
                PlayerManager.Instance.Score1 = (int)this.score;
                break;
            case ModeType.Timer:
                PlayerManager.Instance.Score2 = (int)this.score;
                break;
        }

        // The AI car that was hit goes back to the pool, and then the player car enters its crash
        // state.
        PoolW.Instance.HideAICar(aiCar);
        this.lineCarControl.CollisionOver(true);

        // 计分
        OverArgs args = new OverArgs(MapManager.Instance.currentMap.type, (int)score, distance, miss, highSpeedAll, onErrorRoadAllTime);

        // Car offer: if the previous run lasted more than 0 and up to 30 seconds and this one also
        // lasted at most 30, the results suggest car 3 if it is locked, else car 7; Count > 7
        // keeps index 7 in range.
        if (GameMgr.Instance.lastGameTime != 0 && GameMgr.Instance.lastGameTime <= 30f && Time.time - starTime <= 30f && CarManager.Instance.cars.Count > 7)
        {
            if (CarManager.Instance.cars[3].Locked)
            {
                args.showCar3 = true;
            }
            else if (CarManager.Instance.cars[7].Locked)
            {
                args.showCar7 = true;
            }
        }

        // The rating counter rises by one for a run longer than 45 seconds or, failing that, a
        // score of at least 2000; a run meeting both still adds only one.
        if (Time.time - starTime > 45f)
        {
            GameMgr.Instance.showOverRateNum++;
        }
        else if (args.score >= 2000)
        {
            GameMgr.Instance.showOverRateNum++;
        }

        // Once three such runs have been counted, the prompt is offered until PlayerManager
        // records that it was shown.
        if (!PlayerManager.Instance.RateShowed && GameMgr.Instance.showOverRateNum >= 3)
        {
            args.showRate = true;
        }

        // This is stored only after the offer check above, so that check compared against the
        // previous run's length.
        GameMgr.Instance.lastGameTime = Time.time - starTime;
        OverViewPresenter.Instance.ShowPanel(args);
    }

    /// <summary>
    /// 撞车继续
    /// </summary>
    public void GetLife()
    {
        // The results panel is hidden and disabled, then the same start as StartGame runs;
        // starTime is reset, so run length and time achievements count from the resume while
        // score, distance and combo carry on.
        this.lineCarControl.GetLife();
        OverViewPresenter.Instance.HidePanel();
        OverViewPresenter.Instance.enabled = false;
        PauseViewPresenter.Instance.Pause();
        PauseViewPresenter.Instance.pauseAni.Show(() =>
        {
            this.start = true;
            this.starTime = Time.time;
            this.spawnParent.enabled = true;
            PauseViewPresenter.Instance.Resume();
            GameInfoViewPresenter.Instance.ShowPanel();
        });
    }

    /// <summary>
    /// 撞车 时间模式
    /// </summary>
    private void CarTimeOver()
    {
        // At zero the run is over, as after a crash: GameMgr.over stops the countdown, and
        // CarCollisionOver, with no AI car to hide, saves Score2 and shows the results.
        GameMgr.Instance.over = true;
        this.CarCollisionOver(null);
    }

    /// <summary>
    /// 检查速度
    /// </summary>
    private void CheckSpeed()
    {
        // high
        if (this.lineCarControl.CurrentSpeed >= GameMgr.HighSpeed)
        {
            // The high-speed tip is shown once per player, guarded by PlayerManager's flag.
            if (PlayerManager.Instance.FristHS)
            {
                PlayerManager.Instance.FristHS = false;
                PauseViewPresenter.Instance.CreateFristTs(TStype.HighSpeed);
            }
            // 超速分数
            highSpeedAll += Time.deltaTime;
            // highSpeedAll totals the high-speed seconds for the results; highSpeedOnce is the
            // current streak shown on screen and is reset when speed drops.
            highSpeedOnce += Time.deltaTime;

            GameInfoViewPresenter.Instance.UpdateHighSpeed(highSpeedOnce);
            GameInfoViewPresenter.Instance.ShowOrHideHighSpeed(true);

            // High speed scores 50 points per second and middle speed 30, so four seconds at high
            // speed add 200.
            this.score += 50f * Time.deltaTime;

            GameInfoViewPresenter.Instance.UpdateScore((int)score);
        }
        else // middle speed
        {
            //  中速分数！
            if (this.lineCarControl.CurrentSpeed >= GameMgr.MiddleSpeed)
            {
                this.score += 30f * Time.deltaTime;

                GameInfoViewPresenter.Instance.UpdateScore((int)score);
            }

            // Any frame below high speed ends the streak, even at middle speed.
            highSpeedOnce = 0;
            GameInfoViewPresenter.Instance.ShowOrHideHighSpeed(false);
        }
    }

    /// <summary>
    /// 超车时间.
    /// </summary>
    private void OvertakeTime()
    {
        overtaketime -= Time.deltaTime;

        // The combo bar gets roughly a 0 to 1 fraction: 3 seconds times 0.33 gives 0.99.
        GameInfoViewPresenter.Instance.UpdateComboTime(overtaketime * .33f);

        // When the window expires, the combo falls back to 1, the same base the constructor sets.
        if (overtaketime <= 0)
        {
            overtake = false;
            overtakeComboCount = 1;
            GameInfoViewPresenter.Instance.ShowOrHideOverTake(false, overtakeComboCount);
        }
    }

    /// <summary>
    /// 四车道的错误路线.
    /// </summary>
    private void CheckErrorRoad()
    {
        // The car counts as on the wrong lane when its x is below -1; this check runs only in
        // ModeType.Two.
        this.onErrorRoad = lineCarControl.transform.position.x < -1;

        if (onErrorRoad)
        {
            if (PlayerManager.Instance.FristErrorRoad)
            {
                PlayerManager.Instance.FristErrorRoad = false;
                PauseViewPresenter.Instance.CreateFristTs(TStype.ErrorRoad);
            }

            // The total goes into the results, while the current-stretch time restarts at zero
            // whenever the car's x is back at -1 or above.
            this.onErrorRoadAllTime += Time.deltaTime;
            this.onErrorRoadOnceTime += Time.deltaTime;
        }
        else
        {
            this.onErrorRoadOnceTime = 0;
        }

        GameInfoViewPresenter.Instance.UpdateErrorRoad(this.onErrorRoadOnceTime);
    }

    /// <summary>
    /// 距离更新.
    /// </summary>
    private void UpdateDistanceAndSomeThing()
    {
        // Distance is the car's z minus GamePlay's z; the achievement tiers compare this raw value
        // before it is scaled.
        this.distance = lineCarControl.transform.position.z - GamePlay.Instance.transform.position.z;

        // 成就记录最大距离
        if (distance > 5000)
        {
            // Tiers are nested: 15000 is checked only past 5000, and 20000 only past 15000; each
            // Player flag makes its unlock fire once.
            if (!Player.B_Around_the_World_Bronze)
            {
                Player.B_Around_the_World_Bronze = true;
                GameManager.unlockAchievement("ACHIEVEMENT_ID_DISTANCE_1");
            }

            if (distance > 15000)
            {
                if (!Player.B_Around_the_World_Bronze2)
                {
                    Player.B_Around_the_World_Bronze2 = true;
                    GameManager.unlockAchievement("ACHIEVEMENT_ID_DISTANCE_2");
                }
                if (distance > 20000 && !Player.B_Around_the_World_Bronze3)
                {
                    Player.B_Around_the_World_Bronze3 = true;
                    GameManager.unlockAchievement("ACHIEVEMENT_ID_DISTANCE_3");
                }
            }
        }
        // Scaled for display, so a raw 12345 becomes 12.345.
        this.distance = distance * .001f;
        // 计算道路错误.
        if (MapManager.Instance.currentMap.type != ModeType.Timer)
        {
            // Wrong-lane tracking runs only in ModeType.Two; ModeType.One gets neither that check
            // nor the countdown.
            if (MapManager.Instance.currentMap.type == ModeType.Two)
            {
                this.CheckErrorRoad();
            }
        }
        else
        {
            UpdateTime();
        }

        GameInfoViewPresenter.Instance.UpdateDistance(this.distance);
    }

    /// <summary>
    /// 时间模式 更新时间Ui
    /// </summary>
    private void UpdateTime()
    {
        // Time achievements form a chain: because of else-if, only the lowest locked tier is
        // checked, so 120 seconds can unlock only after the 80-second flag is set.
        if (!Player.B_Coffee_Break_Bronze)
        {
            if (Time.time - starTime > 80f)
            {
                GameManager.unlockAchievement("ACHIEVEMENT_ID_TIME_1");
                Player.B_Coffee_Break_Bronze = true;
            }
        }
        else if (!Player.B_Coffee_Break_Bronze2)
        {
            if (Time.time - starTime > 120f)
            {
                GameManager.unlockAchievement("ACHIEVEMENT_ID_TIME_2");
                Player.B_Coffee_Break_Bronze2 = true;
            }
        }
        else if (!Player.B_Coffee_Break_Bronze3)
        {
            if (Time.time - starTime > 150f)
            {
                GameManager.unlockAchievement("ACHIEVEMENT_ID_TIME_3");
                Player.B_Coffee_Break_Bronze3 = true;
            }
        }


        if (!addTime)
        {
            // Each second taken resets timer to exactly 1 and drops any overshoot; on a tick where
            // time reaches zero or below, CarTimeOver runs.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                this.time--;
                timer = 1f;

                GameInfoViewPresenter.Instance.txtTime.text = this.time.ToString();

                if (time <= 0)
                {
                    this.CarTimeOver();
                }
            }
        }
        else
        {
            // Adding time fills timer five times faster than real time and keeps the overshoot, so
            // one real second adds five to time.
            timer += Time.deltaTime * 5;
            if (timer >= 1f)
            {
                this.time++;
                timer -= 1f;
                GameInfoViewPresenter.Instance.txtTime.text = this.time.ToString();
            }
        }
    }

    /// <summary>
    /// 记录 卡车.
    /// </summary>
    public void OverTake(bool isRight)
    {
        // Only overtakes at high speed count; slower passes score nothing.
        if (this.lineCarControl.CurrentSpeed >= GameMgr.HighSpeed)
        {
            if (PlayerManager.Instance.FristCC)
            {
                PlayerManager.Instance.FristCC = false;
                PauseViewPresenter.Instance.CreateFristTs(TStype.OverTake);
            }

            SoundManager.Instance.PlayAudio("CC");
            // miss counts these high-speed overtakes for the run; 30, 50 and 80 unlock nested
            // achievement tiers, once each.
            this.miss++;

            // 记录错误
            if (this.miss >= 30)
            {
                if (!Player.B_Undeath_Bronze)
                {
                    Player.B_Undeath_Bronze = true;
                    GameManager.unlockAchievement("ACHIEVEMENT_ID_NEAR_MISS_1");
                }

                if (this.miss >= 50)
                {
                    if (!Player.B_Undeath_Bronze2)
                    {
                        Player.B_Undeath_Bronze2 = true;
                        GameManager.unlockAchievement("ACHIEVEMENT_ID_NEAR_MISS_2");
                    }
                    if (this.miss >= 80)
                    {
                        if (!Player.B_Undeath_Bronze3)
                        {
                            Player.B_Undeath_Bronze3 = true;
                            GameManager.unlockAchievement("ACHIEVEMENT_ID_NEAR_MISS_3");
                        }
                    }
                }
            }

            // The combo tip appears once, on the first overtake made while a combo window is still
            // open.
            if (overtake)
            {
                if (PlayerManager.Instance.FristCCombo)
                {
                    PlayerManager.Instance.FristCCombo = false;
                    PauseViewPresenter.Instance.CreateFristTs(TStype.OverTakeCombo);
                }
            }

            // Each counted overtake restarts the 3-second window and raises the combo before
            // scoring; from the base of 1, the first pays 200, the next within the window 300, and
            // so on.
            overtake = true;
            overtaketime = 3f;
            overtakeComboCount++;
            int overtakeScore = overtakeComboCount * 100;
            // These use ==, so each fires only on the overtake that brings the combo to exactly
            // 10, 30 or 50.
            if (overtakeComboCount == 10 && !Player.B_On_Fire_Bronze)
            {
                Player.B_On_Fire_Bronze = true;
                GameManager.unlockAchievement("ACHIEVEMENT_ID_COMBO_1");
            }
            if (overtakeComboCount == 30 && !Player.B_On_Fire_Bronze2)
            {
                Player.B_On_Fire_Bronze2 = true;
                GameManager.unlockAchievement("ACHIEVEMENT_ID_COMBO_2");
            }
            if (overtakeComboCount == 50 && !Player.B_On_Fire_Bronze3)
            {
                Player.B_On_Fire_Bronze3 = true;
                GameManager.unlockAchievement("ACHIEVEMENT_ID_COMBO_3");
            }
            GameInfoViewPresenter.Instance.ShowOrHideOverTake(true, overtakeComboCount);
            GameInfoViewPresenter.Instance.ShowOverTakeScore(isRight, overtakeScore.ToString());
            this.score += overtakeScore;
        }
    }
}
