/*
 * Publishes the real time between this component's frames in the static DeltaTime, so it keeps
 * advancing when Time.timeScale is zero; FrameAni, PauseAni and TangkuangAni read it.
 */
using UnityEngine;

public class TimeWJ : MonoBehaviour
{

    public float lastTime;

    public static float DeltaTime;

    private void Awake()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        // All readers share the one static value, refreshed once per frame by this Update.
        DeltaTime = Time.realtimeSinceStartup - lastTime;

        lastTime = Time.realtimeSinceStartup;


    }
}
