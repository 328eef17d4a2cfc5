/*
 * Purchase prompt for one car: Init looks the car up by id, wires the buttons and shows its price,
 * as an ad count for ad-unlock cars or a dollar price for money cars. Buy either plays an ad or
 * starts an in-app purchase named after the car, and the callbacks unlock it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverTanKuang : MonoBehaviour
{
    public Button btnCanel;
    public Button btnBuy;
    public Text carPrice;

    private Car car;

    public void Init(int carid)
    {
        car = CarManager.Instance.cars[carid];
        btnCanel.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        btnBuy.onClick.AddListener(OnBtnBuyClick);

        switch (car.UnLockType)
        {
            case UnLockType.Ads:
                carPrice.text = "x " + car.Price;
                break;
            case UnLockType.Money:
                carPrice.text = "$" + car.Price;
                break;
        }
    }

    private void OnBtnBuyClick()
    {
        switch (car.UnLockType)
        {
            case UnLockType.Ads:
                GameContext.gameContext.WatchVedio(AdGetType.GetCar, UpdateInfoByAds, null);
                break;
            case UnLockType.Money:
                GameContext.gameContext.DoIapPurchase(car.CarnName,UpdateInfoByMoney);
                break;
            default:
                break;
        }
    }

    private void UpdateInfoByAds()
    {
        car.AdNum ++ ;
        // Price is read again after AdNum is raised; at zero or below the car unlocks and the
        // prompt hides, otherwise the new count is shown.
        if (car.Price <= 0)
        {
            car.Locked = false;
            this.gameObject.SetActive(false);
        }
        else
        {
            carPrice.text = "x " + car.Price;
        }
    }

    private void UpdateInfoByMoney()
    {
        car.Locked = false;
        CarManager.Instance.currentCar = car;
        this.gameObject.SetActive(false);
    }

}
