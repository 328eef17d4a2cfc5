/*
 * Each time the player enters this trigger, the road loop advances by one segment.
 */
using UnityEngine;

/// <summary>
/// 触发下一个地图
/// </summary>
public class TriggerNextRoad : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            RoadSetting.Instance.SetNextRoad();
        }
    }    
}
