/*
 * Front end to the object pools: hands out pooled instances of prefabs, fish and bullets, and
 * takes them back. Each lookup names a pool (the prefab name, fish_<type>, or the bullet resource
 * plus seat) and asks PoolManager for it. The first time, it initialises the pool with the given
 * prefab or one loaded through AssetManager or Resources. Objects come back through recycle, which
 * needs the PoolItem that Pool attaches, and returns them either at once or after a delay.
 */
using UnityEngine;
using System.Text;

class ResourceManager : Singleton<ResourceManager>
{
    public static void recycleDestroyer(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Only objects carrying a Destroyer are recycled, using its awakeDestroyDelay as the
        // delay; others are left as they are.
        Destroyer dd = obj.GetComponent<Destroyer>();
        if (dd != null)
        {
            ResourceManager.recycle(dd.gameObject, dd.awakeDestroyDelay);
        }
    }

    public static void recycle(GameObject obj, float t = 0)
    {
        if (obj == null)
        {
            return;
        }


        PoolItem item = obj.GetComponent<PoolItem>();
        // Objects not created by a Pool have no PoolItem; they are logged and left alone, not
        // destroyed.
        if (item == null)
        {
            QWDebug.Log("recycle item failed:" + obj.name);
            return;
        }

        // A t of 0 or below returns the object at once; a positive t hides it and returns it after
        // t seconds through PoolItem's Invoke.
        if (t > 0)
        {
            item.initDelayHide(t);
        }
        else
        {
            PoolManager.instance.addGameObject(item);
        }

    }
    #region poolObject

    /// <summary>
    /// initNum and PoolCapacity take effect only on the first call for a prefab name. The object
    /// comes back inactive, and if it was taken from the pool it is still parented there.
    /// </summary>
    public GameObject getObjectBypreb(GameObject prefab, int initNum, int PoolCapacity)
    {
        if (prefab == null)
        {
            return null;
        }
        Pool pool = getPrebPool(prefab, initNum, PoolCapacity);
        if (pool == null)
        {
            return null;
        }

        return pool.getObject();
    }

    public GameObject getObjectBypreb(GameObject prefab)
    {
        if (prefab == null)
        {
            return null;
        }
        Pool pool = getPrebPool(prefab, 0, 20);
        if (pool == null)
        {
            return null;
        }

        return pool.getObject();
    }

    public GameObject getObjectBypreb(GameObject prefab, Vector3 position, Quaternion rotation, int initNum, int PoolCapacity)
    {
        GameObject item = getObjectBypreb(prefab, initNum, PoolCapacity);
        if (item == null)
        {
            return null;
        }

        item.transform.position = position;
        item.transform.rotation = rotation;
        return item;
    }

    public GameObject getObjectBypreb(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject item = getObjectBypreb(prefab);
        if (item == null)
        {
            return null;
        }

        item.transform.position = position;
        item.transform.rotation = rotation;
        return item;
    }

    public void initPrebPool(GameObject prefab, int initNum = 0, int capacity = 20)
    {
        getPrebPool(prefab, initNum, capacity);
    }

    Pool getPrebPool(GameObject prefab, int initNum = 0, int capacity = 20)
    {
        if (prefab == null)
        {
            return null;
        }

        // Pools are keyed by prefab.name, so two prefabs with the same name share one pool and the
        // prefab it was first initialised with.
        Pool itemPool = PoolManager.instance.getPool(prefab.name, (uint)capacity);
        if (itemPool == null)
        {
            return null;
        }

        if (itemPool.isInit == false)
        {
            itemPool.init(prefab, (uint)initNum);
        }

        return itemPool;
    }
    #endregion

    #region fish
    StringBuilder _PoolName = new StringBuilder();
    StringBuilder _ResName = new StringBuilder();
    public GameObject getFishObj(int type)
    {
        Pool fishItemPool = getFishPool(type, 0);
        if (fishItemPool != null)
        {
            return fishItemPool.getObject();
        }
        return null;
    }
    Pool getFishPool(int type, int initNum = 0, int capacity = 20)
    {

        _PoolName.Length = 0;
        // Example: type 7 gives pool fish_7. Setting Length = 0 empties the shared builder before
        // each use.
        _PoolName.AppendFormat("fish_{0}", type);
        Pool itemPool = PoolManager.instance.getPool(_PoolName.ToString(), (uint)capacity);
        if (itemPool == null)
        {
            return null;
        }

        if (itemPool.isInit == false)
        {
            FishData data = Singleton<DataManager>.instance.getFish(type);
            if (data == null)
            {
                return null;
            }

            Object o = null;
            // In the DynUpdate scene the fish prefab comes from AssetManager; in any other scene
            // it comes from Resources at GameScene/Fish/<res>.
            if (Application.loadedLevelName == "DynUpdate")
            {
                o = AssetManager.instance.getOrLoadAsset(data.res, "GameScene/Fish/");
            }
            else
            {
                _ResName.Length = 0;
                _ResName.AppendFormat("GameScene/Fish/{0}", data.res);
                o = Resources.Load(_ResName.ToString());
            }

            // Returning before init leaves isInit false, so the next request for this type tries
            // the load again.
            if (o == null)
            {
                QWDebug.Log(data.res);
                return null;
            }

            itemPool.init(o as GameObject, (uint)(initNum));
        }
        return itemPool;
    }
    #endregion

    #region bullet
    public GameObject getBulletObj(int gunID, int seat)
    {
        Pool bulletPool = getBulletPool(gunID, seat,0, 50);
        if (bulletPool == null)
        {
            return null;
        }
        return bulletPool.getObject();
    }
    Pool getBulletPool(int gunID, int seat,int initNum = 0, int capacity = 50)
    {
        GunData data = Singleton<DataManager>.instance.getGun(gunID);

        _PoolName.Length = 0;
        // Each seat gets its own pool: bulletRes B with seat 2 names pool B_2, and that same name
        // is the asset loaded.
        _PoolName.AppendFormat("{0}_{1}", data.bulletRes, seat);
        Pool bulletPool = PoolManager.instance.getPool(_PoolName.ToString(), (uint)capacity);
        if (bulletPool == null)
        {
            return null;
        }

        if (bulletPool.isInit == false)
        {
            Object o=null;
            if (Application.loadedLevelName == "DynUpdate")
            {
                o = AssetManager.instance.getOrLoadAsset("Bullet", _PoolName.ToString(), typeof(GameObject),"GameScene/Bullet@/");
            }
            else
            {
                _ResName.Length = 0;
                _ResName.AppendFormat("GameScene/Bullet@/{0}", _PoolName.ToString());
                o = Resources.Load(_ResName.ToString());
            }
            // A failed load still reaches init with null. The pool is then marked initialised but
            // left empty, and its first getObject makes Pool.newGameObj drop it from PoolManager.
            bulletPool.init(o as GameObject, (uint)initNum);
        }
        return bulletPool;
    }
    #endregion
}
