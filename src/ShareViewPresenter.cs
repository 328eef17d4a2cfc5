/*
 * Dialog with two modes. ShowPanel opens it as a QUIT prompt: yes calls Application.Quit, and no
 * or close hides it. ShowPanelAndMore opens it as a MORE panel with yes and no hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShareViewPresenter : PanelBase<ShareViewPresenter>
{
    public Button btnGame1;
    public Button btnGame2;
    public Button btnClose;
    public Button btnYes;
    public Button btnNo;
    public Text txtTitle;
    protected override void Awake()
    {
        base.Awake();

        RegisterBtn(this.btnNo, HidePanel);

        RegisterBtn(this.btnClose, HidePanel);

        RegisterBtn(this.btnYes, Application.Quit);
    }

    public void ShowPanelAndMore()
    {
        ShowPanel();

        // Must come after ShowPanel, which turns yes and no back on and sets the QUIT title.
        HideYesNo();
    }
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);

        ShowYesNo();
    }

    public void ShowYesNo()
    {
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);

        txtTitle.text = "QUIT";
    }

    public void HideYesNo()
    {
        btnYes.gameObject.SetActive(false);
        btnNo.gameObject.SetActive(false);

        txtTitle.text= "MORE";
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }
}
