/*
 * Every frame, casts a physics ray from the assigned camera's position along its forward axis. The
 * empty branch runs only when something is hit.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public sealed class CameraFocus : MonoBehaviour
    {
        [SerializeField]
        private Camera m_camera;

        [SerializeField]
        private float m_focusDelay;

        private void Update()
        {
            var cachedTransform = m_camera.transform;

            //attach the ray to the center of the cam
            RaycastHit hit;
            if (Physics.Raycast(cachedTransform.position, cachedTransform.forward, out hit))
            {
            }
        }
    }
}
