/*
 * The traffic pool of a race: hands out an inactive pooled AI car or a new copy of a random
 * traffic prefab, counts the active ones against aiNum and takes hidden cars back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolW : Single<PoolW>
{
    public List<CarAI> caraiActive = new List<CarAI>();

    public int aiNum;

    private List<CarAI> pool = new List<CarAI>();

    private GameObject[] ais;

    /// <summary>
    /// 初始化车池
    /// </summary>
    public void Init(GameObject[] ais, int aiNum)
    {
        this.ais = ais;
        this.aiNum = aiNum;
        caraiActive.Clear();
        pool.Clear();
    }

    public CarAI GetAICar()
    {
        CarAI ai;
        if (pool.Count > 0)
        {
            ai = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            GameObject go = Object.Instantiate(ais[Random.Range(0, ais.Length)]);
            ai = go.GetComponent<CarAI>();
        }
        caraiActive.Add(ai);
        return ai;
    }

    public void HideAICar(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        CarAI ai = go.GetComponent<CarAI>();
        if (caraiActive.Remove(ai))
        {
            ai.BeforeHideObject();
            pool.Add(ai);
        }
    }
}
