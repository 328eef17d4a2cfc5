/*
 * The on-screen steering wheel: a sideways drag turns it up to maximumSteeringAngle either way,
 * and once released it turns back to the centre. GetClampedValue gives the turn as -1..1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SteeringWheel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float maximumSteeringAngle = 200f;

    public float releaseSpeed = 5f;

    private float angle;

    private bool held;

    private Vector2 lastPos;

    void Update()
    {
        if (!held)
        {
            angle = Mathf.Lerp(angle, 0, Time.deltaTime * releaseSpeed);
        }
        transform.localEulerAngles = new Vector3(0f, 0f, -angle);
    }

    public float GetClampedValue()
    {
        return angle / maximumSteeringAngle;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        held = true;
        lastPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Dragging right turns the wheel clockwise, to the right.
        angle = Mathf.Clamp(angle + eventData.position.x - lastPos.x, -maximumSteeringAngle, maximumSteeringAngle);
        lastPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        held = false;
    }
}
