// Scene "Garage", built in code as the art-less stand-in of the game's scene file: the car stand
// and its cameras, the cars panel (stats, upgrades, palette, lock, offers), the map and mode panel
// with its fade and loading screen, the settings, the bonus spin and the message window.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the garage scene in code. Kit.Common supplies the managers, main camera and canvas. The
/// stand and cameras come next, then the message window, cars panel, map panel, settings and bonus,
/// in that order, because the cars panel stores the message window and the map panel stores the
/// cars panel's UI root. Most inspector links are made by name through Kit.Fields, so each string
/// must match a field of the target component or the reflection lookup throws. The two offer
/// prefabs live in static fields and are built only when missing, so later builds of the scene
/// reuse them.
/// </summary>
public static class GarageScene
{
    /// <summary>
    /// Static so they outlive one Build. A destroyed Unity object tests false, so BuildCars
    /// rebuilds an offer once its prefab is gone.
    /// </summary>
    static GameObject gift, removeAds;

    public static void Build()
    {
        Camera main;
        Transform canvas = Kit.Common(out main);

        // The car stand turns the car; the orbit camera circles it and the tour camera waits hidden.
        GameObject stand = Kit.Go("CarStand");
        stand.AddComponent<CarContainerRotate>().speed = 20f;
        CameraRotate orbit = main.gameObject.AddComponent<CameraRotate>();
        // The orbit camera aims at a point one unit above the origin, where the stand sits.
        orbit.targetObject = Kit.Go("CamTarget", null, true, 0f, 1f, 0f).transform;
        orbit.bodyColor = stand.transform;
        CameraMove tour = Kit.Add<CameraMove>("TourCamera", null, false);
        tour.gameObject.AddComponent<Camera>();
        tour.currentCamera = tour.transform;
        tour.mat = new Material((Shader)null);
        tour.points = new CameraMovePosition[3];
        for (int i = 0; i < tour.points.Length; i++)
        {
            // Tour points are 120 degrees apart on a circle of radius 6. For i = 1, a ≈ 2.094 rad,
            // so the start is (5.20, 1.5, 3.00); the end is one radian further round and one unit
            // higher.
            float a = i * 120f * Mathf.Deg2Rad;
            tour.points[i] = new CameraMovePosition
            {
                startPos = Kit.Go("TourStart" + i, null, true, 6f * Mathf.Sin(a), 1.5f, -6f * Mathf.Cos(a)).transform,
                endPos = Kit.Go("TourEnd" + i, null, true, 6f * Mathf.Sin(a + 1f), 2.5f, -6f * Mathf.Cos(a + 1f)).transform,
                t = 0.4f
            };
        }
        // The drag area on the canvas gets both the orbit and the tour camera.
        DragCamera drag = Kit.Add<DragCamera>("dragCar", canvas);
        drag.cr = orbit;
        drag.cm = tour;

        // Built first because BuildCars stores it in the cars panel.
        MessageWindow message = BuildMessage(canvas);
        CarsViewPresenter cars = BuildCars(canvas, stand, orbit, message);
        BuildMap(canvas, cars.UIGameObject);
        BuildSet(canvas);
        BuildBonus(canvas);
        // Moved to the end of the canvas's children so it draws over the panels added after it.
        message.transform.SetAsLastSibling();
    }

    static MessageWindow BuildMessage(Transform canvas)
    {
        MessageWindow m = Kit.Add<MessageWindow>("MessageWindow", canvas);
        // tanchang and tusi are linked first because the next two calls read them as parents for
        // their own children.
        Kit.Fields(m, m.transform, "tanchang", "tusi");
        Kit.Fields(m, m.tanchang.transform, "txtMessageTanKuang", "btnFree", "btnCanel");
        Kit.Fields(m, m.tusi.transform, "txtMessageTuSi");
        m.txtMessageTanKuang.text = "NOT ENOUGH COINS";
        return m;
    }

