/*
 * Rating prompt: rate calls GameManager.RateGame, closes and sets RateShowed, while cancel closes
 * and plays the click sound without setting it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePanel : MonoBehaviour
{
    public Button btnRate;

    public Button btnCanel;

    void Awake()
    {
        btnCanel.onClick.AddListener(() =>
        {
            Destroy(gameObject);
            SoundManager.Instance.PlayAudio("ButtonClick");

        });

        btnRate.onClick.AddListener(() =>
        {
            GameManager.RateGame();

            Destroy(gameObject);
            PlayerManager.Instance.RateShowed = true;
        });
    }
}
