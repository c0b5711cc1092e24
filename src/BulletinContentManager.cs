/*
 * Builds the notice text as one NGUI string: each notice gives a green line with its title and
 * time, followed by yellow content. The scroll view is reset whenever the object is enabled.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class BulletinContentManager : MonoBehaviour
{
    //单例
    public static BulletinContentManager instance;

    //标题文字Label
    public UILabel desLabel;
    public UIScrollView scrollView;


    //设置标签
    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        scrollView.ResetPosition();
    }

    public void resetScrollView()
    {
        scrollView.movement = UIScrollView.Movement.Vertical;
    }

    //显示公告内容
    public void showBulletin(int listNum, List<FishStructs.NoticeData> textList)
    {
        string title = string.Empty;
        string content = string.Empty;
        StringBuilder sb = new StringBuilder();

        // listNum must not exceed textList.Count, or the indexing throws.
        for (int i = 0; i < listNum; i++)
        {
            title = trim(textList[i].title);
            content = trim(textList[i].note);
            sb.Append("    ");
            sb.Append("[2bd800]" + title + "[-]");
            sb.Append("       ");
            sb.Append("[2bd800]" + textList[i].time + "[-]" + "\n\n");
            sb.Append("[ffd93c]" + content + "[-]" + "\n\n");
        }
        desLabel.text = sb.ToString();
    }
    
    //去除空格
    private string trim(string text)
    {
        // Only the space character is removed, from inside the text as well as its ends; tabs and
        // line breaks are kept.
        string str = text.Replace(" ", string.Empty);
        return str;
    }
}
