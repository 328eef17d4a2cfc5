/*
 * Scrolls the BGs upward at 50 units per second of scaled time, wrapping any that rise above y
 * 125.5 back to y -300.5, and shows or hides them with this component's enable state.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIMoveAni : MonoBehaviour
{

    public Transform[] BGs;

    void OnEnable()
    {
        for (int i = 0; i < BGs.Length; i++)
        {
            BGs[i].gameObject.SetActive(true);
        }
    }
    void Update()
    {
        for (int i = 0; i < BGs.Length; i++)
        {

            BGs[i].Translate(Vector3.up * Time.deltaTime * 50 );
            if (BGs[i].localPosition.y > 125.5f)
            {
                // The wrap also sets x and z to zero.
                BGs[i].localPosition = new Vector3(0f, -300.5f, 0f);
            }
        }

    }
    void OnDisable()
    {
        for (int i = 0; i < BGs.Length; i++)
        {
            BGs[i].gameObject.SetActive(false);
        }
    }
}
