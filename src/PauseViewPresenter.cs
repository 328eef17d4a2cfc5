/*
 * In-game pause and settings panel. Pause hides the game view, sets Time.timeScale to 0 and
 * silences every AudioSource except the button source. HidePanel hands Resume to pauseAni.Show,
 * and Resume restores the game view, time and audio. ShowPanel syncs the controller, mirror, sound
 * and dropdown widgets with SetManager and shows run stats from the GameController. Quit and
 * restart re-enable audio and reset time before loading a scene, since Pause changed both. Tip and
 * reminder prefabs also pause the game, as do focus changes during a run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseViewPresenter : PanelBase<PauseViewPresenter>
{
    public PauseAni pauseAni;
    public Button btnResume;
    public Button btnQuit;
    public Button btnShowSet;
    public Button btnGame1;
    public Button btnGame2;
    public Button btnRestart;
    public Button btnMirrors;
    public Button btnLevel;
    public Button btnRank;
    public Button btnSound;
    public Button btnCloseSet;
    public Text txtScore;
    public Text txtDistance;
    public Text txtMiss;
    public Text txtHightSpeed;
    public Image imgSet;
    public Image imgPause;

    public Image imgonmirrors;
    public Image imgoffmirrors;

    public Image imgoffsound;
    public Image imgonsound;

    public Dropdown dropCamera;
    public Dropdown dropControl;
    public GameObject Reminder;

    public GameObject tsHighSpeed;
    public GameObject tsOverTake;
    public GameObject tsOverTakeCombo;
    public GameObject tsErrorRoad;

    protected override void Awake()
    {
        base.Awake();

        // Assigning a new DropdownEvent drops any listeners set up before Awake, leaving only the
        // handler added next.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);
        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);



        RegisterBtn(btnResume, ResumeGame);
        RegisterBtn(btnQuit, OnBtnQuitClick);
        RegisterBtn(btnShowSet, OnBtnShowSetClick);
        RegisterBtn(btnRestart, OnBtnRestartClick);
        RegisterBtn(btnMirrors , OnBtnMirrorsClick);
        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnCloseSet, OnBtnCloseSetClick);

        // Compares the screen aspect to the 854 by 480 design aspect, about 1.779, to pick the
        // match mode of the parent CanvasScaler.
        float designWidth = 854;
        float designHeight = 480;

        float currentWidth = 0;
        float currentHeight = 0;

        float f = 0;

        currentWidth = Screen.width;

        currentHeight = Screen.height;

        var designRatio = designWidth / designHeight;

        var currentRatio = currentWidth / currentHeight;

        // f stays 0 unless the screen is narrower than the design. 1024x768 (1.333) gives f about
        // 1.33, so the scaler matches width (0). 2340x1080 (2.167) leaves f at 0, so it matches
        // height (1). Even 1920x1080 (1.7778) is just under 1.7792, so it matches width.
        if (currentRatio < designRatio)
        {
            f = designRatio / currentRatio;
        }

        // Requires the panel's parent to carry a CanvasScaler.
        CanvasScaler scaler = transform.parent.GetComponent<CanvasScaler>();

        if (f == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }

    }

    void LoadScene(bool toGarage)
    {
        // timeScale is global and survives a scene load, so it goes back to 1 first; Pause had set
        // it to 0.
        Time.timeScale = 1;

        // true loads the garage scene; false reloads the active scene to restart the run.
        if (toGarage)
            SceneManager.LoadScene(GameMgr.Instance.garageName);
        else
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void OnBtnCloseSetClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        imgSet.gameObject.SetActive(false);

        imgPause.gameObject.SetActive(true);
    }

    void OnBtnMirrorsClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;

        UpdateMirrors(SetManager.Instance.UseMirrors);
    }

    void ResumeGame()
    {
        HidePanel();
    }

    void OnBtnQuitClick()
    {

        // Re-enables every AudioSource that Pause switched off, before the scene changes.
        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].enabled = true;
        }

        LoadScene(true);
    }

    void OnBtnShowSetClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        imgSet.gameObject.SetActive(true);

        imgPause.gameObject.SetActive(false);
    }

    void OnBtnRestartClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].enabled = true;
        }

        LoadScene(false);
    }

    void OnBtnSoundClick()
    {

        // Unlike the mirrors toggle, this one plays no click sound. The icons are redrawn from the
        // stored flag after it flips.
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;

        UpdateSound(SetManager.Instance.SoundMute);
    }
    void UpdateSound(bool muted)
    {
        if (muted)
        {
            imgoffsound.gameObject.SetActive(true);
            imgonsound.gameObject.SetActive(false);

        }
        else
        {
            imgoffsound.gameObject.SetActive(false);
            imgonsound.gameObject.SetActive(true);
        }

    }

    void UpdateMirrors(bool on)
    {
        if (on)
        {
            imgonmirrors.gameObject.SetActive(true);
            imgoffmirrors.gameObject.SetActive(false);
        }
        else
        {
            imgonmirrors.gameObject.SetActive(false);
            imgoffmirrors.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// ControlType 0, 1 and 2 pick tilt, button and wheel input, and the same number goes to
    /// InputSystem.SwitchController. Any other value changes nothing.
    /// </summary>
    public void SetDefController()
    {
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }
    void SetMirrorsAndSound()
    {
        UpdateSound(SetManager.Instance.SoundMute);

        UpdateMirrors(SetManager.Instance.UseMirrors);
    }

    void SetTiltController()
    {
        // Only the wheel mode sets wheelControl to true.
        GameMgr.Instance.GameController.lineCarControl.wheelControl = false;
        InputSystem.Instance.SwitchController(0);
    }

    void SetWheelController()
    {
        GameMgr.Instance.GameController.lineCarControl.wheelControl = true;
        InputSystem.Instance.SwitchController(2);
    }

    void SetButtonController()
    {
        GameMgr.Instance.GameController.lineCarControl.wheelControl = false;
        InputSystem.Instance.SwitchController(1);
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);

        SetDefController();

        SetMirrorsAndSound();

        // score is cast to int for display, dropping the fraction: 1234.9 shows as 1234.
        UpdatePauseInfo((int)GameMgr.Instance.GameController.score, GameMgr.Instance.GameController.distance, GameMgr.Instance.GameController.miss, GameMgr.Instance.GameController.highSpeedAll);

        // Setting Dropdown.value raises onValueChanged when the value differs. That runs
        // DropCameraChange or DropControlChange, which applies the stored setting again.
        dropCamera.value = SetManager.Instance.CameraType;

        dropControl.value = SetManager.Instance.ControlType;
    }

    public void Pause()
    {
        GameViewPresenter.Instance.UIGameObject.SetActive(false);

        Time.timeScale = 0;

        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        for (int i = 0; i < sources.Length; i++)
        {
            // The button source stays on so clicks on the pause UI still sound while everything
            // else is silent.
            if (sources[i] == SoundManager.Instance.btnAudioSource)
            {
                sources[i].enabled = true;
            }
            else
            {
                sources[i].enabled = false;
            }
        }
    }

    public void Resume()
    {
        GameViewPresenter.Instance.ShowPanel();

        Time.timeScale = 1;

        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        // Every source is re-enabled. Looping ones are also started with Play, since disabling an
        // AudioSource stops its playback.
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].enabled = true;
            if (sources[i].loop)
                sources[i].Play();
        }
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);

        // Resume goes to pauseAni.Show as a callback, so time and audio stay frozen until pauseAni
        // invokes it.
        pauseAni.Show(Resume);
    }

    public void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;

        SetDefController();
    }

    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;

        // An i of 0 to 3 maps to Way.One to Foure, whose int values are 0 to 3, so SetCameraParent
        // receives i itself. Other values skip the camera change but are still stored as the
        // setting and index.
        switch (i)
        {
            case 0:
                GameMgr.Instance.GameController.SetCameraParent((int)Way.One);
                break;
            case 1:
                GameMgr.Instance.GameController.SetCameraParent((int)Way.Two);
                break;
            case 2:
                GameMgr.Instance.GameController.SetCameraParent((int)Way.Three);
                break;
            case 3:
                GameMgr.Instance.GameController.SetCameraParent((int)Way.Foure);
                break;
        }
        GameMgr.Instance.GameController.currentCameraParentIndex = i;
    }

    public void UpdatePauseInfo(int score, float dis, int miss, float highSpeedTime)
    {
        txtScore.text = score.ToString();

        // Example: dis 3.46 and highSpeedTime 12 show as "3.5KM" and "12.0SEC".
        txtDistance.text = dis.ToString("0.0") + "KM";

        txtMiss.text = miss.ToString();

        txtHightSpeed.text = highSpeedTime.ToString("0.0") + "SEC";
    }

    /// <summary>
    /// The reminder, like the tips below, spawns beside this panel under its parent. It then
    /// freezes the game through Pause without opening the pause panel.
    /// </summary>
    public void CreateReminder()
    {
        GameObject reminder = GameObject.Instantiate<GameObject>(Reminder, UIGameObject.transform.parent);

        reminder.transform.localPosition = Vector3.zero;
        reminder.transform.localRotation = Quaternion.identity;

        Pause();
    }

    public void CreateFristTs(TStype ts)
    {
        GameObject tipPrefab = null;
        // tipPrefab stays null for any value outside the four TStype members.
        switch (ts)
        {
            case TStype.HighSpeed:
                tipPrefab = tsHighSpeed;
                break;
            case TStype.OverTake:
                tipPrefab = tsOverTake;
                break;
            case TStype.OverTakeCombo:
                tipPrefab = tsOverTakeCombo;
                break;
            case TStype.ErrorRoad:
                tipPrefab = tsErrorRoad;
                break;
        }

        GameObject tip = GameObject.Instantiate<GameObject>(tipPrefab, UIGameObject.transform.parent);

        tip.transform.localPosition = Vector3.zero;
        tip.transform.localRotation = Quaternion.identity;

        Pause();
    }

    void OnApplicationFocus()
    {
        // Only a run that has a controller, has started and is not over gets paused. The focus
        // state itself is not checked, so gaining focus pauses as well as losing it.
        if (GameMgr.Instance.GameController != null && !GameMgr.Instance.over && GameMgr.Instance.GameController.start)
        {
            Pause();
            ShowPanel();
            // A resume countdown that was running stops here; btnResume starts it again.
            pauseAni.gameObject.SetActive(false);
        }
    }
}
