/*
 * Shows one row of the full room ranking built by Rank. The rank label is always hidden. Ranks 1
 * to 3 show a medal sprite and colour name and score with NGUI colour tags, and rank 1 also shows
 * the crown; lower ranks show plain text with no medal.
 */
using UnityEngine;

//逐鹿房间内排名单元
public class RoomRankCell : MonoBehaviour
{
    private GameObject _crown;
    private UISprite _medal;
    private UILabel _name;
    private UILabel _score;
    private UILabel _rank;
    private UISprite _type;

    void Awake()
    {
        _crown = transform.Find("Crown").gameObject;
        _medal = transform.Find("Medal").GetComponent<UISprite>();
        _name = transform.Find("Name").GetComponent<UILabel>();
        _score = transform.Find("Score").GetComponent<UILabel>();
        _rank = transform.Find("Rank").GetComponent<UILabel>();
        _type = transform.Find("Type").GetComponent<UISprite>();
    }

    //更新排名单元格
    public void updateCell(FishStructs.RankInfo rankInfo, int type)
    {
        // Visibility is reset first because rows are pooled and may still show a previous entry's
        // state.
        _rank.gameObject.SetActive(false);
        _score.gameObject.SetActive(true);
        _medal.gameObject.SetActive(true);
        // Rank 0 hides crown, medal and score, shows a language-table text and returns before the
        // type sprite is set.
        if (rankInfo.rank == 0)                 //不在排名中
        {
            _crown.SetActive(false);
            _medal.gameObject.SetActive(false);
            _score.gameObject.SetActive(false);
            _name.text = LanguageMgr.getValue(130132);           //未登榜
            return;
        }
        else if (rankInfo.rank == 1)
        {
            _crown.SetActive(true);
            _medal.spriteName = "金牌";
            // "[rrggbb]...[-]" is NGUI's inline colour markup, applied to name and score alike.
            _name.text = "[fd0223]" + rankInfo.nick + "[-]";
            _score.text = "[fd0223]" + rankInfo.score.ToString() + "[-]";
        }
        else if (rankInfo.rank == 2)
        {
            _crown.SetActive(false);
            _medal.spriteName = "银牌";
            _name.text = "[13efff]" + rankInfo.nick + "[-]";
            _score.text = "[13efff]" + rankInfo.score.ToString() + "[-]";
        }
        else if (rankInfo.rank == 3)
        {
            _crown.SetActive(false);
            _medal.spriteName = "铜牌";
            _name.text = "[60ff9a]" + rankInfo.nick + "[-]";
            _score.text = "[60ff9a]" + rankInfo.score.ToString() + "[-]";
        }
        else
        {
            _crown.SetActive(false);
            _medal.gameObject.SetActive(false);
            _name.text = rankInfo.nick;
            _score.text = rankInfo.score.ToString();
        }

        // Type 0 and 1 set the currency sprite; other values, including the 3 that Rank passes,
        // leave it unchanged.
        if (type == 0)
        {
            _type.gameObject.SetActive(true);
            _type.spriteName = "金币";
        }
        else if (type == 1)
        {
            _type.gameObject.SetActive(true);
            _type.spriteName = "奖券";
        }
    }
}
