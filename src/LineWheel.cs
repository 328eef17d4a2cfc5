/*
 * While skiding is set, adds a skid mark at this wheel's position each physics step into the
 * Skidmarks object given to Init. lastSkidmark links each mark to the previous one; resetting it
 * to -1 makes the next skid start a separate trail.
 */
using UnityEngine;

public class LineWheel : MonoBehaviour
{
    public bool skiding;
    Skidmarks skidmarks;
    int lastSkidmark = -1;

    public void Init(Skidmarks skidmarks)
    {
        this.skidmarks = skidmarks;
    }

    void FixedUpdate()
    {
        SkidMarks();
    }

    void SkidMarks()
    {
        if (skiding)
        {
            lastSkidmark = skidmarks.AddSkidMark(transform.position, Vector3.up, 1f, lastSkidmark);
        }
        else
        {
            lastSkidmark = -1; 
        }
    }

    public void StopAuido()
    {
        if (skidmarks.audio.isPlaying)
        {
            skidmarks.audio.Stop();
        }
    }
}
