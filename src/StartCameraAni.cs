/*
 * The car's opening camera: StartAni flies it from its own pose to the mount of the chosen camera
 * view over time seconds of real time (the race is paused for the countdown), then hides it.
 */
using UnityEngine;

public class StartCameraAni : MonoBehaviour
{
    public float time = 1.5f;

    private Transform target;

    private Vector3 startPos;

    private Quaternion startRot;

    private float t;

    public void StartAni(int view)
    {
        target = GameMgr.Instance.GameController.cameraParent[view];
        startPos = transform.position;
        startRot = transform.rotation;
        t = 0f;
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (target == null)
            return;

        // A scene's first real-time step spans the load, so one step counts at most a tenth.
        t += Mathf.Min(TimeWJ.DeltaTime, 0.1f) / time;
        transform.position = Vector3.Lerp(startPos, target.position, t);
        transform.rotation = Quaternion.Lerp(startRot, target.rotation, t);
        if (t >= 1f)
        {
            target = null;
            gameObject.SetActive(false);
        }
    }
}
