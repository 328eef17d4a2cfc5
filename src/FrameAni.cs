/*
 * Cycles img through the sps sprites, moving one frame whenever more than zouqi seconds of
 * unscaled TimeWJ time pass and wrapping to the first sprite after the last.
 */
using UnityEngine;
using UnityEngine.UI;
public class FrameAni : MonoBehaviour
{
    public Image img;

    public Sprite[] sps;
    public float zouqi = 0.1f;

    float timer;

    int index;
    void Awake()
    {
        img.sprite = sps[index];
    }

    void Update()
    {
        timer += TimeWJ.DeltaTime;
        if (timer > zouqi)
        {
            timer = 0f;
            index++;
            if (index >= sps.Length)
            {
                index = 0;
            }
            img.sprite = sps[index];
        }
    }
}
