/*
 * Offers the purchase named by iapname; on success it refreshes the cars panel and closes, while
 * cancel closes without buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigGiftPanel : MonoBehaviour
{
    public string iapname;

    public Button btnCanel;
    public Button btnGetGift;

    void Awake()
    {
        btnGetGift.onClick.AddListener(() =>
        {
            GameContext.gameContext.DoIapPurchase(iapname ,Geted);
        }
            );
        btnCanel.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// Callback handed to DoIapPurchase.
    /// </summary>
    void Geted()
    {
        CarsViewPresenter.Instance.UpdatePanel();
        Destroy(gameObject);
    }
}
