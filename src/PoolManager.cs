/*
 * Maps pool names to Pool components living on child GameObjects of this singleton. getPool
 * returns the cached pool or builds one, reusing an existing child with that name. Returned items
 * are routed to their pool through the poolName their PoolItem carries.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : SingletonMonoBehaviorAutoCreateNoDestroy<PoolManager>
{
    Dictionary<string, Pool> _poolList = new Dictionary<string, Pool>();
    protected override void Init()
    {
        onRelease();       
    }

    /// <summary>
    /// capacity applies only when the pool is created; a cached pool keeps the capacity it got on
    /// its first call.
    /// </summary>
    public Pool getPool(string name, uint capacity = 10)
    {
        Pool pool = null;
        if (_poolList.TryGetValue(name, out pool))
        {
            return pool;
        }

        GameObject go = null;
        Transform childTransform = transform.FindChild(name);
        if (childTransform == null)
        {
            go = new GameObject();
        }
        else
        {
            go = childTransform.gameObject;
        }

        go.name = name;
        go.transform.parent = transform;
        pool = go.AddComponent<Pool>();
        pool.capacity = capacity;
        _poolList[name] = pool;
        return pool;
    }

    public void releasePool(Pool thePool)
    {
        // Only the map entry goes: a later getPool with that name finds the same child through
        // FindChild and adds another Pool component to it.
        _poolList.Remove(thePool.name);
    }
    
    public void addGameObject(PoolItem item)
    {
        if (item == null)
        {
            return;
        }

        Pool thePool = getPool(item.poolName);
        if (thePool == null)
        {
            GameObject.Destroy(item.gameObject);
            return;
        }

        thePool.addObject(item);
    }

    public void addGameObject(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PoolItem item = obj.GetComponent<PoolItem>();
        addGameObject(item);
    }

    protected override void onRelease()
    {
        _poolList.Clear();
    }
}
