/*
 * Each frame drives the object forward at 15 units per second while turning it about one of two
 * pivot transforms, so that it curves toward the world x position targetX. With baizhen set, an
 * extra turn pulls its heading back toward zero yaw.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public bool rt, lt, baizhen;
    public Transform RTransform, LTransform;
    public float eulerAnglesY,targetX;

    void Update()
    {
        if (transform.position.x- targetX >0){
                lt = true;
                rt = false;
            }
            else
            {
                rt = true;
                lt = false;
            }
        transform.Translate(Vector3.forward * 15 * Time.deltaTime);
        if (rt){
            transform.RotateAround(RTransform.position, Vector3.up, 10 * Time.deltaTime);

        }
         if (lt){
            transform.RotateAround(LTransform.position, Vector3.up, -10 * Time.deltaTime);

        }
        // These turns add to the steering above rather than replacing it.
        if (baizhen){
                // Maps yaw into the range -180 to 180 so the sign gives the turn direction, e.g.
                // 350 becomes -10 and turns about RTransform at +10 degrees per second.
                if (transform.eulerAngles.y < 180){
                    eulerAnglesY = transform.eulerAngles.y;
                }
                else{
                    eulerAnglesY = transform.eulerAngles.y - 360;
                }
            if (eulerAnglesY > 0){
                transform.RotateAround(LTransform.position, Vector3.up, -10 * Time.deltaTime);

            }
            if (eulerAnglesY < 0){
                transform.RotateAround(RTransform.position, Vector3.up, 10 * Time.deltaTime);

            }

        }
    }
}
