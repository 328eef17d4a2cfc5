/*
 * After Show sets show, animates two rect heights over half a second: the upper rect moves from
 * its Start height to 33.3 and the lower one to zero, then the component disables itself.
 */
using UnityEngine;

public class MapUnLockAni : MonoBehaviour
{
    public RectTransform UpRectTransform;
    public RectTransform DownRectTransform;

    public bool show;

    float timer;
    Vector2 tempUp;
    Vector2 tempDown;
    public void Show()
    {
        show = true;

    }

    private void Start()
    {
        tempUp = UpRectTransform.sizeDelta;
        tempDown = DownRectTransform.sizeDelta;
    }

    void Update()
    {
        if (show)
        {
            // Doubled time makes timer reach 1 after 0.5 s; at timer 0.25 the lower rect keeps 75%
            // of its height.
            timer += Time.deltaTime*2;
            float height = Mathf.Lerp(tempUp.y, 33.3f, timer / 1);
            Vector2 size;
            size.x = tempUp.x;
            size.y = height;
            UpRectTransform.sizeDelta = size;

            height = Mathf.Lerp(tempDown.y, 0, timer / 1);
            size.x = tempDown.x;
            size.y = height;
            DownRectTransform.sizeDelta = size;


            if (timer > 1)
            {
                show = false;
                enabled = false;
            }

        }
    }
}
