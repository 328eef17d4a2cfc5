/*
 * Makes an Image's colour pulse back and forth between min and tomax. Hiding through
 * StartShow(false) also sets the image back to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorAAni : MonoBehaviour
{
    private float timer;
    private bool add;
    public Image img;
    public Color min, tomax;
    public float zq = 0.5f;
    private void OnEanbel()
    {
        StartShow(true);
    }
    public void StartShow(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            img.color = Color.white;
        }
    }

    void Update()
    {
        // The timer goes up and down between 0 and zq, so with zq 0.5 one full pulse takes about
        // one second.
        if (timer >= zq)
        {
            add = false;
        }
            else if (timer <= 0)
        {
            add = true;
        }
        if (add)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer -= Time.deltaTime;
        }
        // timer / zq is the blend amount: 0 gives min, 1 gives tomax.
        img.color = Color.Lerp(min, tomax, timer / zq);
    }
}
