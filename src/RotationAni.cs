/*
 * Spins the object continuously around its local z axis at 180 degrees per second of scaled time.
 */
using UnityEngine;


public class RotationAni : MonoBehaviour
{

    void Update()
    {
        transform.Rotate(Vector3.forward * 180 * Time.deltaTime);
    }

}
