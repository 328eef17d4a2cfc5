// Cross-promotion behind the store check, the ad test buttons, the scene effects.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the promotion client, the ad test buttons and the animated scene objects through the
/// host, and checks what each one visibly does. The constructor starts a PromoServer for each test
/// and points HttpClient's default proxy at it, so the promo list and image requests it records can
/// be asserted by method and URL. StartLcAds builds the promo component against a files folder
/// under the test directory. The store check asks the host to quit, so Frames keeps stepping the
/// engine to reach the promo code that runs after the check. Dispose stops the server before the
/// base host is torn down.
/// </summary>
public class PromoTests : HostTest
{
    readonly PromoServer server = new PromoServer();

    public PromoTests()
    {
        // Start returns the port the server listens on. The default proxy is process-wide, so
        // requests to the promo hosts named in the asserts reach this server instead of the
        // network.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Start());
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    // A promo client as an Android run has it: files/ is persistentDataPath, the promo files sit beside it.
    void StartLcAds()
    {
        // persistentDataPath is set before the component exists. Its file paths therefore resolve
        // under this test's directory, which holds the WL.wat cache checked later in dir.
        Application.persistentDataPath = Path.Combine(dir, "files");
        // A fresh manager and the MENU state make the menu row positions apply to the first
        // clicks.
        AdsWL.gameWLManager = new GameWLManager();
        GameLc.gameState = GameStateLc.MENU;
        LcAds lc = new GameObject("LcAds").AddComponent<LcAds>();
        lc.gameImg = new Texture2D(60, 60);
        lc.gameClose = new Texture2D(45, 46);
        // One frame lets the component start, and the quit request asserted next is already set
        // after it.
        Engine.Frame();
    }

    // The host ends after a quit; the test steps the frames on to try what runs behind the check.
    static void Frames(float seconds)
    {
        // Frames are stepped at 30 per second, so 0.5 s gives 15 frames and 5 s gives 150. The int
        // counter is compared with the float product, so a fractional product adds one more frame.
        for (int i = 0; i < seconds * 30; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Searches linearly by display name and returns the first match, or null when no entry has
    /// that name. A missing promo therefore shows up as a NullReferenceException at .texture, not
    /// as a failed assert.
    /// </summary>
    static GameWL Promo(string name)
    {
        foreach (GameWL g in AdsWL.gameWLManager.gameWLS)
            if (g.name == name)
                return g;
        return null;
    }

    [Fact]
    public void StoreCheckQuits_PromoListFetchedCachedAndDrawn()
    {
        StartLcAds();
        // The quit request comes from the store check in the first frame, and every assert below
        // depends on Frames carrying on past it.
        Assert.True(Engine.QuitRequested);

        Frames(0.5f);
        Assert.Contains("POST http://api.promo.example/games/GamesWL", server.Requests);
        Assert.Contains("GET " + PromoServer.ImageHost + "promo_racer.png", server.Requests);
        // ret and id are read from the static AdsWL fields after the fetch. WL.wat is written in
        // dir, beside files/ rather than inside it.
        Assert.Equal(0, AdsWL.ret);
        Assert.Equal(7, AdsWL.gameWLManager.id);
        Assert.True(File.Exists(Path.Combine(dir, "WL.wat")));
        // 40 * 854 / 800 = 42.7, which becomes 42 once the fraction is dropped.
        Assert.Equal(42, Promo("Promo Racer").texture.width); // 40 px scaled by 854 / 800
        Assert.Equal(32, Promo("Promo Racer").texture.height);

        // Menu row from MenuShowPos (25,25): the racer opens the store, the site its link.
        Assert.Contains("store page opened for com.example.promoracer", Run("click 40 40"));
        Assert.Contains("OpenURL http://www.promo.example/site", Run("click 95 40"));
        GameLc.gameState = GameStateLc.GAMEPLAY; // PlayShowPos row holds only the site
        Assert.Contains("OpenURL http://www.promo.example/site", Run("click 10 445"));
        // A click at x 60 on the gameplay row hits no promo, so nothing is opened.
        Assert.DoesNotContain("opened", Run("click 60 445"));

        // Next run, offline: the cached list and images are read back.
        server.Stop();
        // With the server stopped, the new run can only fill its three entries and the 213 px
        // texture from the files cached by the first run.
        Reboot();
        StartLcAds();
        Assert.Equal(3, AdsWL.gameWLManager.gameWLS.Count);
        Assert.Equal(213, Promo("Promo Full").texture.width);
    }

    [Fact]
    public void FullScreenPromo_KeepsIntervalAndCount()
    {
        StartLcAds();
        Frames(0.5f);
        // The image and close clicks land on the full-screen promo for com.example.promofull, and
        // each Run returns the host output that the asserts search.
        const string image = "click 400 260", close = "click 510 200", opened = "store page opened for com.example.promofull";
        Assert.Contains(opened, Run(image));
        Run(close);
        // Right after a close, the image does not open the store again until the interval has
        // passed.
        Assert.DoesNotContain(opened, Run(image));
        Frames(5f); // showinterval 5 s
        Assert.Contains(opened, Run(image));
        Run(close);
        Frames(6f); // showcount 2 reached
        Assert.DoesNotContain(opened, Run(image));
    }

    [Fact]
    public void PromoImageThatFailsToDownload_KeepsTheCachedFile()
    {
        Application.persistentDataPath = Path.Combine(dir, "files");
        FileManager manager = new FileManager();
        string path = manager.PathForFile("promo_old.png");
        // Three known bytes are written as the cached file, so any overwrite by the failed
        // download would change them.
        File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
        // The flag is cleared first, so if it stays false the failed download did not mark the
        // button image for an update.
        AdsWL.bUpdateImageToBtn = false;
        UIAnimation.Instance.StartCoroutine(manager.DownloadFile(PromoServer.ImageHost + "promo_old.png", path));
        Frames(0.5f);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
        Assert.False(AdsWL.bUpdateImageToBtn);
    }

    [Theory]
    [InlineData("../escape.png")]
    [InlineData("a/../../escape.png")]
    [InlineData("/etc/escape.png")]
    public void PromoFileNameLeavingDataFolder_IsRefused(string name)
    {
        Application.persistentDataPath = Path.Combine(dir, "files");
        // Relative paths that climb out of files/ and an absolute root path must each make
        // PathForFile throw ArgumentException.
        Assert.Throws<ArgumentException>(() => new FileManager().PathForFile(name));
    }

    [Fact]
    public void AdTestButtons_GoThroughTheAdStandIn()
    {
        AdsTest ads = new GameObject("AdsTest").AddComponent<AdsTest>();
        new GameObject("btnFullAds").AddComponent<Button>().onClick.AddListener(ads.FullAdsBtn);
        new GameObject("btnRewardAds").AddComponent<Button>().onClick.AddListener(ads.RewardAdsBtn);
        // The full-ad button is checked only by the word interstitial in the host output.
        Assert.Contains("interstitial", Run("tap btnFullAds"));
        int coins = PlayerManager.Instance.Coins;
        // The reward depends on adGetType. With GetCoinInGrage set, the rewarded ad must pay 3000
        // coins and reset the type to None.
        GameContext.gameContext.adGetType = AdGetType.GetCoinInGrage;
        Run("tap btnRewardAds");
        Assert.Equal(coins + 3000, PlayerManager.Instance.Coins);
        Assert.Equal(AdGetType.None, GameContext.gameContext.adGetType);
    }

    static Transform Obj(string name) => Engine.Find(name).transform;

    [Fact]
    public void SceneEffects_AnimateInTheirScenes()
    {
        // Start values are read before a one-second wait. Afterwards the menu car's position, the
        // turntable's y angle and the bgMenu texture offset must all have changed.
        Vector3 car = Obj("MenuCar").position;
        float turntable = Obj("Turntable").eulerAngles.y;
        Run("wait 1");
        Assert.NotEqual(car, Obj("MenuCar").position);
        Assert.NotEqual(turntable, Obj("Turntable").eulerAngles.y);
        Assert.NotEqual(0f, Obj("bgMenu").GetComponent<Image>().material.mainTextureOffset.x);

        // UIAnimation's tweens land on their end values; Help adds a component only when missing.
        Text label = Obj("bgMenu").gameObject.AddComponent<Text>();
        UIAnimation.Instance.TransfromPosition(label.transform, Vector3.zero, Vector3.right * 100, 0.5f);
        UIAnimation.Instance.TransFontNum(label, 0, 10, 0.5f);
        // Hiding over 0.5 s with false ends with Engine.Find no longer returning Turntable.
        UIAnimation.Instance.ShowOrHideGameObject(Obj("Turntable").gameObject, 0.5f, false);
        Run("wait 1");
        Assert.Equal(Vector3.right * 100, label.transform.localPosition);
        Assert.Equal("10", label.text);
        Assert.Null(Engine.Find("Turntable"));
        GameObject menuCar = Obj("MenuCar").gameObject;
        // Getting the same instance back shows GetOrCreateComponent returns the existing
        // NewBehaviourScript instead of adding another. RotationAni must come back non-null as
        // well.
        Assert.Same(menuCar.GetComponent<NewBehaviourScript>(), menuCar.GetOrCreateComponent<NewBehaviourScript>());
        Assert.NotNull(menuCar.GetOrCreateComponent<RotationAni>());

        Run("tap btnPlay");
        float spinner = Obj("Spinner").eulerAngles.z;
        Run("wait 0.03"); // the Garage loads a few frames after the tap
        Assert.NotEqual(spinner, Obj("Spinner").eulerAngles.z);
        Run("wait 3");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        float stand = Obj("CarStand").eulerAngles.y;
        Run("tap btnGetFree"); // free coins show the coin particles
        // The coin particles exist right after the tap and are gone 1.2 s later, while the car
        // stand keeps turning.
        Assert.NotNull(Engine.Find("goldCoinsPF"));
        Run("wait 1.2");
        Assert.NotEqual(stand, Obj("CarStand").eulerAngles.y);
        Assert.Null(Engine.Find("goldCoinsPF")); // CoinPartic hides after a second

        SceneManager.LoadScene("Play0");
        Run("wait 4"); // past the 3-2-1 countdown, which holds the clock
        float blades = Obj("Blades").eulerAngles.z;
        Run("wait 1");
        Assert.NotEqual(blades, Obj("Blades").eulerAngles.z);
    }
}
