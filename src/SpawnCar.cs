/*
 * A timed spawner, ticked by SpawnParent, releases a pooled AI car at its own position and
 * rotation with its way. It does so only while the pool has room and no AI car sits in its
 * trigger.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 控制生成ai管理器的行进方向
/// </summary>
public class SpawnCar : MonoBehaviour
{
    /// <summary>
    /// 记录时长
    /// </summary>
    private float timer;

    /// <summary>
    /// 生成时间
    /// </summary>
    private float restime;

    public Way way;

    public bool can = true;

    List<GameObject> aiList = new List<GameObject>();

    /// <summary>
    /// 初始化控制器参数
    /// </summary>
    void Awake()
    {
        // A random first delay of 0–10 s keeps sibling spawners out of step; later delays are 2–5
        // s.
        restime = Random.Range(0f, 10f);
    }
    /// <summary>
    /// 在其自身位置生成ai管理器
    /// </summary>
    public void Spawn()
    {
        timer += Time.deltaTime;
        if (timer >= restime)
        {
            // The timer resets even when the spawn is skipped, so a blocked spawner waits a full
            // new delay.
            timer = 0;
            restime = Random.Range(2.0f, 5.0f);
            if (PoolW.Instance.caraiActive.Count < PoolW.Instance.aiNum && can)
                PoolW.Instance.GetAICar().BeforeGetObject(way, transform.position, transform.rotation);
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "AI")
        {
            can = false;
            aiList.Add(col.gameObject);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if(col.tag == "AI")
        {
            aiList.Remove(col.gameObject);
            // can returns to true only once every AI car that entered has left.
            if(aiList.Count == 0)
            {
                can = true;
            }
        }
    }
}
