/*
 * Game-over panel. ShowPanel fills the result rows from an OverArgs, hides the in-game panels and
 * turns on Update. Two seconds later Update runs Show once, which freezes time, credits the coins,
 * submits the best score and, in mode One, unlocks achievements. The cancel button and the
 * tangkuangAni finish callback both stop that animation and pass ShowOver to GameManager.GameOver.
 * ShowOver swaps the crashed image for the over image and may add one popup. overArgs is shared by
 * these steps, so ShowPanel must run before Show or ShowOver.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class OverViewPresenter : PanelBase<OverViewPresenter>
{
    public Button btnCancel;
    public Button btnFree;
    public Button btnRank;
    public Button btnMenu;
    public Button btnRestart;
    public Button btnLevel;
    public Button btnRate;
    public Button btnShare;
    public Image imgCrashed;
    public Image imgOver;
    public Image imgBroken;

    public Text txtScore;
    public Text txtScoreCoins;
    public Text txtErrorRoadTime;
    public Text txtErrorRoadCoins;
    public Text txtDistance;
    public Text txtDistanceCoins;
    public Text txtMiss;
    public Text txtMissCoins;
    public Text txtHighSpeedTime;
    public Text txtHighSpeedCoins;
    public Text txtTotalCoins;
    public TangkuangAni tangkuangAni;
    public GameObject rate;
    public GameObject car3;
    public GameObject car7;

    /// <summary>
    /// Set by ShowPanel and read by Show, ShowOver and UpdateOverInfo. It stays null until the
    /// first ShowPanel.
    /// </summary>
    private OverArgs overArgs;

    /// <summary>
    /// Seconds counted in Update since the last ShowPanel, which resets it to 0.
    /// </summary>
    float timer = 0;

    protected override void Awake()
    {
        base.Awake();

        RegisterBtn(btnCancel, OnBtnCancelClick);
        RegisterBtn(btnFree, OnBtnFreeClick);
        RegisterBtn(btnMenu, OnBtnMenuClick);
        RegisterBtn(btnRestart, OnBtnRestartClick);

        // The animation's finish callback takes the same path as the cancel button.
        tangkuangAni.action = HideCancel;
        // Keeps Update, and so the two-second countdown, off until ShowPanel turns it on.
        enabled = false;
    }

    void OnBtnMenuClick()
    {
        SceneManager.LoadScene(GameMgr.Instance.garageName);
    }

    void OnBtnRestartClick()
    {
        GameMgr.Instance.RestartGame();
    }
    void OnBtnCancelClick()
    {
        tangkuangAni.enabled = false;
        GameManager.GameOver(ShowOver);
    }

    void HideCancel()
    {
        tangkuangAni.enabled = false;
        GameManager.GameOver(ShowOver);
    }

    void OnBtnFreeClick()
    {
		GameContext.gameContext.WatchVedio(AdGetType.GetLifeInGame);
    }

    void Update()
    {
        timer += Time.deltaTime;
        // Time.deltaTime is scaled time, so the count only advances while Time.timeScale is above
        // zero.
        if (timer >= 2f)
        {
            Show();
        }
    }
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    public void ShowPanel(OverArgs oa)
    {
        overArgs = oa;
        UpdateOverInfo();

        UIGameObject.SetActive(true);
        GameInfoViewPresenter.Instance.HidePanel();

        GameViewPresenter.Instance.HidePanel();

        // Turning the component on starts the countdown in Update, counting from zero.
        enabled = true;

        timer = 0;
    }
    void Show()
    {
        // Disabling first makes Show run once per ShowPanel. Otherwise Update would call it on
        // every frame past two seconds.
        enabled = false;

        Time.timeScale = 0;
        imgCrashed.gameObject.SetActive(true);

        PlayerManager.Instance.AddCoins(overArgs.totalCoins);

        GameManager.submitScore("YOUR_LEADERBOARD_ID", PlayerManager.Instance.BestScore);

        // Each flag is set before its unlock call. An achievement is therefore requested at most
        // once while its flag stays true.
        if (MapManager.Instance.currentMap.type == ModeType.One)
        {
            if (!Player.B_The_Champion_Bronze)
            {
                Player.B_The_Champion_Bronze = true;
                GameManager.unlockAchievement("YOUR_ACHIEVEMENT_ID_1");
            }
            if (!Player.B_The_Champion_Bronze2)
            {
                Player.B_The_Champion_Bronze2 = true;
                GameManager.unlockAchievement("YOUR_ACHIEVEMENT_ID_2");

            }
            if (!Player.B_The_Champion_Bronze3)
            {
                Player.B_The_Champion_Bronze3 = true;
                GameManager.unlockAchievement("YOUR_ACHIEVEMENT_ID_3");

            }
        }
            
    }

    void ShowOver()
    {
        imgCrashed.gameObject.SetActive(false);
        imgOver.gameObject.SetActive(true);

        // The first true flag wins, checked in the order rate, car3, car7, so at most one popup
        // appears.
        if (overArgs.showRate)
        {
            CreateGameObject(rate);
        }
        else if (overArgs.showCar3)
        {
            GameObject g = CreateGameObject(car3);
            g.GetComponent<OverTanKuang>().Init(3);
        }
        else if (overArgs.showCar7)
        {
            GameObject g = CreateGameObject(car7);
            g.GetComponent<OverTanKuang>().Init(7);
        }
    }

    void UpdateOverInfo()
    {
        txtScore.text = overArgs.score.ToString();
        txtScoreCoins.text = overArgs.scoreCoins.ToString();
        // Distance and high-speed time show one decimal: 12.37 becomes "12.4".
        txtDistance.text = overArgs.distance.ToString("0.0");
        txtDistanceCoins.text = overArgs.distanceCoins.ToString();
        txtMiss.text = overArgs.miss.ToString();
        txtMissCoins.text = overArgs.missCoins.ToString();

        txtHighSpeedTime.text = overArgs.highSpeedTime.ToString("0.0");
        txtHighSpeedCoins.text = overArgs.highSppedTimeCoins.ToString();
        // Only mode Two shows the error-road row.
        if (overArgs.modeType == ModeType.Two)
        {
            txtErrorRoadTime.transform.parent.gameObject.SetActive(true);
            txtErrorRoadTime.text = overArgs.errorRoadTime.ToString("0.0");
            txtErrorRoadCoins.text = overArgs.errorRoadTimeCoins.ToString();
        }
        else
        {
            txtErrorRoadTime.transform.parent.gameObject.SetActive(false);
            // The total row takes the hidden error-road row's position so no gap is left. The move
            // repeats on each ShowPanel outside mode Two.
            txtTotalCoins.transform.parent.position = txtErrorRoadTime.transform.parent.position;
        }
        txtTotalCoins.text = overArgs.totalCoins.ToString();
    }

    /// <summary>
    /// Instantiates a prefab as a child of the panel root. It then resets local position, scale and
    /// rotation so the copy sits centred at unit size, whatever the prefab stored.
    /// </summary>
    GameObject CreateGameObject(GameObject prefab)
    {

        GameObject instance;

        instance = Instantiate<GameObject>(prefab, UIGameObject.transform);

        instance.transform.localPosition = Vector3.zero;

        instance.transform.localScale = Vector3.one;

        instance.transform.localEulerAngles = Vector3.zero;

        return instance;
    }
}
