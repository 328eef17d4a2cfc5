// The race scenes Play0..Play3, built in code as the art-less stand-in of the game's scene files:
// the race objects, the looping road with its traffic spawners, and the race's panels.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers and builds the four race scenes. Register gives the engine one builder per map, and
/// each builder runs MakePrefabs first, because the spawners and the pause and over panels read its
/// static prefabs. It then adds the shared managers and canvas, the race controller, the input
/// system, the road, the spawners and four panels. The spawners and the car share startX, which
/// places them on the same lane. Panel fields are linked by name through Kit.Fields, so each string
/// must match a presenter field.
/// </summary>
public static class PlayScenes
{
    /// <summary>
    /// Lane centres are 3.5 apart. startX equals lanes[2], so the race starts on the third lane
    /// from the left.
    /// </summary>
    static readonly float[] lanes = { -5.25f, -1.75f, 1.75f, 5.25f };
    /// <summary>
    /// roadLength is one segment's length; four segments give a loop of 400.
    /// </summary>
    const float startX = 1.75f, roadLength = 100f;

    // The panels' prefabs: first-time tips, reminder, rate prompt, car offers; the time pickup.
    static GameObject[] tips;
    /// <summary>
    /// Kept across builds. pickup is made last in MakePrefabs and doubles as its built-once flag.
    /// </summary>
    static GameObject reminder, rate, car3, car7, pickup;

    public static void Register()
    {
        for (int i = 0; i < 4; i++)
        {
            // A for loop shares one variable across iterations. Without this copy, every lambda
            // would see i = 4 after the loop and build a scene with map index 4.
            int map = i;
            Engine.RegisterScene("Play" + map, () => Build(map));
        }
    }

    static void Build(int map)
    {
        MakePrefabs();
        Camera main;
        Transform canvas = Kit.Common(out main);
        Skidmarks skid = Kit.Add<Skidmarks>("Skidmarks");
        skid.audio = skid.gameObject.AddComponent<AudioSource>();
        skid.audio.clip = Resources.Load<AudioClip>("Sounds/Skid");
        Kit.Add<Move>("Move");

        GamePlay play = Kit.Add<GamePlay>("GamePlay");
        play.transform.position = new Vector3(startX, 0f, 0f);
        play.CameraFollow3 = Kit.Go("CameraFollow3").transform;
        // The score trigger is a box 9 wide, 2 high and 4 deep. Box lifts its centre by half the
        // height so it rests on the ground.
        play.TirggerScoreCar = Prefabs.Box(Kit.Go("TriggerScore"), new Vector3(9f, 2f, 4f), true).gameObject.AddComponent<TriggerScore>();
        InputSystem input = Kit.Add<InputSystem>("InputSystem");
        // Linked to the chosen car's prefab until InitPlayer hands it the car (an empty link would
        // get a blank car).
        input.lineCarControl = Prefabs.Cars()[CarManager.Instance.currentCar.id].GetComponent<LineCarControl>();
        BuildRoad(map);
        BuildSpawners();

        BuildGameInfo(canvas);
        BuildGameView(canvas, input);
        BuildPause(canvas);
        BuildOver(canvas);
    }

    // Four looping segments, each with its walls and the trigger that moves the one behind ahead;
    // the roadside effects: a windmill, scrolling clouds and the wet road's reflection.
    static void BuildRoad(int map)
    {
        RoadSetting road = Kit.Add<RoadSetting>("Road" + map);
        road.roadWay = lanes;
        road.roads = new GameObject[4];
        // distance = 100 × 4 = 400, the length of the whole loop.
        road.distance = roadLength * road.roads.Length;
        for (int i = 0; i < road.roads.Length; i++)
        {
            // Segments start at z = 0, 100, 200 and 300.
            Transform seg = Kit.Go("Segment" + i, road.transform, true, 0f, 0f, i * roadLength).transform;
            road.roads[i] = seg.gameObject;
            for (int side = -1; side <= 1; side += 2)
            {
                // Walls stand at x = ±7.5, outside the outer lanes at ±5.25. They are solid
                // 100-long colliders tagged Wall.
                GameObject wall = Kit.Go(side < 0 ? "WallLeft" : "WallRight", seg, true, side * 7.5f);
                wall.tag = "Wall";
                Prefabs.Box(wall, new Vector3(1f, 2f, roadLength), false);
            }
            // Local z = 1 − 50 = −49, one unit in from the near end of the segment's 100-long
            // span.
            GameObject next = Kit.Go("TriggerNextRoad", seg, true, 0f, 0f, 1f - roadLength / 2f);
            Prefabs.Box(next, new Vector3(20f, 6f, 1f), true);
            next.AddComponent<TriggerNextRoad>();
        }
        // The windmill stands on the second segment, 12 to the right, with blades 8 up.
        FengCheAni mill = Kit.Add<FengCheAni>("Windmill", road.roads[1].transform);
        mill.transform.localPosition = new Vector3(12f, 0f, 0f);
        mill.fengche = new[] { Kit.Go("Blades", mill.transform, true, 0f, 8f).transform };
        GameObject clouds = Kit.Go("Clouds");
        clouds.AddComponent<MeshRenderer>();
        clouds.AddComponent<ScrollingUVs>().uvAnimationRate = new Vector2(0.02f, 0f);
        Kit.Add<ReflectionProbe>("Reflection").gameObject.AddComponent<RealtimeReflection>();
    }

