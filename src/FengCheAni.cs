/*
 * Spins every transform in fengche around its local z axis at 50 degrees per second of scaled
 * time.
 */
using UnityEngine;

public class FengCheAni : MonoBehaviour
{
    public Transform[] fengche;
    void Update()
    {
        for (int i = 0; i < fengche.Length; i++)
        {
            fengche[i].Rotate(Vector3.forward * Time.deltaTime * 50f);
        }

    }
}
