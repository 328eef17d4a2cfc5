/*
 * Sets up the PoolW pool with five entries at start, then moves the object forward along its local
 * axis at speed units per second.
 */
using UnityEngine;

public class Move : MonoBehaviour
{

    public float speed = 12.0f;

    void Start()
    {
        PoolW.Instance.Init(GameContext.gameContext.ais, 5);
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }
}
