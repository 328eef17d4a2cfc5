/*
 * Every frame, places this object's reflection probe at the main camera's position mirrored across
 * y = 0 and renders the probe again.
 */
using UnityEngine;


public class RealtimeReflection : MonoBehaviour {
    private ReflectionProbe probe;

    void Awake()
    {
        probe = this.GetComponent<ReflectionProbe>();
    }

    void Update()
    {
        probe.transform.position = new Vector3(Camera.main.transform.position.x, -1*Camera.main.transform.position.y, Camera.main.transform.position.z);
        probe.RenderProbe();
    }
}
