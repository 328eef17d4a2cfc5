/*
 * A traffic car (tagged "AI"): placed in its lane by a spawner, it drives forward along its own
 * axis at speed metres per second until the pool hides it.
 */
using UnityEngine;

public class CarAI : ReuseableObject
{
    public float speed = 10f;

    public Way way;

    public void BeforeGetObject(Way way, Vector3 pos, Quaternion rot)
    {
        this.way = way;
        transform.position = pos;
        transform.rotation = rot;
        BeforeGetObject();
    }

    public override void BeforeGetObject()
    {
        gameObject.SetActive(true);
    }

    public override void BeforeHideObject()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }
}
