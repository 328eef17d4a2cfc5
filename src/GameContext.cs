/*
 * Lives on the Start scene's kept object; the first instance is gameContext. It holds the car
 * and traffic prefabs, registers GameImpWj so that ad rewards and purchases reach the game,
 * shows rewarded ads for the pending reward and starts purchases, unlocking what was paid for.
 */
using UnityEngine;

public class GameContext : MonoBehaviour
{
    /// <summary>
    /// Purchase items that this class records itself (the gift and remove-ads offers' iapname).
    /// </summary>
    public const string BigGiftItem = "BigGift";
    public const string RemoveAdsItem = "RemoveAds";

    public static GameContext gameContext;

    /// <summary>
    /// Run once by GameImpWj.Reward when the rewarded ad completes.
    /// </summary>
    public static System.Action OnRewardAdsCompleteAction;

    public GameObject[] prefabs;    // 玩家车辆，按Car.id
    public GameObject[] ais;        // 路上的车

    [HideInInspector]
    public AdGetType adGetType;
    [HideInInspector]
    public IGetCoinsUpdate getCoinsUpdate;

    private System.Action purchaseAction;

    void Awake()
    {
        if (gameContext == null)
        {
            gameContext = this;
            GameImpWj gameImp = new GameImpWj();
            gameImp.SetInterface(gameImp);
        }
    }

    /// <summary>
    /// Shows a rewarded ad; GameImpWj.Reward then grants by adGetType and runs the callbacks.
    /// </summary>
    public void WatchVedio(AdGetType type, System.Action action = null, IGetCoinsUpdate getCoinsUpdate = null)
    {
        adGetType = type;
        this.getCoinsUpdate = getCoinsUpdate;
        OnRewardAdsCompleteAction = action;
        Ads.ads.showRewardedVideoAd();
    }

    /// <summary>
    /// Asks billing for item; action runs once when it is paid (GetDiaEvent).
    /// </summary>
    public void DoIapPurchase(string item, System.Action action)
    {
        purchaseAction = action;
        GameManager.Purchase(item);
    }

    /// <summary>
    /// A paid purchase (GameImpWj.Pay).
    /// </summary>
    public void GetDiaEvent(string item)
    {
        if (item == BigGiftItem)
        {
            PlayerManager.Instance.BigGift = true;
        }
        else if (item == RemoveAdsItem)
        {
            PlayerManager.Instance.RemoveAds = true;
        }
        if (purchaseAction != null)
        {
            System.Action action = purchaseAction;
            purchaseAction = null;
            action();
        }
    }
}
