/*
 * Drives the ad system from a scene object. Start checks the setup, works out the screen scale and
 * applies the cached config. It then starts the server refresh and prepares scaled copies of the
 * default and close images. On every OnGUI call it reloads textures when a download has finished,
 * picks a start position from GameLc.gameState and draws the adtype 0 entries left to right as
 * buttons. Within the interval and count limits, it shows adtype 1 entries as a centred
 * full-screen image with a close button.
 */
using System;

using UnityEngine;

public class LcAds : MonoBehaviour
{
    public static AdsWL adsWL = new AdsWL();
    public static LcAds lcAds;
    public Texture2D gameImg;
    private Texture2D gameImgTmp;
    public Texture2D gameClose;
    private Texture2D gameCloseTmp;

    /// <summary>
    /// Scale factors relative to an 800-pixel-wide reference screen.
    /// </summary>
    public static float xScale, yScale;

    //横向展示
    private float startx = 20;
    /// <summary>
    /// Recomputed at the start of every OnGUI call from the current state's position. ShowAdsBtn
    /// then advances startx.
    /// </summary>
    private float starty = 10;
    private float space = 10;

    //全区广告
    private float preShowTime;
    /// <summary>
    /// One timer, one open flag and one gate serve all adtype 1 entries. bSwitchPage must be true
    /// before a new full-screen show can start, and closing the ad sets it back to true.
    /// </summary>
    private bool bShowFullAds = false;
    private bool bSwitchPage = true;

    // Use this for initialization
    void Start()
    {
        CheckLc();

        // For example, a 1600-pixel-wide screen gives 2.0.
        xScale = Screen.width / 800f;
        yScale = Screen.height / 480f;
        // yScale is overwritten with xScale, so images scale uniformly by the width ratio and keep
        // their aspect.
        yScale = xScale;


        // Must be set before any reply arrives, because AdsWL.getAdsRet calls
        // LcAds.lcAds.DownloadImg.
        lcAds = this;

        //加载广告
        FileManager manager = new FileManager();

        try
        {
            // On a first launch there is no cache. ReadFile throws, the error is logged and the
            // defaults stay until the server replies.
            byte[] res = manager.ReadFile(manager.PathForFile("WL.wat"));
            String tj = System.Text.Encoding.Default.GetString(res);
            adsWL.ParseAdsXml(tj);
            AdsWL.gameWLManager.loadTextures();
        }
        catch (Exception e )
        {
            Debug.Log(e.ToString());
        }

        //修改广告
        StartCoroutine(LcAds.adsWL.getAds());

        // Object.Instantiate makes a copy, so resizing it leaves the assigned asset unchanged. At
        // scale 2.0 the copy becomes 120x120.
        gameImgTmp = (Texture2D)GameObject.Instantiate(gameImg);
        TextureScale.Bilinear(gameImgTmp, (int)(60 * xScale), (int)(60 * yScale));

        gameCloseTmp = (Texture2D)GameObject.Instantiate(gameClose);
        TextureScale.Bilinear(gameCloseTmp, (int)(45 * xScale), (int)(46 * yScale));
    }

    /// <summary>
    /// A default package name or a missing GameInterface is only logged. The application quits only
    /// when GameManager.CheckPackage returns false.
    /// </summary>
    private void CheckLc()
    {
        //检查包名
        if ("test".Equals(GameLc.packageName))
        {
            Debug.LogError("Package Name Not Set");
        }

        //检查其他接口

        if(null == GameInterface.gameInterface)
        {
            Debug.LogError("GameInterface Not Set");
        }


        //检查商城包名
        if (!GameManager.CheckPackage())
        {
            Application.Quit();
        }
    }

    void OnGUI()
    {
        // The flag is cleared after the reload, so several downloads finishing before one OnGUI
        // call cause a single reload.
        if (AdsWL.bUpdateImageToBtn)
        {
            AdsWL.gameWLManager.loadTextures();
            AdsWL.bUpdateImageToBtn = false;
        }

        // States other than MENU, EXIT, PAUSE, GAMEPLAY and GAMEOVER fall to the store position.
        // For example, at scale 2.0 the menu position (25,25) starts drawing at (50,50).
        switch (GameLc.gameState)
        {
            case GameStateLc.MENU:
                startx = AdsWL.gameWLManager.menuShowPos.x * xScale;
                starty = AdsWL.gameWLManager.menuShowPos.y * yScale;
                break;
            case GameStateLc.EXIT:
                startx = AdsWL.gameWLManager.exitShowPos.x * xScale;
                starty = AdsWL.gameWLManager.exitShowPos.y * yScale;
                break;

            case GameStateLc.PAUSE:
            case GameStateLc.GAMEPLAY:
            case GameStateLc.GAMEOVER:
                startx = AdsWL.gameWLManager.playShowPos.x *xScale;
                starty = AdsWL.gameWLManager.playShowPos.y * yScale;
                break;
            default:
                startx = AdsWL.gameWLManager.storeShowPos.x*xScale;
                starty = AdsWL.gameWLManager.storeShowPos.y * yScale;
                break;
        }

        // For example, at scale 2.0 the gap between buttons is 10 pixels.
        space = 5 * xScale;
        for (int i = 0; i < AdsWL.gameWLManager.gameWLS.Count; i++)
        {
            GameWL gamewl = (GameWL)AdsWL.gameWLManager.gameWLS[i];
            // adtype 0 entries are shown only when the flag for the current state is set.
            if (gamewl.adtype == 0)
            {
                switch (GameLc.gameState)
                {
                    case GameStateLc.MENU:
                        if (gamewl.bMenuShow)
                        {
                            ShowAdsBtn(gamewl);
                        }
                        break;
                    case GameStateLc.EXIT:
                        if (gamewl.bExitShow)
                        {
                            ShowAdsBtn(gamewl);
                        }
                        break;
                    case GameStateLc.PAUSE:
                    case GameStateLc.GAMEPLAY:
                    case GameStateLc.GAMEOVER:
                        if (gamewl.bPlayShow)
                        {
                            ShowAdsBtn(gamewl);
                        }
                        break;
                    default:       //STORE
                        if (gamewl.bStoreShow)
                        {
                            ShowAdsBtn(gamewl);
                        }
                        break;
                }
            }else if (gamewl.adtype == 1)
            {
                switch (GameLc.gameState)
                {
                    // Full-screen ads are never shown during GAMEPLAY.
                    case GameStateLc.GAMEPLAY:
                        break;
                    default:
                        if (null != gamewl.texture)
                        {
                            if (bSwitchPage)
                            {
                                // preShowTime 0 means no show has happened yet. For example, after
                                // a close at t=100 with an interval of 180, the next show is
                                // allowed after t=280.
                                if (preShowTime == 0 || Time.time - preShowTime > gamewl.showinterval)
                                {
                                    // With the default showcount of 2, each entry opens at most
                                    // twice per session.
                                    if (gamewl.hasShowCount < gamewl.showcount)
                                    {
                                        bShowFullAds = true;
                                        bSwitchPage = false;
                                        preShowTime = Time.time;
                                        gamewl.hasShowCount++;
                                    }
                                }
                            }

                            // While the flag is set, every adtype 1 entry with a texture is drawn,
                            // not only the entry that triggered the show.
                            if (bShowFullAds)
                            {
                                ShowAdsFullads(gamewl);
                            }
                        }
                        break;
                }
            }
        }

    }

