/*
 * Show activates the object and moves it from currentPos to targetPos over a third of a second,
 * after which it deactivates and resets timer.
 */
using UnityEngine;

public class UpSuccessAni : MonoBehaviour
{

    public Vector3 currentPos;
    public Vector3 targetPos;
    float timer;

    void Update()
    {
        timer += Time.deltaTime * 3;
        transform.localPosition = Vector3.Lerp(currentPos, targetPos,timer);

        if(timer>=1)
        {
            gameObject.SetActive(false);
            timer = 0;

        }

    }

    public void Show()
    {
        gameObject.SetActive(true);
        timer = 0;
    }

}