    // The spawners ride with the car: one per lane ahead (in mode Two the two left lanes come
    // towards the car), the trigger behind that takes cars back, and the timer mode's pickups.
    static void BuildSpawners()
    {
        SpawnParent parent = Kit.Add<SpawnParent>("SpawnParent");
        parent.transform.position = new Vector3(startX, 0f, 0f);
        // Moving triggers: kinematic, so that the hiding trigger meets the pickups too.
        parent.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        bool twoWay = MapManager.Instance.currentMap.type == ModeType.Two;
        for (int i = 0; i < lanes.Length; i++)
        {
            // The parent sits at startX, so local x = lane − startX gives world x = lane: lane 0
            // is local −7. Each spawner is 150 ahead.
            GameObject spawn = Kit.Go("SpawnCar" + i, parent.transform, true, lanes[i] - startX, 0f, 150f);
            // Only lanes 0 and 1 (−5.25 and −1.75) are below −1, so only they face back.
            if (twoWay && lanes[i] < -1f)
                spawn.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            Prefabs.Box(spawn, new Vector3(3f, 2f, 12f), true);
            // The lane index is cast straight to Way, so Way's order must match the lanes'.
            spawn.AddComponent<SpawnCar>().way = (Way)i;
        }
        // Local x = −startX puts the hide trigger at world x 0. At 24 wide it spans all four
        // lanes, 20 behind the car.
        Prefabs.Box(Kit.Go("TriggerHideCar", parent.transform, true, -startX, 0f, -20f), new Vector3(24f, 4f, 4f), true).gameObject.AddComponent<TriggerHideCar>();
        SpawnTime time = Kit.Add<SpawnTime>("SpawnTime", parent.transform);
        time.transform.localPosition = new Vector3(0f, 0f, 120f);
        // SpawnTime's private addTime is the pickup made in MakePrefabs. SpawnTime starts
        // disabled.
        Prefabs.SetField(time, "addTime", pickup);
        time.enabled = false;
    }

    static void BuildGameInfo(Transform canvas)
    {
        GameInfoViewPresenter info = Kit.Panel<GameInfoViewPresenter>("GameInfo", canvas, true);
        Transform panel = info.UIGameObject.transform;
        Kit.Fields(info, panel, "imgSpeed", "txtScore", "txtDistance", "imgTimeBg", "imgTime", "imgHighSpeed", "imgErrorRoad", "imgOverTake");
        Kit.Fields(info, info.imgSpeed.transform, "imgIndic", "txtCurrentSpeed", "txtCurrentGear");
        Kit.Fields(info, info.imgTime.transform, "txtTime");
        Kit.Fields(info, info.imgHighSpeed.transform, "txtHighSpeed");
        Kit.Fields(info, info.imgErrorRoad.transform, "txtErrorRoadTime");
        Kit.Fields(info, info.imgOverTake.transform, "txtCombo", "imgComboTime");
        // txtDis is made with Kit.Txt, not Fields, so it carries the KM text from the start.
        info.txtDis = Kit.Txt("txtDis", panel, "KM");
        info.txtTime.text = "60";
        info.txtScore.text = "0";
        info.txtCurrentGear.text = "1";
        info.imgHighSpeed.gameObject.SetActive(false);
        // Score labels sit at x = −200 and 200 on either side of the panel.
        info.LeftScoreAni = ScoreLabel("LeftScoreAni", panel, -200f);
        info.RightScoreAni = ScoreLabel("RightScoreAni", panel, 200f);
        info.uiMoveAni = Kit.Add<UIMoveAni>("SpeedLines", panel);
        // The two speed-line backgrounds are stacked 150 apart.
        info.uiMoveAni.BGs = new[] { Kit.Go("Lines0", info.uiMoveAni.transform).transform, Kit.Go("Lines1", info.uiMoveAni.transform, true, 0f, -150f).transform };
    }

