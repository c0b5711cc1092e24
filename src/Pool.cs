/*
 * Keeps inactive copies of one prefab as children of the pool's GameObject so they can be handed
 * out again instead of being instantiated anew. init stores the prefab and, through a coroutine,
 * fills the pool with one copy every 0.1 s. getObject returns the first child, or a fresh copy
 * when the pool is empty. addObject takes objects back up to capacity and destroys the rest. Every
 * copy gets a PoolItem stamped with the pool's name, which is how PoolManager routes a returned
 * object back here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
    public uint capacity { get; set; }
    public bool isInit { get; set; }

    GameObject _prefab;
    public void init(GameObject prefab, uint number)
    {
        _prefab = prefab;
        clear();

        if (_prefab != null)
        {
            // The coroutine runs on PoolManager's MonoBehaviour, not on this one.
            PoolManager.instance.StartCoroutine(createGameObj(number));
        }
        isInit = true;
    }

    IEnumerator createGameObj(uint number)
    {
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < number; ++i)
        {
            addObject(newGameObj());
            yield return new WaitForSeconds(0.1f);
        }
    }

    // We need an identify name for our objects so we can compare their type
    PoolItem newGameObj()
    {
        if (_prefab == null)
        {
            PoolManager.instance.releasePool(this);
            return null;
        }

        GameObject itemObject = GameObject.Instantiate(_prefab) as GameObject;
        if (itemObject == null)
        {
            return null;
        }

        PoolItem item = itemObject.AddComponent<PoolItem>();
        item.transform.parent = transform.parent;
        item.poolName = this.name;
        item.gameObject.SetActive(false);

        return item;
    }

    public void addObject(PoolItem item)
    {
        if (item == null)
        {
            return;
        }

        // capacity counts children: with capacity 10 and 10 already held, the returned item is
        // destroyed instead of kept.
        if (transform.childCount >= capacity)
        {
            GameObject.Destroy(item.gameObject);
        }
        else
        {
            GameObject itemObject = item.gameObject;
            itemObject.transform.parent = transform;
            itemObject.SetActive(false);
        }
    }

    public GameObject getObject()
    {
        if (transform.childCount == 0)
        {
            PoolItem pooledItem = this.newGameObj();
            if (pooledItem == null)
            {
                return null;
            }
            pooledItem.gameObject.SetActive(false);
            return pooledItem.gameObject;
        }

        Transform childTransfrom = transform.GetChild(0);
        if (childTransfrom != null)
        {
            return childTransfrom.gameObject;
        }

        return null;
    }

    public void clear()
    {
    }
}
