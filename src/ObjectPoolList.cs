/*
 * An asset that holds a list of ObjectPool entries, editable in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;


public class ObjectPoolList:ScriptableObject
{
    public List<ObjectPool> PoolList;
}
