/*
 * When an AI car leaves this trigger while the game is running, reports an overtake and whether
 * the car lay to the right of the trigger on x.
 */
using UnityEngine;

/// <summary>
/// 加分触发器
/// </summary>
public class TriggerScore : MonoBehaviour
{
    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("AI") && !GameMgr.Instance.over)
        {
            bool isright = col.transform.position.x > transform.position.x;
            GameMgr.Instance.GameController.OverTake(isright);
        }

    }
}
