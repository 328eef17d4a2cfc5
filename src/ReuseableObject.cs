/*
 * Base for pooled objects: subclasses supply hooks named for taking and hiding.
 */
using UnityEngine;

public abstract class ReuseableObject : MonoBehaviour
{
    public abstract void BeforeGetObject();
    public abstract void BeforeHideObject();
}
