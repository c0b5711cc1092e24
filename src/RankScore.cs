/*
 * Shows the player's own entry in a room ranking with name and score only; rank label, crown and
 * medal are always hidden. ChRoomInfo fills it through setRankLabel.
 */
using UnityEngine;

public class RankScore : MonoBehaviour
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
        // The rank label is hidden and the score shown first, so a cell that last showed rank 0
        // gets its score back.
        _rank.gameObject.SetActive(false);
        _score.gameObject.SetActive(true);
        // Rank 0 hides the score and shows a language-table text in place of the name.
        if (rankInfo.rank == 0)                 //不在排名中
        {
            _crown.SetActive(false);
            _medal.gameObject.SetActive(false);
            _score.gameObject.SetActive(false);
            _name.text = LanguageMgr.getValue(130132);           //未登榜
            return;
        }

        _crown.SetActive(false);
        _medal.gameObject.SetActive(false);
        _name.text = rankInfo.nick;
        _score.text = rankInfo.score.ToString();

        // Type 0 and 1 set the currency sprite; other values leave it as it was.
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
