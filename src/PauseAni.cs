/*
 * Counts down through daosu[3] to daosu[0], one sprite per half second of unscaled TimeWJ time,
 * shrinking the object meanwhile, then calls the callback once and hides itself; daosu needs at
 * least four sprites.
 */
using UnityEngine;
using UnityEngine.UI;
public class PauseAni : MonoBehaviour
{
    System.Action action;

    public Image img;
    float t;
    public Sprite[] daosu;

    int count = 4;
    int fontsize = 50;
     
    public void Show(System.Action a)
    {
        fontsize = 150;
        action = a;
        t= 0f;
        count=4;
        img.sprite = daosu[count - 1];
        img.SetNativeSize();
        gameObject.SetActive(true);
    }

    private void Update()
    {
        t += TimeWJ.DeltaTime * 2f;

        // The shrink is 0.3 per second, so each half-second step loses 0.15 of scale before being
        // reset to one.
        transform.localScale -= Vector3.one * TimeWJ.DeltaTime* 0.3f;

        if (t >= 1f)
        {
            transform.localScale = Vector3.one;
            count -= 1;
            t = 0f;
            if(count==0)
            {
                if(action!=null)
                {
                    action();
                    action = null;
                }
                gameObject.SetActive(false);
                return;
            }

            img.sprite = daosu[count - 1];
            img.SetNativeSize();
        }
    }
}
