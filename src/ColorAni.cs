/*
 * Fades img from color c to b over one second of scaled time after Show, then disables this
 * component and calls the stored callback, which must not be null.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorAni : MonoBehaviour
{

    public Image img;

    float timer;

    public Color c;
    public Color b;
    public System.Action action;

    public void Show(System.Action callback)
    {
        gameObject.SetActive(true);
        enabled = true;
        action = callback;
        timer = 0f;
    }


    void Update()
    {

        timer += Time.deltaTime;

        if (timer <= 1f)
        {
            // timer is also the lerp fraction, so timer 0.5 gives the midpoint color.
            Color temp = Color.Lerp(c, b, timer);
            img.color = temp;
        }
        else
        {
            this.enabled = false;
            action();
        }
    }
}