    static CarsViewPresenter BuildCars(Transform canvas, GameObject stand, CameraRotate orbit, MessageWindow message)
    {
        // Only the cars panel starts with its UI root shown; map and settings start hidden.
        CarsViewPresenter cars = Kit.Panel<CarsViewPresenter>("Cars", canvas, true);
        Transform ui = cars.UIGameObject.transform;
        Kit.Fields(cars, ui, "txtPlayerCoin", "btnBack", "btnNext", "btnPreCar", "btnNextCar", "btnGetFree", "btnColor",
            "btnShare", "btnRank", "btnLevel", "btnSet", "btnRemoveAds", "btnGift", "imgData", "imgColor", "objLock");
        cars.objNext = cars.btnNext.gameObject;
        // btnGetFree's image gets a ColorAAni with white as min and yellow as tomax.
        ColorAAni pulse = cars.btnGetFree.gameObject.AddComponent<ColorAAni>();
        pulse.img = cars.btnGetFree.image;
        pulse.min = Color.white;
        pulse.tomax = Color.yellow;

        // The stats: a row per stat (value, bar, Max mark) and its upgrade button (price, success effect).
        Transform data = cars.imgData.transform;
        string[] rows = { "SPD", "BRAKE", "FUEL", "ACC" };
        string[] stats = { "Speed", "Brake", "Fuel", "Acc" };
        for (int i = 0; i < 4; i++)
        {
            // Rows sit 40 units apart: y = 60, 20, −20, −60 for SPD, BRAKE, FUEL, ACC.
            Transform row = Kit.Go(rows[i], data, true, 0f, 60f - 40f * i).transform;
            // Names are built from stats: i = 2 gives txtFuel, imgFuel and imgMaxFuel. A name
            // CarsViewPresenter lacks leaves GetField null and makes Kit.Fields throw.
            Kit.Fields(cars, row, "txt" + stats[i], "img" + stats[i], "imgMax" + stats[i]);
            // The upgrade button is created under the data panel, not the row, so it is read back
            // through its public field to place it and hang its children on it.
            Kit.Fields(cars, data, "btnUp" + stats[i]);
            Transform up = ((Button)typeof(CarsViewPresenter).GetField("btnUp" + stats[i]).GetValue(cars)).transform;
            up.localPosition = new Vector3(200f, 60f - 40f * i, 0f);
            Kit.Fields(cars, up, "txt" + stats[i] + "UpCoins");
            // The success effect starts inactive under its button. Its UpSuccessAni is stored in
            // the matching up field, such as upSpeed.
            GameObject effect = Kit.Go("up" + stats[i], up, false);
            UpSuccessAni ani = effect.AddComponent<UpSuccessAni>();
            ani.targetPos = new Vector3(0f, 30f, 0f);
            typeof(CarsViewPresenter).GetField("up" + stats[i]).SetValue(cars, ani);
        }

        // The palette: coloured buttons, the selection ring, apply.
        Transform palette = cars.imgColor.transform;
        string[] names = { "White", "Red", "Orange", "Yellow", "Green", "Blue", "Purple", "Black" };
        // Orange and purple have no Color constant, so they are given as RGBA.
        Color[] colors = { Color.white, Color.red, new Color(1f, 0.5f, 0f, 1f), Color.yellow, Color.green, Color.blue, new Color(0.5f, 0f, 0.5f, 1f), Color.black };
        cars.btnColors = new Button[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            cars.btnColors[i] = Kit.Btn("btn" + names[i], palette);
            // Buttons are 40 apart from x = −140, so the eighth, Black, lands at 140 and the row
            // is centred on zero.
            cars.btnColors[i].transform.localPosition = new Vector3(-140f + 40f * i, 0f, 0f);
            cars.btnColors[i].image.color = colors[i];
        }
        Kit.Fields(cars, palette, "btnApplyColor", "imgColorSelect");
        // The selection ring and the whole palette start hidden.
        cars.imgColorSelect.gameObject.SetActive(false);
        cars.imgColorSelect.gameObject.AddComponent<ColorCircle>();
        cars.imgColor.gameObject.SetActive(false);

        // The lock: buy button, the price by unlock type, and the unlock spin that leaves it while it plays.
        Transform lockUi = cars.objLock.transform;
        Kit.Txt("txtLocked", lockUi, "LOCKED");
        Kit.Fields(cars, lockUi, "btnBuyCar", "unLockAni");
        // Each unlock type (coin, ad, money) gets its own holder under the lock with one price
        // label.
        Kit.Fields(cars, Kit.Go("priceCoin", lockUi).transform, "txtCarCoinC");
        Kit.Fields(cars, Kit.Go("priceAd", lockUi).transform, "txtCarCoinA");
        Kit.Fields(cars, Kit.Go("priceMoney", lockUi).transform, "txtCarCoinM");

        Kit.Fields(cars, ui, "imgdown", "goldCoinsPF");
        // imgdown's Image is added here, not by Fields. Its alpha curve runs from 1 at t = 0 to 0
        // at t = 1.
        cars.imgdown.img = cars.imgdown.gameObject.AddComponent<Image>();
        cars.imgdown.alphaAc = Kit.Curve(0f, 1f, 1f, 0f);
        cars.imgdown.gameObject.SetActive(false);
        cars.goldCoinsPF.AddComponent<CoinPartic>();
        cars.goldCoinsPF.SetActive(false);

        // ggo hangs on the presenter itself, not on its UI root, so hiding the UI root does not
        // hide it. It starts inactive with a rotating spinner inside.
        cars.ggo = Kit.Go("ggo", cars.transform, false);
        Kit.Go("Spinner", cars.ggo.transform).AddComponent<RotationAni>();
        cars.messageWindow = message;
        cars.CarPos = stand;
        cars.cameraRotate = orbit;
        if (!gift)
            gift = Offer("BigGift", GameContext.BigGiftItem);
        if (!removeAds)
            removeAds = Offer("RemoveAdsOffer", GameContext.RemoveAdsItem);
        cars.biggift = gift;
        cars.removeAds = removeAds;
        return cars;
    }

