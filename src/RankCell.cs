/*
 * Displays one ranking row with VIP marker, medal, crown and gradient text colours. When enabled
 * it takes its data from the parent UICell, if that holds a NewRankInfoVip, and fills itself;
 * updateCell can also be called directly. Before each fill, init makes every part visible and
 * applies colour index 3. The rank then decides which parts stay shown and which colour index
 * replaces the default.
 */
using UnityEngine;

public class RankCell : MonoBehaviour
{
    private GameObject _crown;
    private UISprite _medal;
    private UILabel _name;
    private UILabel _score;
    private UILabel _rank;
    private UISprite _type;
    private GameObject _vip;


    public FishStructs.RankInfo rankInfo;
    int type;

    /// <summary>
    /// Gradient colours indexed by ColorGradient: 0 to 2 for ranks 1 to 3 and 3 for the default, so
    /// both arrays need at least four entries.
    /// </summary>
    public Color[] TextColorTop;
    public Color[] TextColorBottom;

    void Awake()
    {
        _crown = transform.Find("Crown").gameObject;
        _medal = transform.Find("Medal").GetComponent<UISprite>();
        _name = transform.Find("Name").GetComponent<UILabel>();
        _score = transform.Find("Score").GetComponent<UILabel>();
        _rank = transform.Find("Rank").GetComponent<UILabel>();
        _type = transform.Find("Type").GetComponent<UISprite>();
        _vip = transform.Find("Vip").gameObject;
    }

    void OnEnable()
    {
        initData();
    }

    public void initData()
    {
        // With no parent UICell, or with data of another type, the row is left unchanged.
        UICell cell = transform.GetComponentInParent<UICell>();
        if (cell == null)
        {
            return;
        }
        FishStructs.NewRankInfoVip rankData = cell.data as FishStructs.NewRankInfoVip;
        if (rankData == null)
        {
            return;
        }
        // Type 3 hides the type sprite.
        updateCell(rankData, 3);
    }

    public void updateCell(FishStructs.NewRankInfoVip rankInfo, int type)
    {
        // Resets the visibility and colours left by the previous data, since the cell may be
        // reused.
        init();
        // Rank 0 hides rank, score, medal and crown and returns before the type sprite is handled,
        // so that sprite keeps its previous state.
        if (rankInfo.rank == 0)                 //不在排名中
        {
            _crown.SetActive(false);
            _medal.gameObject.SetActive(false);
            _score.gameObject.SetActive(false);
            _rank.gameObject.SetActive(false);
            _name.text = LanguageMgr.getValue(130094);//>50   
            showVIP(rankInfo.vip);
            return;
        }
        else if (rankInfo.rank == 1)
        {
            // Ranks 1 to 3 keep the medal, pick its sprite and use colour index 0, 1 or 2; only
            // rank 1 keeps the crown.
            _crown.SetActive(true);
            _medal.spriteName = "金牌";
            _rank.text = rankInfo.rank.ToString();
            _name.text = rankInfo.nick.ToString();
            _score.text = rankInfo.score.ToString();
            showVIP(rankInfo.vip);
            ColorGradient(0);
            
        }
        else if (rankInfo.rank == 2)
        {
            _crown.SetActive(false);
            _medal.spriteName = "银牌";
            _rank.text = rankInfo.rank.ToString();
            _name.text = rankInfo.nick;
            _score.text = rankInfo.score.ToString();
            showVIP(rankInfo.vip);
            ColorGradient(1);
        }
        else if (rankInfo.rank == 3)
        {
            _crown.SetActive(false);
            _medal.spriteName = "铜牌";
            _rank.text = rankInfo.rank.ToString();
            _name.text = rankInfo.nick;
            _score.text = rankInfo.score.ToString();
            showVIP(rankInfo.vip);
            ColorGradient(2);
        }
        else
        {
            // Ranks above 3 hide the medal and keep the default colour index 3 set by init.
            _crown.SetActive(false);
            _medal.gameObject.SetActive(false);
            _rank.text = rankInfo.rank.ToString();
            _name.text = rankInfo.nick;
            _score.text = rankInfo.score.ToString();
            showVIP(rankInfo.vip);
        }

        // Type 0 and 1 show the matching currency sprite; any other value hides it.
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
        else
        {
            _type.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// c must be a valid index in both colour arrays.
    /// </summary>
    public void ColorGradient(int c)
    {
        _rank.gradientTop = TextColorTop[c];
        _rank.gradientBottom = TextColorBottom[c];
        _name.gradientTop = TextColorTop[c];
        _name.gradientBottom = TextColorBottom[c];
        _score.gradientTop = TextColorTop[c];
        _score.gradientBottom = TextColorBottom[c];
    }

    /// <summary>
    /// Lets other code hide or show the medal after updateCell.
    /// </summary>
    public void showMedal(bool bShow)
    {
        _medal.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// 显示前将部件都置为true
    /// </summary>
    void init()
    {
        _crown.SetActive(true);
        _medal.gameObject.SetActive(true);
        _score.gameObject.SetActive(true);
        _rank.gameObject.SetActive(true);
        ColorGradient(3);
    }


    void showVIP(uint vip)
    {
        _vip.SetActive(vip > 0);
    }

}
