/*
 * Runs the two-step track picker: first a map, then a game mode, then Play. Clicks registered in
 * Awake carry an index 0 to 3 that picks an entry in MapManager.Instance.mapList or a ModeType,
 * and the choice is written to MapManager.Instance.currentMap. Two highlight images are
 * re-parented under the chosen map and mode buttons. A locked map shows a lock button whose click
 * unlocks it by ads, coins or in-app purchase, depending on its unLockType. Afterwards
 * UpdateMapinfo or UpdateMapbg refresh labels and highlight. The panel passes itself as the
 * IGetCoinsUpdate receiver to ad and message calls.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 选择场景面板
/// </summary>
public class MapViewPresenter : PanelBase<MapViewPresenter>, IGetCoinsUpdate
{
    public Button btnMap0;
    public Button btnMap1;
    public Button btnMap2;
    public Button btnMap3;

    /// <summary>
    /// Rest positions of the map buttons, captured in Start. ShowScene offsets the buttons from
    /// these and animates them back.
    /// </summary>
    private Vector3 btnMap0RctPos;
    private Vector3 btnMap1RctPos;
    private Vector3 btnMap2RctPos;
    private Vector3 btnMap3RctPos;

    /// <summary>
    /// Rest positions of the mode buttons, used the same way by ShowType.
    /// </summary>
    private Vector3 btnType0RctPos;
    private Vector3 btnType1RctPos;
    private Vector3 btnType2RctPos;
    private Vector3 btnType3RctPos;
    public Button btnType0;
    public Button btnType1;
    public Button btnType2;
    public Button btnType3;
    public Button btnPlay;
    public Button btnNext;
    public Button btnBack;
    public Button btnLocked0;
    public Button btnLocked1;
    public Button btnLocked2;
    public Button btnLocked3;
    public Button btnGetFree;

    /// <summary>
    /// Indexed like mapList. Each entry's transform.parent must carry the card's MapUnLockAni,
    /// which the unlock paths and UpdateMapinfo fetch from there.
    /// </summary>
    public Button[] btnLockeds;

    public Image imgScene;
    public Image imgType;
    public Image imgMapbg;
    public Image imgMapbg2;

    public Text txtBiaoTi;
    public Text txtPlayerCoin;
    /// <summary>
    /// Per-map price labels for the three unlock methods. The parent of each label is the group
    /// that is switched off when that method does not apply.
    /// </summary>
    public Text[] txtMapPricesCoin;
    public Text[] txtMapPricesAd;
    public Text[] txtMapPricesIap;
    /// <summary>
    /// UpdateTextScore writes only indices 0 to 2.
    /// </summary>
    public Text[] txtTypeScores;

    public GameObject carContatiner;

    public GameObject load;

    /// <summary>
    /// 右边选择赛道按钮动画
    /// </summary>
    private PositionAni positionAni;

    public GameObject goldCoinsPF;

    /// <summary>
    /// 指示动画
    /// </summary>
    private PositionAni positionPlayAni;

    /// <summary>
    /// 变黑动画
    /// </summary>
    public ColorAni colorAni;

    protected override void Awake()
    {
        base.Awake();
        // The trailing argument is the index the handler receives, so each button's index must
        // match its map's position in mapList.
        RegisterBtn(btnMap0, SelectedMap, 0);
        RegisterBtn(btnMap1, SelectedMap, 1);
        RegisterBtn(btnMap2, SelectedMap, 2);
        RegisterBtn(btnMap3, SelectedMap, 3);
        RegisterBtn(btnType0, SelectedType, 0);
        RegisterBtn(btnType1, SelectedType, 1);
        RegisterBtn(btnType2, SelectedType, 2);
        RegisterBtn(btnType3, SelectedType, 3);
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnLocked0, UnLockedMap, 0);
        RegisterBtn(btnLocked1, UnLockedMap, 1);
        RegisterBtn(btnLocked2, UnLockedMap, 2);
        RegisterBtn(btnLocked3, UnLockedMap, 3);
        RegisterBtn(btnGetFree, OnBtnGetFreeClick);
    }

    private void Start()
    {
        // These rest positions must be captured before ShowScene or ShowType run with showAni.
        // Otherwise the slide would start from an offset around the zero vector.
        btnMap0RctPos = btnMap0.transform.localPosition;
        btnMap1RctPos = btnMap1.transform.localPosition;
        btnMap2RctPos = btnMap2.transform.localPosition;
        btnMap3RctPos = btnMap3.transform.localPosition;
        btnType0RctPos = btnType0.transform.localPosition;
        btnType1RctPos = btnType1.transform.localPosition;
        btnType2RctPos = btnType2.transform.localPosition;
        btnType3RctPos = btnType3.transform.localPosition;

        // The PositionAni components live on btnNext and btnPlay, and Init runs here before
        // ShowScene or ShowType call Show.
        positionAni = btnNext.GetComponent<PositionAni>();
        positionAni.Init();
        positionPlayAni = btnPlay.GetComponent<PositionAni>();
        positionPlayAni.Init();
        UpdateMapinfo();
    }

    void OnBtnGetFreeClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // No completion action is passed; this panel goes along as the coin-update receiver.
        GameContext.gameContext.WatchVedio(AdGetType.GetCoinInGrage, null, this);
    }

    void OnBtnPlayClick()
    {
        SoundManager.Instance.PlayAudio("PlayClick");
        // Turning off these Button components blocks get-free and back clicks while the fade runs.
        // Load is handed to the fade animation as its callback.
        btnGetFree.enabled = false;
        btnBack.enabled = false;
        colorAni.Show(Load);
    }

    void OnBtnNextClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        ShowType(true);
    }

    void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // Back works on two levels. From mode selection it returns to map selection without
        // leaving the panel; from map selection it closes the panel and opens the car panel.
        if (imgType.gameObject.activeSelf) //如果在type选择界面
        {
            imgScene.gameObject.SetActive(true);
            imgType.gameObject.SetActive(false);
        }
        else //如果在场景选择界面
        {
            HidePanel();
            CarsViewPresenter.Instance.ShowPanel();
        }
    }
    private void UnLockedMap(int i)
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // The map's unLockType decides the path. Any other value does nothing beyond the click
        // sound.
        switch (MapManager.Instance.mapList[i].unLockType)
        {
            case UnLockType.Ads:
                GameContext.gameContext.WatchVedio(AdGetType.GetMap, () =>
                {
                    // Each watched ad raises AdNum, and then Price is read again. At zero or
                    // below, the map unlocks and becomes current; otherwise only the labels are
                    // refreshed.
                    MapManager.Instance.mapList[i].AdNum++;

                    if (MapManager.Instance.mapList[i].Price <= 0)
                    {
                        MapManager.Instance.mapList[i].Locked = false;
                        MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
                        btnLockeds[i].gameObject.SetActive(false);
                        // Hiding the lock button and playing the card's MapUnLockAni is the same
                        // sequence in all three unlock paths.
                        btnLockeds[i].transform.parent.GetComponent<MapUnLockAni>().Show();
                        UpdateMapbg();
                    }
                    else
                    {
                        UpdateMapinfo();
                    }
                }, null);
                break;
            case UnLockType.Coin:
                // Price is cast to int before spending. When SpendCoins returns false, nothing
                // unlocks and the message popup opens with this panel as its receiver.
                if (PlayerManager.Instance.SpendCoins((int)MapManager.Instance.mapList[i].Price))
                {
                    MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
                    MapManager.Instance.currentMap.Locked = false;
                    btnLockeds[i].gameObject.SetActive(false);
                    btnLockeds[i].transform.parent.GetComponent<MapUnLockAni>().Show();
                    // Refreshes the coin text without the particle effect.
                    UpdateCoins(false);
                    UpdateMapbg();
                    SoundManager.Instance.PlayAudio("buy");
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(null, this);
                }
                break;
            case UnLockType.Money:
                // The map name is used as the purchase id, and the unlock runs only inside the
                // success callback.
                GameContext.gameContext.DoIapPurchase(MapManager.Instance.mapList[i].MapName, () =>
                {
                    MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
                    MapManager.Instance.currentMap.Locked = false;
                    btnLockeds[i].gameObject.SetActive(false);
                    btnLockeds[i].transform.parent.GetComponent<MapUnLockAni>().Show();
                    UpdateMapinfo();
                    UpdateMapbg();
                });

                break;
        }
    }

    void SelectedMap(int i)
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // A locked map cannot be selected, but the click sound still plays.
        if (MapManager.Instance.mapList[i].Locked)
        {
            return;
        }
        MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
        UpdateMapbg();
    }

    void UpdateMapbg()
    {
        // Assigning transform.parent keeps the world position, so localPosition is zeroed
        // afterwards to center the highlight on its new button. An Id outside 0 to 3 leaves the
        // parent unchanged but still resets the position.
        switch (MapManager.Instance.currentMap.Id)
        {
            case 0:
                imgMapbg.transform.parent = btnMap0.transform;
                break;
            case 1:
                imgMapbg.transform.parent = btnMap1.transform;
                break;
            case 2:
                imgMapbg.transform.parent = btnMap2.transform;
                break;
            case 3:
                imgMapbg.transform.parent = btnMap3.transform;
                break;
        }
        imgMapbg.transform.localPosition = Vector3.zero;
    }
    void UpdateMapbg2()
    {
        // Uses the mode's numeric value. The highlight lands on the clicked button only when
        // ModeType's values follow SelectedType's order: One 0, Two 1, Timer 2, No 3.
        switch ((int)MapManager.Instance.currentMap.type)
        {
            case 0:
                imgMapbg2.transform.parent = btnType0.transform;
                break;
            case 1:
                imgMapbg2.transform.parent = btnType1.transform;
                break;
            case 2:
                imgMapbg2.transform.parent = btnType2.transform;
                break;
            case 3:
                imgMapbg2.transform.parent = btnType3.transform;
                break;
        }
        imgMapbg2.transform.localPosition = Vector3.zero;
    }
    void SelectedType(int i)
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // Index to mode: 0 One, 1 Two, 2 Timer, 3 No. Any other index keeps the current mode but
        // still repositions the highlight.
        switch (i)
        {
            case 0:
                MapManager.Instance.currentMap.type = ModeType.One;
                break;
            case 1:
                MapManager.Instance.currentMap.type = ModeType.Two;
                break;
            case 2:
                MapManager.Instance.currentMap.type = ModeType.Timer;
                break;
            case 3:
                MapManager.Instance.currentMap.type = ModeType.No;
                break;
            default:
                break;
        }
        UpdateMapbg2();
    }
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // The car container is visible only while this panel is hidden, and the reverse.
        carContatiner.SetActive(false);
    }
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        carContatiner.SetActive(true);

    }
    /// <summary>
    /// 显示场景选择
    /// </summary>
    public void ShowScene(bool showAni)
    {
        txtBiaoTi.text = "MAP SELECTION";
        UpdateCoins(false);
        UpdateMapbg();
        imgScene.gameObject.SetActive(true);
        imgType.gameObject.SetActive(false);
        if (showAni)
        {
            // Screen.width is an int, so the halving truncates: a width of 1281 gives -640.
            // Subtracting this negative vector puts each button 640 units to the right of its rest
            // position.
            float screenWithd = -Screen.width / 2;
            var screenWithdVct3 = new Vector3(screenWithd, 0, 0);
            btnMap0.transform.localPosition = btnMap0RctPos - screenWithdVct3;
            btnMap1.transform.localPosition = btnMap1RctPos - screenWithdVct3;
            btnMap2.transform.localPosition = btnMap2RctPos - screenWithdVct3;
            btnMap3.transform.localPosition = btnMap3RctPos - screenWithdVct3;
            // Each button slides back to rest over 0.3 seconds with delays of 0, 0.01, 0.03 and
            // 0.05 for a staggered entry.
            UIAnimation.Instance.TransfromPosition(btnMap0.transform, btnMap0.transform.localPosition, btnMap0RctPos, 0.3f, 0);
            UIAnimation.Instance.TransfromPosition(btnMap1.transform, btnMap1.transform.localPosition, btnMap1RctPos, 0.3f, 0.01f);
            UIAnimation.Instance.TransfromPosition(btnMap2.transform, btnMap2.transform.localPosition, btnMap2RctPos, 0.3f, 0.03f);
            UIAnimation.Instance.TransfromPosition(btnMap3.transform, btnMap3.transform.localPosition, btnMap3RctPos, 0.3f, 0.05f);
            positionAni.Show();
        }
    }
    /// <summary>
    /// 显示类型选择
    /// </summary>
    public void ShowType(bool showAni)
    {
        txtBiaoTi.text = "MODE SELECTION";
        UpdateTextScore();
        UpdateMapbg2();
        imgType.gameObject.SetActive(true);
        imgScene.gameObject.SetActive(false);

        if (showAni)
        {
            // Same offset and staggered slide as ShowScene, applied to the mode buttons.
            float screenWithd = -Screen.width / 2;
            var screenWithdVct3 = new Vector3(screenWithd, 0, 0);
            btnType0.transform.localPosition = btnType0RctPos - screenWithdVct3;
            btnType1.transform.localPosition = btnType1RctPos - screenWithdVct3;
            btnType2.transform.localPosition = btnType2RctPos - screenWithdVct3;
            btnType3.transform.localPosition = btnType3RctPos - screenWithdVct3;
            UIAnimation.Instance.TransfromPosition(btnType0.transform, btnType0.transform.localPosition, btnType0RctPos, 0.3f, 0);
            UIAnimation.Instance.TransfromPosition(btnType1.transform, btnType1.transform.localPosition, btnType1RctPos, 0.3f, 0.01f);
            UIAnimation.Instance.TransfromPosition(btnType2.transform, btnType2.transform.localPosition, btnType2RctPos, 0.3f, 0.03f);
            UIAnimation.Instance.TransfromPosition(btnType3.transform, btnType3.transform.localPosition, btnType3RctPos, 0.3f, 0.05f);
            positionPlayAni.Show();

        }
    }
    /// <summary>
    /// 更新金币
    /// </summary>
    public void UpdateCoins(bool showParticel)
    {
        txtPlayerCoin.text = PlayerManager.Instance.Coins.ToString();
        // With showParticel, the coin-burst object is activated and a sound plays; the coin text
        // updates either way.
        if (showParticel)
        {
            goldCoinsPF.SetActive(true);
            SoundManager.Instance.PlayAudio("FreeCoins");
        }
    }

    void UpdateTextScore()
    {
        txtTypeScores[0].text = PlayerManager.Instance.Score0.ToString();
        txtTypeScores[1].text = PlayerManager.Instance.Score1.ToString();
        txtTypeScores[2].text = PlayerManager.Instance.Score2.ToString();
    }

    void Load()
    {
        load.SetActive(true);
    }

    void UpdateMapinfo()
    {
        // Loops up to mapList.Count, so btnLockeds and the three price arrays need at least that
        // many entries.
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            if (MapManager.Instance.mapList[i].Locked)
            {
                btnLockeds[i].gameObject.SetActive(true);
                // All three labels get the same Price. The switch then hides the two groups that
                // do not match the unlock type, so only the relevant price stays visible.
                txtMapPricesCoin[i].text = MapManager.Instance.mapList[i].Price.ToString();
                txtMapPricesAd[i].text = MapManager.Instance.mapList[i].Price.ToString();
                txtMapPricesIap[i].text = MapManager.Instance.mapList[i].Price.ToString();
                switch (MapManager.Instance.mapList[i].unLockType)
                {
                    case UnLockType.Coin:
                        txtMapPricesAd[i].transform.parent.gameObject.SetActive(false);
                        txtMapPricesIap[i].transform.parent.gameObject.SetActive(false);
                        break;
                    case UnLockType.Ads:
                        txtMapPricesCoin[i].transform.parent.gameObject.SetActive(false);
                        txtMapPricesIap[i].transform.parent.gameObject.SetActive(false);
                        break;
                    case UnLockType.Money:
                        txtMapPricesAd[i].transform.parent.gameObject.SetActive(false);
                        txtMapPricesCoin[i].transform.parent.gameObject.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                btnLockeds[i].gameObject.SetActive(false);
                // An unlocked card is set straight to the end state of the unlock animation. The
                // upper rect keeps its width at height 33.3, and the lower part is hidden.
                MapUnLockAni mapUnLockAni = btnLockeds[i].transform.parent.GetComponent<MapUnLockAni>();
                mapUnLockAni.UpRectTransform.sizeDelta = new Vector2(mapUnLockAni.UpRectTransform.sizeDelta.x, 33.3f);
                mapUnLockAni.DownRectTransform.gameObject.SetActive(false);
            }
        }
    }
}
