/*
 * Shows a reward notice. UpdateInfo clears earlier reward cells, lays out one RewardCell per
 * CdKeyRewardData centred on the list, fills them and opens the window; the confirm button closes
 * it again. The static Instance is set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class CdKeyNotifyWindow : MonoBehaviour
{
    static CdKeyNotifyWindow instance;
    public static CdKeyNotifyWindow Instance
    {
        get 
        {
            return instance;
        }
    }

    GameObject BtnConfirm;
    public GameObject rewardCell;
    GameObject goWindow;
    GameObject rewardList;
    UILabel labelMessage1;
    UILabel labelMessage2;
    UILabel TitleLabel;

    List<GameObject> rewardUIList = new List<GameObject>();

    float offset = 80;

    void Awake()
    {
        instance = this;
        labelMessage1 = transform.Find("Window/LabelMessage1").GetComponent<UILabel>();
        labelMessage2 = transform.Find("Window/LabelMessage2").GetComponent<UILabel>();
        TitleLabel = transform.Find("Window/Title/Label").GetComponent<UILabel>();
        rewardList = transform.Find("Window/RewardList").gameObject;
        goWindow = transform.Find("Window").gameObject;
        BtnConfirm  = transform.Find("Window/BtnConfirm").gameObject;

        UIEventListener.Get(BtnConfirm).onClick = (GameObject go) =>
        {
            show(false);
        };
    }

    /// <summary>
    /// A null or empty title falls back to a localized default, and both messages default to empty.
    /// </summary>
    public void UpdateInfo(List<CdKeyRewardData> dataList, string title = null, string msg1 = "", string msg2 = "")
    {
        init();
        if(string.IsNullOrEmpty(title))
        {
            title = LanguageMgr.getValue(150041);
        }
        labelMessage1.text = msg1;
        labelMessage2.text = msg2;
        TitleLabel.text = title;

        float boxSize = 52;
        float spacing = 40;
        float beginX = 0;
        int count = dataList.Count;
        // Both branches centre the row with cells 92 apart (box 52 plus spacing 40). Two rewards
        // start at -46, giving -46 and 46; three start at -92, giving -92, 0 and 92. For odd
        // counts, count - 1 is even, so the integer division loses nothing.
        if (count % 2 == 0)
        {
            beginX = -(count - 1) * (boxSize/2 + spacing/2);
        }
        else
        {
            beginX = -(count - 1)/2*(2 * boxSize / 2 + spacing);
        }

        for (int i= 0;i<count; i++)
        {
            GameObject cellObj = NGUITools.AddChild(rewardList, rewardCell);
            cellObj.transform.parent = rewardList.transform;
            cellObj.name = cellObj.name + i;
            cellObj.transform.localPosition = new Vector3(beginX + i * (2*boxSize / 2 + spacing), 0, 0);

            // Cells are filled through rewardUIList rather than by child index, because the cells
            // destroyed in init stay children until the frame ends.
            rewardUIList.Add(cellObj);
        }

        for(int i=0;i< dataList.Count; i++ )
        {
            RewardCell cell = rewardUIList[i].GetComponent<RewardCell>();
            cell.UpdateCell(dataList[i]);
        }
        show(true);
    }

    public void show(bool isShow)
    {
        goWindow.SetActive(isShow);
    }

    private void init()
    {
        // Clearing the list here keeps its indexes matched to dataList in UpdateInfo.
        rewardUIList.Clear();
        int childCount = rewardList.transform.childCount;
        for (int i=0;i<childCount;i++)
        {
            Destroy(rewardList.transform.GetChild(i).gameObject);
        }
    }
}