    static ScoreAni ScoreLabel(string name, Transform panel, float x)
    {
        ScoreAni ani = Kit.Add<ScoreAni>(name, panel);
        ani.transform.localPosition = new Vector3(x, 0f, 0f);
        // Adding Text gives the object a RectTransform, which the next line's cast needs.
        ani.txt = ani.gameObject.AddComponent<Text>();
        ani.rct = (RectTransform)ani.transform;
        // Position rises from 0 to 1 while alpha falls from 1 to 0. The label starts inactive.
        ani.positionAc = Kit.Curve(0f, 0f, 1f, 1f);
        ani.alphaAc = Kit.Curve(0f, 1f, 1f, 0f);
        ani.gameObject.SetActive(false);
        return ani;
    }

    // The driving buttons; the three control groups (tilt, arrows, wheel) show by control type.
    static void BuildGameView(Transform canvas, InputSystem input)
    {
        GameViewPresenter view = Kit.Panel<GameViewPresenter>("GameView", canvas, true);
        Transform panel = view.UIGameObject.transform;
        Kit.Fields(view, panel, "btnFull", "btnHorn", "btnCamera", "btnPause");
        view.imgFull = Kit.Img("imgFull", view.btnFull.transform);
        // The three control groups start hidden; InputSystem holds each one.
        input.gControll = Kit.Go("TiltControl", panel, false);
        Kit.Fields(view, input.gControll.transform, "btnThrottleG", "btnBrakeG");
        input.aControll = Kit.Go("ArrowControl", panel, false);
        Kit.Fields(view, input.aControll.transform, "btnSteerLeft", "btnSteerRight", "btnThrottleA");
        // The object is named btnBrakeA1 but linked to btnBrakeA, so Kit.Btn is used; Fields names
        // the object after the field.
        view.btnBrakeA = Kit.Btn("btnBrakeA1", input.aControll.transform);
        input.wControll = Kit.Go("WheelControl", panel, false);
        input.steeringWheel = Kit.Add<SteeringWheel>("SteeringWheel", input.wControll.transform);
        Kit.Fields(view, input.wControll.transform, "btnThrottleW", "btnBrakeW");
    }

    // The pause panel (the run's figures, resume, restart, quit; settings) and the countdown,
    // which runs outside the panel.
    static void BuildPause(Transform canvas)
    {
        PauseViewPresenter pause = Kit.Panel<PauseViewPresenter>("Pause", canvas, false);
        Transform panel = pause.UIGameObject.transform;
        Kit.Fields(pause, panel, "imgPause", "imgSet");
        Kit.Fields(pause, pause.imgPause.transform, "txtScore", "txtDistance", "txtMiss", "txtHightSpeed",
            "btnResume", "btnRestart", "btnQuit", "btnShowSet", "btnGame1", "btnGame2", "btnRank");
        Kit.Fields(pause, pause.imgSet.transform, "btnMirrors", "btnSound", "btnLevel", "btnCloseSet");
        Kit.Fields(pause, pause.btnMirrors.transform, "imgonmirrors", "imgoffmirrors");
        Kit.Fields(pause, pause.btnSound.transform, "imgonsound", "imgoffsound");
        // Option order matches the garage's settings dropdowns, so an index means the same in
        // both.
        pause.dropCamera = Drop("dropCamera", pause.imgSet.transform, "VIEW 1", "VIEW 2", "VIEW 3", "VIEW 4");
        pause.dropControl = Drop("dropControl", pause.imgSet.transform, "TILT", "BUTTONS", "WHEEL");
        pause.imgSet.gameObject.SetActive(false);
        // Wired here as the scene file wires them, to the SDK calls of the garage's buttons.
        pause.btnRank.onClick.AddListener(GameManager.ShowLeaderboardsRequested);
        pause.btnLevel.onClick.AddListener(GameManager.ShowAchievementsRequested);

        // The countdown hangs on the canvas, outside the pause panel, so hiding the panel leaves
        // it. It uses sprites UI/count0 to UI/count3.
        pause.pauseAni = Kit.Add<PauseAni>("PauseAni", canvas, false);
        pause.pauseAni.img = pause.pauseAni.gameObject.AddComponent<Image>();
        pause.pauseAni.daosu = Kit.Sprites("UI/count", 4);
        // Indices follow MakePrefabs' text order: high speed, overtake, combo, wrong side.
        pause.tsHighSpeed = tips[0];
        pause.tsOverTake = tips[1];
        pause.tsOverTakeCombo = tips[2];
        pause.tsErrorRoad = tips[3];
        pause.Reminder = reminder;
    }

