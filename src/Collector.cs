/*
 * Pools fish, bomb and card GameObjects in buckets keyed by type id. AddFishObj hides an object
 * and stores it under the type id it looks up. GetFishObj hands back the oldest stored object of a
 * type and reactivates it. Awake must run first, because it sets the static instance and creates
 * every bucket.
 */
using UnityEngine;
using System.Collections;

public class Collector : MonoBehaviour
{
    private static Collector instance;
    /// <summary>
    /// Each array holds 100 buckets, one per type id, and GetFishList maps ids onto them by
    /// subtracting a base value.
    /// </summary>
    private ArrayList[] fishlist = new ArrayList[100];      //鱼列表
    private ArrayList[] bomblist = new ArrayList[100];      //炸弹列表
    private ArrayList[] cardlist = new ArrayList[100];      //充值卡列表
    public Collector()
    {
    }

    public static Collector Instance
    {
        get { return instance; }
    }



    void Awake()
    {
        Collector.instance = this;

        int len = fishlist.Length;
        for (int i = 0; i < len; i++)
        {
            fishlist[i] = new ArrayList();
        }
        len = bomblist.Length;
        for (int i = 0; i < len; i++)
        {
            bomblist[i] = new ArrayList();
        }

        len = cardlist.Length;
        for (int i = 0; i < len; i++)
        {
            cardlist[i] = new ArrayList();
        }

    }

    void onDisable()
    {
        int len = fishlist.Length;
        for (int i = 0; i < len; i++)
        {
            fishlist[i].Clear();
        }
        len = bomblist.Length;
        for (int i = 0; i < len; i++)
        {
            bomblist[i].Clear();
        }
    }
    /// <summary>
    /// 私有方法，通过ID获得一个列表
    /// </summary>
    /// <param name="typeid"></param>
    /// <returns></returns>
    private ArrayList GetFishList(int typeid)
    {
        // Ids 100-9999 map to fishlist[typeid-100], 200001-500000 to bomblist[typeid-200001], and
        // above 500000 to cardlist[typeid-500001]. Ids from 10000 to 200000 return null. With 100
        // slots, the ids in range are 100-199, 200001-200100 and 500001-500100.
        if (typeid < 100) return null;
        if (typeid < 10000)//硬币大小的鱼
        {
            return fishlist[typeid - 100];
        }
        else if (typeid > 500000)//大批量掉充值卡的材料包
        {
            return cardlist[typeid-500001];
        }
        else
        {
            if (typeid > 200000)//炸弹
            {
                return bomblist[typeid - 200001];
            }
        }
        return null;
    }
    /// <summary>
    /// 向回收站添加对象
    /// </summary>
    /// <param name="obj"></param>
    public void AddFishObj(GameObject obj)
    {
        Fish fish = obj.GetComponent<Fish>();
        // The type id is found through the spawner first and then through the hall fish. If
        // neither knows the instance, the object is left active and is not pooled.
        FishObject info = Spawner.instance.GetFishobjectByID(fish.InstanceID());
        if (info == null)
        {
            info = GameBackground.instance.getHallFish(fish.InstanceID());
        }
        if (info == null) return;
        int typeid = info.TypeID;
        ArrayList list = GetFishList(typeid);
        list.Add(obj);
        obj.SetActive(false);

    }
    /// <summary>
    /// 从回收站获得对象
    /// </summary>
    /// <param name="typeid"></param>
    /// <returns></returns>
    public GameObject GetFishObj(int typeid)
    {
        if (typeid < 100) return null;
        ArrayList list = GetFishList(typeid);
        if (list.Count == 0) return null;
        // Removing index 0 makes the pool first-in first-out, so the object stored earliest is
        // reused first.
        GameObject obj = list[0] as GameObject;
        list.Remove(obj);
        obj.SetActive(true);
        return obj;
    }
}