    static GameObject Offer(string name, string item)
    {
        // A root object with no parent, turned into a prefab by Engine.MakePrefab; the offer
        // returns whatever that call returns.
        BigGiftPanel p = Kit.Add<BigGiftPanel>(name);
        p.iapname = item;
        Kit.Fields(p, p.transform, "btnGetGift", "btnCanel");
        return Engine.MakePrefab(p.gameObject);
    }

    static void BuildMap(Transform canvas, GameObject carsUi)
    {
        MapViewPresenter map = Kit.Panel<MapViewPresenter>("Map", canvas, false);
        Transform ui = map.UIGameObject.transform;
        Kit.Fields(map, ui, "txtBiaoTi", "txtPlayerCoin", "btnGetFree", "btnBack", "imgScene", "imgType", "goldCoinsPF");
        map.goldCoinsPF.AddComponent<CoinPartic>();
        map.goldCoinsPF.SetActive(false);
        // carContatiner receives the cars panel's UI root passed in from Build.
        map.carContatiner = carsUi;

        // Maps: a button each; a locked one is covered by its lock button with the price by unlock type.
        Transform scene = map.imgScene.transform;
        // Four slots, one per map button made in the loop below.
        map.btnLockeds = new Button[4];
        map.txtMapPricesCoin = new Text[4];
        map.txtMapPricesAd = new Text[4];
        map.txtMapPricesIap = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            Kit.Fields(map, scene, "btnMap" + i);
            Button b = (Button)typeof(MapViewPresenter).GetField("btnMap" + i).GetValue(map);
            // Map buttons are 200 apart: x = −300, −100, 100, 300.
            b.transform.localPosition = new Vector3(-300f + 200f * i, 0f, 0f);
            MapUnLockAni ani = b.gameObject.AddComponent<MapUnLockAni>();
            ani.UpRectTransform = (RectTransform)Kit.Go("up", b.transform).transform;
            ani.DownRectTransform = (RectTransform)Kit.Go("down", b.transform).transform;
            // The lock button is a child of its map button and is read back by reflection into
            // btnLockeds.
            Kit.Fields(map, b.transform, "btnLocked" + i);
            map.btnLockeds[i] = (Button)typeof(MapViewPresenter).GetField("btnLocked" + i).GetValue(map);
            Transform l = map.btnLockeds[i].transform;
            map.txtMapPricesCoin[i] = Kit.Txt("txtCoins" + i, Kit.Go("coin" + i, l).transform);
            map.txtMapPricesAd[i] = Kit.Txt("txtAds" + i, Kit.Go("ad" + i, l).transform);
            map.txtMapPricesIap[i] = Kit.Txt("txtPrice" + i, Kit.Go("iap" + i, l).transform);
        }
        Kit.Fields(map, scene, "imgMapbg", "btnNext");
        Slide(map.btnNext);

        // Modes: a button each, the best score of the three scored modes, and Play.
        Transform type = map.imgType.transform;
        map.txtTypeScores = new Text[3];
        // Four mode buttons but only three score labels: i = 3 gets none.
        for (int i = 0; i < 4; i++)
        {
            Kit.Fields(map, type, "btnType" + i);
            Button b = (Button)typeof(MapViewPresenter).GetField("btnType" + i).GetValue(map);
            b.transform.localPosition = new Vector3(-300f + 200f * i, 0f, 0f);
            if (i < 3)
                map.txtTypeScores[i] = Kit.Txt("txtScore" + i, b.transform);
        }
        Kit.Fields(map, type, "imgMapbg2", "btnPlay");
        Slide(map.btnPlay);
        // The mode list starts hidden while the map list shows.
        map.imgType.gameObject.SetActive(false);

