/*
 * One entry of an ObjectPoolList asset.
 */
[System.Serializable]
public class ObjectPool
{
}
