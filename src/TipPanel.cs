/*
 * First-time tip or reminder: close destroys it and resumes the race after the pause countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : MonoBehaviour
{
    public Button btnClose;

    void Awake()
    {
        btnClose.onClick.AddListener(() =>
        {
            Destroy(gameObject);
            SoundManager.Instance.PlayAudio("ButtonClick");
            PauseViewPresenter.Instance.HidePanel();
        });
    }
}
