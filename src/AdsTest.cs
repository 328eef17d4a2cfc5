/*
 * Awake registers a new GameImp with itself and sets the package name before anything else; the
 * two public methods, for UI buttons, ask Ads.ads for an interstitial or a rewarded video ad.
 */
using UnityEngine;
using UnityEngine.UI;
public class AdsTest : MonoBehaviour
{
    private void Awake()
    {
        GameImpWj gameImp = new GameImpWj();
        gameImp.SetInterface(gameImp);
        GameManager.SetPackage("com.example.tpshoot");
    }


    void Update()
    {

    }
    public void FullAdsBtn()
    {
        Ads.ads.showInterstitialAd(null);
    }
    public void RewardAdsBtn()
    {
        Ads.ads.showRewardedVideoAd();
    }
}
