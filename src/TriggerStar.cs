/*
 * A trigger on the car that shows its effect object when an AI car hits it; GetLife hides it.
 */
using UnityEngine;

public class TriggerStar : MonoBehaviour
{
    public GameObject go;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("AI"))
        {
            go.SetActive(true);
        }
    }
}
