/*
 * Orbits the camera around targetObject. Each LateUpdate eases the rotation toward yaw xDeg and
 * pitch yDeg, then places the camera currentDistance behind the target. It is lowered by offsetY
 * along world up and shifted offsetX to its own left. DragCamera feeds pointer deltas into Drag
 * and sets the drag flag, which pauses LateUpdate. After rotateOnOff idle seconds the yaw drifts
 * slowly. SetTarget switches to following bodyColor's rotation until ClearTarget.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public Transform targetObject;
    private float xDeg;
    private float yDeg;
    public float currentDistance;
    private Quaternion currentRotation;
    private Quaternion desiredRotation;
    private Quaternion rotation;
    private Vector3 position;
    private float idleTimer;
    private float idleSmooth;
    public float offsetX;
    public float offsetY;

    public float averageDistance = 5.0f;
    public float xSpeed = 200.0f;
    public float ySpeed = 200.0f;
    public int yMinLimit = -80;
    public int yMaxLimit = 80;
    public float zoomDampening = 5.0f;
    public float rotateOnOff = 1.0f;

    public bool setTarget;
    private Transform target;
    private Vector3 dir;
    public Transform bodyColor;
    public bool drag;

    void Start()
    {
        // If no target is assigned, an empty "Cam Target" object is created averageDistance ahead,
        // so there is always a centre to orbit.
        if (!targetObject)
        {
            GameObject go = new GameObject("Cam Target");
            go.transform.position = transform.position + (transform.forward * averageDistance);
            targetObject = go.transform;
        }
        currentDistance = averageDistance;
        position = transform.position;
        rotation = transform.rotation;
        currentRotation = transform.rotation;
        desiredRotation = transform.rotation;
        // Signed about the up and right axes, so a camera turned left or pitched up starts with a
        // negative xDeg or yDeg.
        xDeg = Vector3.SignedAngle(Vector3.right, transform.right, Vector3.up);
        yDeg = Vector3.SignedAngle(Vector3.up, transform.up, transform.right);
        // This only computes the position. The camera is first moved by the next Drag or
        // LateUpdate.
        position = targetObject.position - ((rotation * Vector3.forward) * currentDistance + Vector3.up * offsetY) + (rotation * Vector3.left * offsetX);
    }

    public void Drag(float x, float y)
    {
        if (setTarget)
            return;
        
        // For example, a 10-pixel rightward drag with xSpeed 200 adds 10 × 200 × 0.002 = 4 degrees
        // of yaw. Dragging up lowers yDeg.
        xDeg += x * xSpeed * 0.002f;
        yDeg -= y * ySpeed * 0.002f;

        yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);

        desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
        currentRotation = transform.rotation;
        // 0.02 × zoomDampening gives 0.1 with the default 5, so each drag event covers a tenth of
        // the gap. While dragging, LateUpdate returns early, so only further Drag calls close the
        // rest.
        rotation = Quaternion.Lerp(currentRotation, desiredRotation, 0.02f * zoomDampening);
        transform.rotation = rotation;
        // Resetting both idle values makes the auto-spin wait rotateOnOff seconds again and then
        // restart from a slow pace.
        idleTimer = 0f;
        idleSmooth = 0f;
        position = targetObject.position - ((rotation * Vector3.forward) * currentDistance + Vector3.up * offsetY) + (rotation * Vector3.left * offsetX);
        transform.position = position;


    }
    void LateUpdate()
    {
        if (setTarget)
        {
            // Follow mode eases toward bodyColor's rotation at 5 × deltaTime per frame and keeps
            // the camera at dir, rotated by its own rotation, from targetObject. Drag and idle
            // logic are skipped.
            transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime*5);
            transform.position = targetObject.position - transform.rotation * dir;
            return;
        }
        if (drag)
            return;

        idleTimer += Time.deltaTime;
        if ((idleTimer > rotateOnOff) && (rotateOnOff > 0f))
        {
            // idleSmooth starts at 0.0001, then grows about 0.5% plus 0.0001 each frame until
            // clamped at 1. Yaw then gains at most 200 × 0.0002 = 0.04 degrees per frame, so spin
            // speed follows frame rate. A rotateOnOff of 0 or less turns the drift off.
            idleSmooth += (0.02f + idleSmooth) * 0.005f;
            idleSmooth = Mathf.Clamp(idleSmooth, 0f, 1f);
            xDeg += xSpeed * 0.0002f * idleSmooth;
        }
        yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);

        desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
        currentRotation = transform.rotation;
        rotation = Quaternion.Lerp(currentRotation, desiredRotation, 0.02f * zoomDampening * 2f);
        transform.rotation = rotation;
        position = targetObject.position - ((rotation * Vector3.forward) * currentDistance + Vector3.up * offsetY) + (rotation * Vector3.left * offsetX);
        transform.position = position;
    }
    /// <summary>
    /// Wraps by 360 at most once, then clamps. With limits -80 and 80, 370 becomes 10 and 200
    /// becomes 80.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Needs bodyColor assigned. dir captures the world offset from bodyColor to targetObject at
    /// this moment only.
    /// </summary>
    public void SetTarget()
    {
        setTarget = true;
        target = bodyColor;
        dir = targetObject.position - target.position;
    }
    public void ClearTarget()
    {
        setTarget = false;
        target = null;
    }
}
