/*
 * Shows a popup row of award icons with amounts. show clears the cells from the previous call,
 * clones the hidden AwardCell template once per dictionary entry, and lays the clones out in a
 * horizontal row centred on zero. Each cell's icon comes from looking up the entry's key in
 * spriteNameDic. The confirm button only hides the window. Awake must run before show, because it
 * finds the window, the template and the button.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Activity award window.
/// </summary>
public class ActivityAwardWindow : MonoBehaviour
{
    public static ActivityAwardWindow instance;

    private GameObject window;
    private GameObject btnConfirm;
    private GameObject awardCell;

    /// <summary>
    /// The keys are localized texts, so keys passed to show must equal these exact strings, or the
    /// lookup in show throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, string> spriteNameDic = new Dictionary<string, string>() {
        { LanguageMgr.getValue(150025), "Icon_Gold" },
        { LanguageMgr.getValue(150109), "Icon_Diamonds" },
        { LanguageMgr.getValue(150026), "Icon_Lottery" }
    };

    void Awake()
    {
        instance = this;
        window = transform.Find("Window").gameObject;
        btnConfirm = transform.Find("Window/BtnConfirm").gameObject;
        awardCell = transform.Find("Window/AwardCell").gameObject;
        UIEventListener.Get(btnConfirm).onClick = delegate(GameObject go)
        {
            onConfirmbuttonClicked();
        };
    }

    public void show(Dictionary<string, string> awardDic)
    {
        int count = awardDic.Keys.Count;
        int index = 0;
        float width = 100f;
        float space = 10f;
        float x = 0;
        // Both branches give the same start of -(count-1)*55 with a cell step of 110. For example,
        // 2 cells start at -55 and sit at -55 and 55, while 3 cells start at -110 and sit at -110,
        // 0 and 110.
        if (count % 2 == 0)
        {
            x = -(count - 1) * (width / 2f + space / 2f);
        }
        else 
        {
            x = -(count - 1) / 2 * (2f * width / 2f + space);
        }
        // Only clones named AwardCellItem are destroyed, so the AwardCell template survives and
        // stays available for cloning.
        foreach (Transform child in window.transform)
        {
            if (child.name == "AwardCellItem")
            {
                Destroy(child.gameObject);
            }
        }
        foreach (string key in awardDic.Keys)
        {
            GameObject go = NGUITools.AddChild(window, awardCell);
            go.transform.localPosition = new Vector3(x + index * (2f * width / 2f + space), 0, 0);
            go.name = "AwardCellItem";
            go.SetActive(true);
            UILabel label = go.transform.Find("Label").GetComponent<UILabel>();
            label.text = awardDic[key].ToString();
            UISprite sprite = go.transform.Find("Sprite").GetComponent<UISprite>();
            sprite.spriteName = spriteNameDic[key];
            index++;
        }
        window.SetActive(true);
    }

    private void onConfirmbuttonClicked()
    {
        window.SetActive(false);
    }
}
