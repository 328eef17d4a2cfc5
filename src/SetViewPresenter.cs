/*
 * Settings panel used outside gameplay. ShowSeting opens it and syncs the sound and mirror icons
 * and both dropdowns with SetManager. The toggles flip SetManager flags and redraw their icons.
 * The dropdowns only store the chosen camera and control index and apply nothing at once. Closing
 * hides the panel and shows the cars panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SetViewPresenter : PanelBase<SetViewPresenter>
{
    public Button btnSound;
    public Button btnMirrors;
    public Button btnClose;
    public Image imgSet;

    public Image imgoffsound;
    public Image imgonsound;

    public Image imgonmirrors;
    public Image imgoffmirrors;

    public Dropdown dropCamera;
    public Dropdown dropControl;
    public GameObject carContiner;

    protected override void Awake()
    {
        base.Awake();

        // Fresh DropdownEvents replace any listeners set before Awake.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);
        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);

        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnMirrors, OnBtnMirrorsClick);
        RegisterBtn(btnClose, HidePanel);
    }

    void OnBtnSoundClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;

        UpdateSound(SetManager.Instance.SoundMute);

        // PlayBGM is called after the flag flips, so it sees the new mute value.
        SoundManager.Instance.PlayBGM();
    }

    void OnBtnMirrorsClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;

        UpdateMirrors(SetManager.Instance.UseMirrors);
    }

    /// <summary>
    /// Only stores the index; unlike the pause panel, no controller is switched here.
    /// </summary>
    void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
    }

    void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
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

    void ShowSetWindow()
    {
        UIGameObject.SetActive(true);

        imgSet.gameObject.SetActive(true);
    }

    void HidePanel()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        UIGameObject.SetActive(false);

        // The cars panel is shown each time this panel closes.
        CarsViewPresenter.Instance.ShowPanel();

    }

    public void ShowSeting()
    {

        ShowSetWindow();

        UpdateSound(SetManager.Instance.SoundMute);

        UpdateMirrors(SetManager.Instance.UseMirrors);

        // Assigning value raises onValueChanged only when it changes, and the handlers just store
        // the same value back.
        dropCamera.value = SetManager.Instance.CameraType;

        dropControl.value = SetManager.Instance.ControlType;


    }
}
