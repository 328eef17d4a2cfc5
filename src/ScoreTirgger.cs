/*
 * Checks whether colliders entering this trigger are tagged AI.
 */
using UnityEngine;

public class ScoreTirgger : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "AI")
        {

        }
    }
}
