/*
 * Turns pointer input on a UI surface into CameraRotate drags and runs an idle camera tour. While
 * CanWander is true and no drag is active, time accumulates. After 8 seconds it hides the orbit
 * camera, plays CameraMove's animation and notifies CarsViewPresenter. A pointer press ends the
 * tour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragCamera : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public CameraRotate cr;
    public CameraMove cm;

    private bool canWander;
    /// <summary>
    /// Setting CanWander either way restarts the idle count.
    /// </summary>
    public bool CanWander
    {
        set
        {
            canWander = value;
            time = 0f;
        }
    }

    void Start()
    {
        CanWander = true;
    }

    void Update()
    {
        if (canWander)
        {
            if (!cr.drag)
                time += Time.deltaTime;

            if (!wander && time > 8f)
            {
                // The wander check stops CameraWander from firing again every frame once time
                // passes 8.
                CameraWander();
            }
        }
    }
    private Vector2 lastPos;

    public void OnDrag(PointerEventData eventData)
    {
        // Deltas are screen pixels since the previous event. OnPointerDown sets lastPos, so the
        // first drag measures from the press point.
        float x = eventData.position.x - lastPos.x;
        float y = eventData.position.y - lastPos.y;
        cr.Drag(x, y);
        lastPos = eventData.position;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        lastPos = eventData.position;
        cr.drag = true;
        time = 0f;
        OutCameraWander();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        cr.drag = false;
        time = 0f;
    }

    float time;

    public bool wander;

    private void CameraWander()
    {
        wander = true;
        cr.Hide();
        cm.PlayCameraAni();
        CarsViewPresenter.Instance.EnterCameraWander();
    }

    public void OutCameraWander()
    {
        if (!wander) return;
        // The orbit camera is restored in the callback once CameraMove stops. wander is cleared
        // right away, so another press during the stop does not start a second stop.
        cm.StopCameraAni(()=>{
            cr.Show();
            cm.gameObject.SetActive(false);
            time = 0f;
            CarsViewPresenter.Instance.ExitCameraWander();
        });
        wander = false;
    }
}
