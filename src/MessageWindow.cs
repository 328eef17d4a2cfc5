/*
 * A message window with two modes: a popup with a free-coins button, or a short toast with text.
 * Init must run before Instance is used, and it also hides the window.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 提示窗口，显示错误信息
/// </summary>
public class MessageWindow : MonoBehaviour
{
    public static MessageWindow Instance;
    /// <summary>
    /// Receiver from the latest ShowMessageTangKuang call; the free button's ad request uses it.
    /// </summary>
    private IGetCoinsUpdate iGetCoinsUpdate;
    [Header("弹窗")]
    public GameObject tanchang;
    public Text txtMessageTanKuang;
    public Button btnFree;
    public Button btnCanel;
    [Header("吐丝")]
    public GameObject tusi;
    public Text txtMessageTuSi;
    public void Init()
    {
        Instance = this;
        gameObject.SetActive(false);
        btnCanel.onClick.AddListener(Hide);
        btnFree.onClick.AddListener(() =>
        {
            GameContext.gameContext.WatchVedio(AdGetType.GetCoinInGrage, null, iGetCoinsUpdate);
        });
    }

    public void ShowMessageTangKuang(UnityAction action, IGetCoinsUpdate iGetCoinsUpdate)
    {
        this.iGetCoinsUpdate = iGetCoinsUpdate;
        gameObject.SetActive(true);
        tusi.SetActive(false);
        tanchang.SetActive(true);
        // action may be null, and it runs after the popup is visible.
        action?.Invoke();
    }

    public void ShowMessageTusi(string mes)
    {
        gameObject.SetActive(true);
        tusi.SetActive(true);
        tanchang.SetActive(false);
        txtMessageTuSi.text = mes;
        gameObject.SetActive(true);
    }

    void Hide()
    {
        // Closes only the popup part and the window; the toast object keeps its state.
        tanchang.SetActive(false);
        gameObject.SetActive(false);
    }
}