        // Play fades to black, then the loading screen loads the race.
        ColorAni fade = Kit.Add<ColorAni>("Fade", map.transform, false);
        fade.img = fade.gameObject.AddComponent<Image>();
        fade.c = new Color(0f, 0f, 0f, 0f);
        fade.b = Color.black;
        map.colorAni = fade;
        LoadImg load = Kit.Add<LoadImg>("Loading", map.transform, false);
        load.gameObject.AddComponent<Image>();
        load.imgload = Kit.Img("imgload", load.transform);
        // Kit.Sprites loads "Maps/map0" to "Maps/map3", one per map, through Resources.Load.
        load.mapSprite = Kit.Sprites("Maps/map", 4);
        FrameAni runner = Kit.Add<FrameAni>("Runner", load.transform);
        runner.img = runner.gameObject.AddComponent<Image>();
        runner.sps = Kit.Sprites("Loading/frame", 4);
        map.load = load.gameObject;
    }

    /// <summary>
    /// Adds a PositionAni with x = 300 whose curve runs from 1 at t = 0 to 0 at t = 1. It starts
    /// disabled, so it does nothing until something enables it.
    /// </summary>
    static void Slide(Button b)
    {
        PositionAni ani = b.gameObject.AddComponent<PositionAni>();
        ani.x = 300f;
        ani.positionAc = Kit.Curve(0f, 1f, 1f, 0f);
        ani.enabled = false;
    }

    static void BuildSet(Transform canvas)
    {
        SetViewPresenter set = Kit.Panel<SetViewPresenter>("Set", canvas, false);
        Kit.Fields(set, set.UIGameObject.transform, "imgSet");
        Transform s = set.imgSet.transform;
        Kit.Fields(set, s, "btnSound", "btnMirrors", "btnClose", "dropCamera", "dropControl");
        Kit.Fields(set, set.btnSound.transform, "imgonsound", "imgoffsound");
        Kit.Fields(set, set.btnMirrors.transform, "imgonmirrors", "imgoffmirrors");
        // Options are added in order, so index 0 is VIEW 1 and TILT.
        foreach (string o in new[] { "VIEW 1", "VIEW 2", "VIEW 3", "VIEW 4" })
            set.dropCamera.options.Add(new Dropdown.OptionData(o));
        foreach (string o in new[] { "TILT", "BUTTONS", "WHEEL" })
            set.dropControl.options.Add(new Dropdown.OptionData(o));
    }

    // The bonus spin: a strip of prizes scrolled past the marker; its buttons are wired in the scene.
    static void BuildBonus(Transform canvas)
    {
        Bonus bonus = Kit.Add<Bonus>("Bonus", canvas);
        Kit.Fields(bonus, bonus.transform, "check");
        // The marker sits 60 units above the prize strip.
        bonus.check.transform.localPosition = new Vector3(0f, 60f, 0f);
        Transform strip = Kit.Go("Prizes", bonus.transform).transform;
        bonus.imgBonus = new Image[6];
        for (int i = 0; i < 6; i++)
        {
            bonus.imgBonus[i] = Kit.Img("prize" + i, strip);
            // Six 160-wide prizes at x = −400 + 160·i end at 400 and touch edge to edge.
            bonus.imgBonus[i].transform.localPosition = new Vector3(-400f + 160f * i, 0f, 0f);
            bonus.imgBonus[i].rectTransform.sizeDelta = new Vector2(160f, 160f);
        }
        // ac runs from 3 at t = 0 to 1 at t = 1. ac2 passes through (0, 0.5), (0.25, 1) and (1,
        // 1).
        bonus.ac = Kit.Curve(0f, 3f, 1f, 1f);
        bonus.ac2 = Kit.Curve(0f, 0.5f, 0.25f, 1f, 1f, 1f);
        // Both buttons are wired straight to the Bonus component's own methods.
        bonus.btnBonusStart = Kit.Btn("btnBonusStart", bonus.transform, bonus.StartBonusGame);
        bonus.btnBonusBack = Kit.Btn("btnBonusBack", bonus.transform, bonus.BackBonusGame);
    }
}
