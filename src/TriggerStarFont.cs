/*
 * The car's front trigger: keeps the AI cars inside it, so a bump can tell a car just ahead.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerStarFont : MonoBehaviour
{
    public List<GameObject> cars = new List<GameObject>();

    public bool Check(GameObject go)
    {
        return cars.Contains(go);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("AI"))
        {
            cars.Add(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("AI"))
        {
            cars.Remove(col.gameObject);
        }
    }
}
