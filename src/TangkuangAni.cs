/*
 * On each enable, pops the panel up from scale zero over a quarter second, then drains
 * img.fillAmount from 1 to 0 over three seconds, both in unscaled TimeWJ time, and finally stops
 * the sound and calls action.
 */
using UnityEngine;
using UnityEngine.UI;
public class TangkuangAni : MonoBehaviour
{
    public System.Action action;

    float timer;

    public Image img;

    private void OnEnable()
    {
        timer = 0;
        transform.localScale = Vector3.zero;
        SoundManager.Instance.PlayAudio("ClockTicking");
    }

    void Update()
    {
        // timer 0 to 1 is the pop-in at four times speed; 1 to 4 is the drain.
        if (timer <= 1)
        {
            timer += TimeWJ.DeltaTime*4;
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, timer);

        }
        else if (timer < 4)
        {
            timer += TimeWJ.DeltaTime;
            // Example: timer 2.5 gives per 0.5 and a half-full image.
            float per = timer - 1;
            per /= 3;
            img.fillAmount = 1 - per;
        }
        else if (action != null)
        {
            // This branch runs only when action is set; with a null action the component idles
            // each frame.
            SoundManager.Instance.StopBtnSource();
            timer = 0;
            enabled = false;
            action();
        }

    }
    private void OnDisable()
    {
        SoundManager.Instance.StopBtnSource();
    }
}
