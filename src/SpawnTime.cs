/*
 * In timer mode, keeps one AddTime pickup and places it in a random lane at this object's y and z
 * whenever it is inactive and more than 5 s have passed.
 */
using UnityEngine;

public class SpawnTime : MonoBehaviour {

    private float timer;

    private float restartime=5;

    [SerializeField]
    private GameObject addTime;

    [HideInInspector]
    public GameObject go;

    private float[] roadWay;

    private Vector3 pos;

    void Awake()
    {
        if (MapManager.Instance != null)
        {
            //根据模式开启脚本
            if (MapManager.Instance.currentMap.type == ModeType.Timer)
                this.enabled = true;
        }
    }
    void Start()
    {
        // This single instance is reused; TriggerHideCar deactivates it so it can be placed again.
        go = Instantiate(addTime);
        go.SetActive(false);

        roadWay = RoadSetting.Instance.roadWay;
    }
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > restartime)
        {
            if (!go.activeSelf)
            {
                // Needs at least four roadWay entries, since the int Range returns 0 to 3.
                pos.x = roadWay[UnityEngine.Random.Range(0, 4)];
                pos.y = transform.position.y;
                pos.z = transform.position.z;
                go.SetActive(true);
                go.transform.position = pos;
                timer = 0;
            }
        }

    }
}
