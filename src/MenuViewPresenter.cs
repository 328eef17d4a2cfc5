/*
 * Main menu. It fits the canvas scaler to the screen shape, starts the game, and when Play is
 * pressed loads the Garage scene asynchronously behind a loading object. More and Exit hand
 * ShareViewPresenter callbacks to GameManager.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MenuViewPresenter : PanelBase<MenuViewPresenter>
{
    public Button btnMore;
    public Button btnPlay;
    public Button btnExit;

    public GameObject go;
    AsyncOperation operation;

    protected override void Awake()
    {
        base.Awake();
        RegisterBtn(btnMore, OnBtnMoreClick);
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnExit, OnBtnExitClick);
        // The layout targets 854 by 480, about 1.779. A narrower screen sets discount, and the
        // scaler then matches width; any other screen matches height. A 1920 by 1080 screen is
        // 1.778, just under the target, so it matches width; 4:3 also matches width, and 2:1
        // matches height.
        float designedAspect = 854f / 480f;
        float screenWidth = 0;
        float discount = 0;

        screenWidth = Screen.width;
        var height = Screen.height;
        float screenAspect = screenWidth / height;
        if (screenAspect < designedAspect)
        {
            discount = designedAspect / screenAspect;
        }

        // The parent must carry a CanvasScaler, since its setting is written unconditionally.
        var canvasScaler = transform.parent.GetComponent<CanvasScaler>();
        if (discount == 0)
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
    }

    private void Start()
    {
        GameManager.GameStart();
        ShowPanel();
        // Time.timeScale is global across scenes, so it is set back to 1 here in case it was left
        // at another value.
        Time.timeScale = 1;
    }

    void OnBtnMoreClick()
    {
        GameManager.MoreGame(ShareViewPresenter.Instance.ShowPanelAndMore);
    }

    void OnBtnPlayClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        go.SetActive(true);
        UIGameObject.SetActive(false);
        StartCoroutine(AsyncLoading());
    }
    IEnumerator AsyncLoading()
    {
        // With activation allowed, the scene can switch as soon as loading finishes, so the
        // two-second wait does not hold back a fast load.
        operation = SceneManager.LoadSceneAsync("Garage");
        operation.allowSceneActivation = true;
        yield return new WaitForSeconds(2f);
        yield return operation;
    }

    void OnBtnExitClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        GameManager.ExitGame(ShareViewPresenter.Instance.ShowPanel);
    }

    void OnBtnRankClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
    }

    void OnBtnLevelClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
    }
}
