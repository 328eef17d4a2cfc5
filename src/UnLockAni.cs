/*
 * Plays a one-second unlock spin: Show moves this object up to its grandparent and spins image0
 * and image1 in opposite directions, then it returns to its first parent and plays the "Unlocked"
 * clip.
 */
using UnityEngine;

public class UnLockAni : MonoBehaviour
{

    Transform parent;
    Transform grandpa;

    public Transform image0;
    public Transform image1;

    public float timer;
    public bool unlock;


    private void Awake()
    {
        parent = transform.parent;
        // Awake must find at least two ancestors, since Show and Update reparent between these
        // two.
        grandpa = transform.parent.parent;
    }

    public void Show()
    {
        timer = 0f;
        unlock = true;
        enabled = true;
        // Setting transform.parent keeps the world position, so the object stays in place on
        // screen while changing parent.
        transform.parent = grandpa;
        SoundManager.Instance.PlayAudio("UnlockAni");
    }

    void Update()
    {
        if (unlock)
        {
            timer += Time.deltaTime;
            image0.Rotate(Vector3.forward * 180 * Time.deltaTime);
            image1.Rotate(Vector3.forward * -180 * Time.deltaTime);
            if (timer >= 1)
            {
                this.enabled = false;
                unlock = false;
                transform.parent = parent;
                SoundManager.Instance.PlayAudio("Unlocked");

            }
        }
    }
}