    //全屏显示广告
    private void ShowAdsFullads(GameWL gamewl)
    {
        FileManager manager = new FileManager();
        Texture2D texture = null;
        if (null == gamewl.texture)
        {
            texture = gameImgTmp;
        }
        else
        {
            texture = (Texture2D)gamewl.texture;
        }

        // The close button sits on the image's top-right corner. For example, on a 1600x960 screen
        // an 800x480 image starts at (400,240), and a 90-wide close button starts at x=1110. It is
        // tested first, so a click on the overlap closes the ad rather than opening it.
        if (GUI.Button(new Rect((Screen.width - texture.width) * 0.5f + texture.width - gameCloseTmp.width, (Screen.height - texture.height) * 0.5f, gameCloseTmp.width, gameCloseTmp.height), String.Empty))
        {
            // The interval is counted from the close, not from when the ad opened.
            preShowTime = Time.time;
            bShowFullAds = false;
            bSwitchPage = true;
        }
        else if (GUI.Button(new Rect((Screen.width - texture.width) * 0.5f, (Screen.height - texture.height) * 0.5f, texture.width, texture.height), String.Empty))
        {
            // A package starting with "http" is opened as a URL. Anything else is passed to
            // U3dCall.OpenDownload.
            if (gamewl.package.StartsWith("http"))
            {
                Application.OpenURL(gamewl.package);
            }
            else
            {
                U3dCall.OpenDownload(gamewl.package);
            }
        }

        // The textures are drawn after the empty-label buttons, so they appear on top of them.
        GUI.DrawTexture(new Rect((Screen.width - texture.width) * 0.5f, (Screen.height - texture.height) * 0.5f, texture.width, texture.height), texture);
        GUI.DrawTexture(new Rect((Screen.width - texture.width) * 0.5f + texture.width - gameCloseTmp.width, (Screen.height - texture.height) * 0.5f, gameCloseTmp.width, gameCloseTmp.height), gameCloseTmp);
    }

    //显示广告按钮
    private void ShowAdsBtn(GameWL gamewl)
    {
        FileManager manager = new FileManager();
        Texture2D texture = null;
        if (null == gamewl.texture)
        {
            texture = gameImgTmp;
        }
        else
        {
            texture = (Texture2D)gamewl.texture;
        }

        // The button's hit area is exactly the drawn image.
        if (GUI.Button(new Rect(startx, starty, texture.width, texture.height), String.Empty))
        {
            if (gamewl.package.StartsWith("http"))
            {
                Application.OpenURL(gamewl.package);
            }
            else
            {
                U3dCall.OpenDownload(gamewl.package);
            }
        }

        GUI.DrawTexture(new Rect(startx, starty, texture.width, texture.height), texture);

        // Moves the next button right by this image's width plus the gap. For example, from 50, a
        // 120-wide image with a 10-pixel gap puts the next button at 180.
        startx += texture.width;
        startx += space;
    }

    /// <summary>
    /// Unlike the loop below, an ArgumentException from PathForFile is not caught here and reaches
    /// the caller.
    /// </summary>
    public void DownloadImg(GameWL gamewl)
    {
        FileManager manager = new FileManager();
        StartCoroutine(manager.DownloadFile(gamewl.img, manager.PathForFile(gamewl.filename)));
    }

    public void DownloadImg()
    {
        for (int i = 0; i < AdsWL.gameWLManager.gameWLS.Count; i++)
        {
            GameWL gamewl = (GameWL)AdsWL.gameWLManager.gameWLS[i];
            FileManager manager = new FileManager();
            // An entry whose filename is rejected is logged and skipped, and the others are still
            // requested. Each download runs later as its own coroutine.
            try
            {
                StartCoroutine(manager.DownloadFile(gamewl.img, manager.PathForFile(gamewl.filename)));
            }
            catch (ArgumentException e)
            {
                Debug.Log(e.ToString());
            }
        }
    }
}
