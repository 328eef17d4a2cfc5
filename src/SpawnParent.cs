/*
 * Collects the SpawnCar components active in its children at Awake and calls Spawn on each one
 * every frame, which drives their timers.
 */
using UnityEngine;

public class SpawnParent : MonoBehaviour
{
    [HideInInspector]
    public GameObject play;

    private SpawnCar[] spawnCars;

    void Awake()
    {
        spawnCars = transform.GetComponentsInChildren<SpawnCar>();
    }

    private void Update()
    {
        for(int i = 0; i < spawnCars.Length; i++)
        {
            spawnCars[i].Spawn();
        }
    }
}
