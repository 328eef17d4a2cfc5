/*
 * Places a part between a stored initial local pose and a stored final local pose, using one
 * offset value that blends position, rotation and scale together.
 */
using UnityEngine;
using System;

public sealed class ExplodePart : MonoBehaviour
{
    [SerializeField]
    private TransformParams m_finalTransform;

    [SerializeField]
    private TransformParams m_initialTransform;

    public TransformParams FinalTransform
    {
        get { return m_finalTransform; }
        set { m_finalTransform = value; }
    }

    public TransformParams InitialTransform
    {
        get { return m_initialTransform; }
        set { m_initialTransform = value; }
    }

    public void ApplyExplodeOffset( float offset )
    {
        var cachedTransform = transform;

        // Values outside 0..1 stop at the end poses. An offset of 0 gives the initial pose, 1
        // gives the final pose and 0.5 gives the midpoint of each component.
        offset = Mathf.Clamp01( offset );
        
        cachedTransform.localPosition = Vector3.Lerp( InitialTransform.Position, FinalTransform.Position, offset );
        cachedTransform.localRotation = Quaternion.Slerp( InitialTransform.Rotation, FinalTransform.Rotation, offset );
        cachedTransform.localScale = Vector3.Lerp( InitialTransform.Scale, FinalTransform.Scale, offset );
    }

    [Serializable]
    public class TransformParams
    {
        public Vector3 Position;
        public Quaternion Rotation;
        public Vector3 Scale;
    }

}
