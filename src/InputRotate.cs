/*
 * Spins rotateObj about its local up axis at a speed that a drag sets and that decays every frame.
 * It starts at 30 degrees per second, so it turns on its own until it slows. Pressing sets the
 * speed to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputRotate : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Transform rotateObj;
    private bool up;
    private Vector2 lastPos;
    public float f = 1f;
    private float speed = 30f;
    void Update()
    {
        // A Lerp toward zero by deltaTime removes about a 1/60 share per frame at 60 fps.
        speed = Mathf.Lerp(speed, 0, Time.deltaTime);
        rotateObj.Rotate(Vector3.up * speed * Time.deltaTime);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        lastPos = eventData.position;
        up = false;
        speed = 0;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        up = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        float distance = Vector3.Distance(eventData.position, lastPos);
        // Speed is the pixel distance times f, made negative when the pointer moved right.
        speed = distance * f;
        if (eventData.position.x > lastPos.x)
        {
            speed = -speed;
        }
        lastPos = eventData.position;
    }
}
