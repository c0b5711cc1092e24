/*
 * Shows coin splash effects beside each of four guns, chosen by the name of the gun's parent
 * object. On first use a ShowCoin component is added to the matching gunList entry and cached in
 * _colList, and later calls reuse it. release clears one slot or all of them.
 */
using UnityEngine;

public class CoinOverlay : MonoBehaviour {
    public GameObject[] gunList;
    public GameObject Coin;
    public  int base_score;

    // gun列表 逆时针
    public ShowCoin[] _colList = new ShowCoin[4]; 
    private static CoinOverlay instance = null;
    public static CoinOverlay Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    // 设置改变金币飞溅
    public void setCoinOverlay(GameObject gun, int score, int rm)
    {
        // A missing gun or a non-positive rm shows nothing; unknown parent names also return
        // below.
        if (gun == null || rm<=0) return;

        int p = 0;
        GameObject parentGO = gun.transform.parent.gameObject;
        switch(parentGO.name)
        {
            case "Gun_ButtomLeft": p = 4; break;
            case "Gun_ButtomRight": p = 3; break;
            case "Gun_TopLeft": p = 1; break;
            case "Gun_TopRight": p = 2; break;
            default: return;
        }

        // p is 1-based, so Gun_TopLeft gives p 1 and slot 0, and on first use it sets up
        // gunList[2] with x -27 and rotation on.
        ShowCoin scrpt = _colList[p - 1];
        if (scrpt == null)
        {
            switch (p)
            {
                case 1: scrpt = addShowCoin(gunList[2], -27, true); break;
                case 2: scrpt = addShowCoin(gunList[3], 27, true); break;
                case 3: scrpt = addShowCoin(gunList[1], 27, false); break;
                case 4: scrpt = addShowCoin(gunList[0], -27, false); break;
            }
            _colList[p - 1] = scrpt;
        }

        scrpt.showCoinCol(score, rm);
    }

    private ShowCoin addShowCoin(GameObject go, float x, bool isRotate)
    {
        // 添加脚本
        ShowCoin scrpt = go.AddComponent<ShowCoin>();
        scrpt.coin1 = go;
        scrpt.isRotate = isRotate;
        scrpt.x = x;

        return scrpt;
    }

    // 释放指定位置
    public void release(int index)
    {
        // index is 0-based into _colList, unlike p above; empty slots are skipped.
        ShowCoin scrpt = _colList[index];
        if (scrpt != null)
        {
            scrpt.release();
        }
    }

    // 释放全部
    public void release()
    {
        for (int i = 0; i < _colList.Length; i++)
        {
            release(i);
        }
    }
}