    // The results: a line per score source with its coins, then (after 2 s) the crash box with
    // the revive offer and its countdown, then the game-over buttons.
    static void BuildOver(Transform canvas)
    {
        OverViewPresenter over = Kit.Panel<OverViewPresenter>("Over", canvas, false);
        Transform panel = over.UIGameObject.transform;
        Kit.Fields(over, panel, "imgBroken", "imgCrashed", "imgOver");
        string[] rows = { "Score", "Distance", "Miss", "HighSpeedTime", "ErrorRoadTime", "TotalCoins" };
        for (int i = 0; i < rows.Length; i++)
        {
            // Rows go down 40 units at a time from y = 0.
            Transform row = Kit.Go("row" + rows[i], panel, true, 0f, -40f * i).transform;
            if (i < 5)
                Kit.Fields(over, row, "txt" + rows[i], "txt" + rows[i].Replace("Time", "") + "Coins");
            else
                Kit.Fields(over, row, "txtTotalCoins");
        }
        // The crash box hangs under imgCrashed. Its img belongs to TangkuangAni, while its two
        // buttons are fields of the over panel.
        over.tangkuangAni = Kit.Add<TangkuangAni>("Tangkuang", over.imgCrashed.transform);
        Kit.Fields(over.tangkuangAni, over.tangkuangAni.transform, "img");
        Kit.Fields(over, over.tangkuangAni.transform, "btnFree", "btnCancel");
        over.imgCrashed.gameObject.SetActive(false);
        Kit.Fields(over, over.imgOver.transform, "btnRestart", "btnMenu", "btnRank", "btnLevel", "btnShare");
        // The object name btnRateGame differs from the field btnRate, so it is made with Kit.Btn.
        over.btnRate = Kit.Btn("btnRateGame", over.imgOver.transform, GameManager.RateGame);
        over.btnRank.onClick.AddListener(GameManager.ShowLeaderboardsRequested);
        over.btnLevel.onClick.AddListener(GameManager.ShowAchievementsRequested);
        over.btnShare.onClick.AddListener(GameManager.ShareOther);
        over.imgOver.gameObject.SetActive(false);
        over.rate = rate;
        over.car3 = car3;
        over.car7 = car7;
    }

    static Dropdown Drop(string name, Transform parent, params string[] options)
    {
        Dropdown d = Kit.Add<Dropdown>(name, parent);
        foreach (string o in options)
            d.options.Add(new Dropdown.OptionData(o));
        return d;
    }

    static void MakePrefabs()
    {
        // pickup is assigned last, so a build that threw partway leaves it null and the next build
        // starts over.
        if (pickup != null)
            return;
        string[] text = { "HIGH SPEED: 100 KM/H AND MORE SCORES MORE", "OVERTAKE AT HIGH SPEED FOR POINTS",
            "OVERTAKE AGAIN WITHIN 3 SECONDS: COMBO", "WRONG SIDE OF THE ROAD" };
        tips = new GameObject[4];
        for (int i = 0; i < 4; i++)
            tips[i] = Tip("Tip" + i, text[i]);
        reminder = Tip("Reminder", "KEEP DRIVING");

        // Built as an inactive root so nothing in it wakes; Prefabs.Keep activates it under the
        // engine's holder.
        RatePanel r = Kit.Add<RatePanel>("RatePanel", null, false);
        Kit.Txt("txtRate", r.transform, "ENJOYING THE RACE? RATE IT!");
        Kit.Fields(r, r.transform, "btnRate", "btnCanel");
        rate = Prefabs.Keep(r.gameObject);
        car3 = CarOffer("CarOffer3");
        car7 = CarOffer("CarOffer7");

        // The pickup is a 2-unit trigger cube tagged AddTime.
        GameObject p = Kit.Go("AddTime", null, false);
        p.tag = "AddTime";
        Prefabs.Box(p, new Vector3(2f, 2f, 2f), true);
        p.AddComponent<TriggerAddTime>();
        pickup = Prefabs.Keep(p);
    }

    static GameObject Tip(string name, string text)
    {
        // Each tip is an inactive root with its text and a close button, kept as a prefab.
        TipPanel tip = Kit.Add<TipPanel>(name, null, false);
        Kit.Txt("txtTip", tip.transform, text);
        Kit.Fields(tip, tip.transform, "btnClose");
        return Prefabs.Keep(tip.gameObject);
    }

    static GameObject CarOffer(string name)
    {
        // Car offers share one layout; the two differ only in name.
        OverTanKuang offer = Kit.Add<OverTanKuang>(name, null, false);
        Kit.Fields(offer, offer.transform, "carPrice", "btnBuy", "btnCanel");
        return Prefabs.Keep(offer.gameObject);
    }
}
