/*
 * Clears whatever passes this trigger: AI cars go back to the pool, and AddTime pickups are
 * deactivated so SpawnTime can reuse them.
 */
using UnityEngine;

/// <summary>
/// 处理离开主角路线的车，并且将其放回车池
/// </summary>
public class TriggerHideCar : MonoBehaviour
{
    /// <summary>
    /// Ai进入触发器
    /// </summary>
    /// <param name="col">碰撞控制器</param>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "AI")
        {
            PoolW.Instance.HideAICar(col.gameObject);
        }
        if(col.tag == "AddTime")
        {
            col.gameObject.SetActive(false);
        }
    }
}
