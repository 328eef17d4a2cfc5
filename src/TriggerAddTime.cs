/*
 * On the timer mode's AddTime pickup: the player entering it hides the pickup and sets the
 * controller's addTime for one second, which adds five seconds to the countdown.
 */
using System.Collections;
using UnityEngine;

public class TriggerAddTime : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            gameObject.SetActive(false);
            // Runs on GamePlay, since hiding the pickup would stop its own coroutines.
            GamePlay.Instance.StartCoroutine(AddTime(GameMgr.Instance.GameController));
        }
    }

    static IEnumerator AddTime(GameController controller)
    {
        controller.addTime = true;
        yield return new WaitForSeconds(1f);
        controller.addTime = false;
    }
}
