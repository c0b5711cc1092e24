/*
 * Spawns pooled coin-burst effects and shows a coin count on each. BombEffect shakes the camera,
 * then places bombCoin 2 units below the gun, or 2 units above when the gun's IsButtom is set.
 * ScreenBombEffect places bombBurst at the position the caller passes. Both take the object from
 * ResourceManager, register it with recycleDestroyer, parent it under this object and hand it to
 * SetNumShow, so hideEffect can later switch off every effect spawned this way. Instance is
 * assigned in Awake, so callers must wait until this component has woken.
 */
using UnityEngine;

using ThinksquirrelSoftware.Utilities;

public class BombCoinEffect : MonoBehaviour
{
    public GameObject bombCoin;
    public GameObject bombBurst;

    private static BombCoinEffect instance;

    public static BombCoinEffect Instance
    {
        get
        {
            return instance;
        }
    }

    Transform _thisTransform;

    void Awake()
    {
        // The most recently woken component becomes the shared Instance.
        instance = this;
        _thisTransform = transform;
    }

    /// <summary>
    /// 金币增加的效果
    /// </summary>
    /// <param name="gun"></param>
    public void BombEffect(GameObject gun, int num)
    {
        //增加震动的效果
        CameraShake.Shake();

        if (bombCoin == null)
        {
            return;
        }
        Gun gum = gun.GetComponent<Gun>();
        Vector3 v = gun.transform.position;
        float addY = -2;

        // The gun's IsButtom flag flips the offset's sign, which moves the coins 2 units up
        // instead of down.
        if (gum.IsButtom)
            addY = -addY;
        Vector3 newV = new Vector3(v.x, v.y + addY, v.z);


        //先激活
        GameObject newObj = Singleton<ResourceManager>.instance.getObjectBypreb(bombCoin, newV, Quaternion.identity);
        if (newObj == null)
        {
            return;
        }
        ResourceManager.recycleDestroyer(newObj);
        newObj.SetActive(true);

        // Parenting under this object is what lets hideEffect find the spawned effect among its
        // children.
        newObj.transform.parent = _thisTransform;

        //设置数字
        SetNumShow(newObj, num, new Vector3(-0.5f, 0, 0));
    }
    /// <summary>
    /// 全屏金币增加的效果
    /// </summary>
    /// <param name="gun"></param>
    public void ScreenBombEffect(GameObject gun, int num, Vector3 v)
    {
        if (bombBurst == null)
        {
            return;
        }
        Gun gum = gun.GetComponent<Gun>();
        Vector3 gunOrg = gun.transform.position;
        float addY = -2;

        if (gum.IsButtom)
            addY = -addY;
        Vector3 newV = v;

        //先激活
        GameObject newObj = Singleton<ResourceManager>.instance.getObjectBypreb(bombBurst, newV, Quaternion.identity);
        if (newObj == null)
        {
            return;
        }
        ResourceManager.recycleDestroyer(newObj);
        newObj.SetActive(true);

        newObj.transform.parent = _thisTransform;

        //设置数字
        SetNumShow(newObj, num, new Vector3(-0.4f, 0, 0));
    }

    void SetNumShow(GameObject obj, int num, Vector3 v)
    {
        Transform offsetT = obj.transform.Find("Num/Offset");
        GameObject modelS = obj.transform.Find("Num/Model").gameObject;
        CoinNumber coinNum = offsetT.gameObject.GetComponent<CoinNumber>();
        if (coinNum == null)
        {
            coinNum = offsetT.gameObject.AddComponent<CoinNumber>();
        }
        coinNum.Model = modelS;
        int numLen = coinNum.showNum(num, v);
        modelS.SetActive(false);

        // Centres the row of digits. With v = (-0.5, 0, 0) and a 3-digit number, the offset is v *
        // (1 - 3) / 2 = (0.5, 0, 0). A single digit gives an offset of zero.
        offsetT.localPosition = v * (1 - numLen) / 2;
    }

    public void hideEffect()
    {
        int childLen = gameObject.transform.childCount;
        for (int i = 0; i < childLen; i++)
        {
            GameObject childObj = gameObject.transform.GetChild(i).gameObject;
            if (childObj == null)
            {
                return;
            }
            childObj.SetActive(false);
        }
    }
}
