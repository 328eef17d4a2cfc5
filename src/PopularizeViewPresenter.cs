/*
 * Promotion popup. ShowPanel shows a random icon and its matching image, at most three times as
 * counted in GameMgr.tgcount; the close button plays a click and hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopularizeViewPresenter : PanelBase<PopularizeViewPresenter>
{
    public Button btnClose;
    public Button btnGame3;

    public Image TGIcon;
    public Image TGXc;
    public int index;
    public Sprite[] icons;
    public Sprite[] xcs;
    public string[] tgNane;
    protected override void Awake()
    {
        base.Awake();

        RegisterBtn(btnClose, () => { SoundManager.Instance.PlayAudio("ButtonClick"); HidePanel(); });
        RegisterBtn(btnGame3, OpenDownLoad);
    }

    public void ShowPanel()
    {
        // The counter rises before the check, so calls one to three show the popup and every later
        // call returns at once.
        GameMgr.Instance.tgcount++;
        if (GameMgr.Instance.tgcount > 3)
            return;
        // Random.Range with ints excludes the maximum, so index lies in 0 to icons.Length minus 1.
        // xcs must be at least as long as icons.
        index = UnityEngine.Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        UIGameObject.SetActive(true);
    }

    void OpenDownLoad()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }
}
