/*
 * Loops road segments: each time the player enters a TriggerNextRoad trigger, SetNextRoad shifts
 * the current segment along z by distance and steps currentRoad on, wrapping to 0. With more than
 * four segments, every segment is shown except the one being moved and the one before it. roadWay
 * holds the lane x positions that SpawnTime reads.
 */
using UnityEngine;

/// <summary>
/// 地图滚动，PC端调整游戏窗口跟road物体的尺寸，再调节distance使地图能够正常滚动
/// roadWay，road的路标列表，调节road上的路标与该列表数值一致
/// </summary>
public class RoadSetting : MonoBehaviour
{
    public static RoadSetting Instance;

    /// <summary>
    /// 所有地图
    /// </summary>
    public GameObject[] roads;

    /// <summary>
    /// 地图路标值列表
    /// </summary>
    public float[] roadWay;

    /// <summary>
    /// 当前地图
    /// </summary>
    private int currentRoad;

    private float temp;

    /// <summary>
    /// 地图间距
    /// </summary>
    public float distance;

    private GameObject map1;

    private GameObject map2;

    /// <summary>
    /// 地图初始化
    /// </summary>
    void Awake()
    {
        Instance = this;
        // Only v.z is ever written, so each moved segment also gets a local x and y of zero.
        v = Vector3.zero;
    }

    private Vector3 v;

    public bool b;
    /// <summary>
    /// 设置下一个地图
    /// </summary>
    public void SetNextRoad()
    {
        //地图数量大于4时，显示所有地图，隐藏当前地图和上一个地图
        if (roads.Length > 4)
        {
            for (int i = 0; i < roads.Length; i++)
            {
                roads[i].SetActive(true);
            }
            roads[this.currentRoad].SetActive(false);
            // Wraps backwards: with six roads and currentRoad 0, roads 0 and 5 are hidden.
            if (this.currentRoad - 1 < 0)
            {
                roads[roads.Length - 1].SetActive(false);
            }
            else
            {
                roads[this.currentRoad - 1].SetActive(false);
            }
        }

        if (b)
        {
            v.z = roads[currentRoad].transform.localPosition.z - distance;
        }
        else
        {
            v.z = roads[currentRoad].transform.localPosition.z + distance;
        }
        // Example: a segment at z 0 with distance 400 moves to z 400, or to -400 when b is set.
        roads[currentRoad].transform.localPosition = v;


        //当前地图+1
        currentRoad++;
        //判断地图滚动是否到最后一个
        if (currentRoad > roads.Length - 1)
            currentRoad = 0;
    }
}
