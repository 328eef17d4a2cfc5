/*
 * Moves the driver's hand by leverOffset to the gear lever and back over time seconds on each
 * gear change.
 */
using UnityEngine;

public class HandAniController : MonoBehaviour
{
    public Transform hand;

    public Vector3 leverOffset = new Vector3(0.1f, -0.1f, 0.05f);

    public float time = 0.4f;

    private Vector3 startPos;

    private float t = 2f;

    public void ChangeGear()
    {
        if (hand == null)
            return;
        if (t >= 2f)
            startPos = hand.localPosition;
        t = 0f;
    }

    void Update()
    {
        if (t >= 2f || hand == null)
            return;

        // t runs 0..2: out to the lever during the first half, back during the second.
        bool atLever = t < 1f;
        t = Mathf.Min(t + Time.deltaTime * 2f / time, 2f);
        // At the lever the car shifts (LineCarControl.ChangeGear waits for this).
        GetComponent<LineCarControl>().changeGearing |= atLever && t >= 1f;
        hand.localPosition = startPos + leverOffset * (1f - Mathf.Abs(1f - t));
    }
}
