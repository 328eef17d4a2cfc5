/*
 * Turns the on-screen driving controls into game input. Hold-type buttons (steering, throttle,
 * brake and the boost button) get an EventTriggerListener. Its press and release both land in
 * BtnAlways with a pressed flag, so the input is true only while a finger is down. Horn, camera
 * and pause use ordinary click registration. BtnAlways picks the action from the pressed
 * GameObject's name, not from the field that holds the button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameViewPresenter : PanelBase<GameViewPresenter>
{
    public Button btnSteerLeft;
    public Button btnSteerRight;
    public Button btnFull;
    public Button btnBrakeW;
    public Button btnThrottleW;
    public Button btnBrakeG;
    public Button btnThrottleG;
    public Button btnThrottleA;
    public Button btnBrakeA;
    public Button btnHorn;
    public Button btnCamera;
    public Button btnPause;
    public Image imgFull;

    protected override void Awake()
    {
        base.Awake();
        AddEventAlways(btnSteerLeft);
        AddEventAlways(btnSteerRight);
        AddEventAlways(btnFull);
        AddEventAlways(btnBrakeW);
        AddEventAlways(btnThrottleW);
        AddEventAlways(btnBrakeG);
        AddEventAlways(btnThrottleG);
        AddEventAlways(btnThrottleA);
        AddEventAlways(btnBrakeA);
        RegisterBtn(btnHorn, OnBtnHornClick);
        RegisterBtn(btnPause, OnBtnPauseClick);
        RegisterBtn(btnCamera, OnBtnCameraClick);
    }

    void OnBtnHornClick()
    {
        GameMgr.Instance.GameController.CarHorn();
    }

    void OnBtnPauseClick()
    {
        // The game panel hides itself before pausing. PauseViewPresenter.ShowPanel is handed to
        // GameManager.GamePause as a callback instead of being called here.
        UIGameObject.SetActive(false);
        SoundManager.Instance.PlayAudio("ButtonClick");
        PauseViewPresenter.Instance.Pause();
        GameManager.GamePause(PauseViewPresenter.Instance.ShowPanel);
    }
   
    void OnBtnCameraClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        GameMgr.Instance.GameController.SetCameraParent();
    }
    /// <summary>
    /// 长按事件
    /// </summary>
    private void AddEventAlways(Button btn)
    {
        // AddComponent attaches a new listener on every call, so each button should go through
        // this once, as Awake does.
        EventTriggerListener listener = btn.gameObject.AddComponent<EventTriggerListener>();
        listener.onDown = OnDownAlways;
        listener.onUp = OnUpAlways;
    }
    /// <summary>
    /// 只关心点击瞬间的事件
    /// </summary>
    private void AddEventDown(Button btn)
    {
        EventTriggerListener listener = btn.gameObject.AddComponent<EventTriggerListener>();
        listener.onDown = OnDownOnly;
    }
    public void UpdateImgFull(float f)
    {
        // Scales by 0.1, so a value of 10 fills the gauge and 5 gives half.
        imgFull.fillAmount = f * 0.1f;
    }
    private void UseFull(bool pressed)
    {
        // On both press and release, the controller's flag is set first and then CarFull gets the
        // same value.
        GameMgr.Instance.GameController.useFull = pressed;
        GameMgr.Instance.GameController.CarFull(pressed);
    }
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
    }
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }
    void BtnAlways(GameObject go, bool pressed)
    {
        // Case labels must equal the button GameObject names in the scene. A name that is not
        // listed falls to default, and the press and release do nothing. Several brake and
        // throttle variants share one InputSystem call.
        switch (go.name)
        {
            case "btnSteerLeft":
                // Steering is kept as plain flags: true while held, false on release.
                InputSystem.Instance.left = pressed;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = pressed;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnThrottleG":
                InputSystem.Instance.Accel(pressed);
                break;
            case "btnThrottleW":
                InputSystem.Instance.Accel(pressed);
                break;
            case "btnThrottleA":
                InputSystem.Instance.Accel(pressed);
                break;
            case "btnFull":
                UseFull(pressed);
                break;
            default:
                break;
        }
    }

    private void OnUpAlways(GameObject go)
    {
        BtnAlways(go, false);
    }

    private void OnDownAlways(GameObject go)
    {
        BtnAlways(go, true);
    }

    /// <summary>
    /// 只有按下才有效
    /// </summary>
    private void OnDownOnly(GameObject go)
    {
    }
}
