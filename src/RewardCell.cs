/*
 * Shows one reward from a code exchange by mapping its numeric type to an icon sprite and showing
 * the amount text unchanged.
 */
using UnityEngine;

public class RewardCell : MonoBehaviour {

    public class desData
    {
        public string iconName = string.Empty;
        public string des = string.Empty;
    }
	private enum RewardType
	{
		DIAMOND = 1,
		COIN = 2,
		TICKET = 3,
	}

	private UISprite icon;
	private UILabel numDes;
	void Awake(){
		numDes = transform.Find("numDes").GetComponent<UILabel>();
		icon = transform.GetComponent<UISprite>();
	}
    public void UpdateCell(CdKeyRewardData data)
    {
        desData resutlt = getInfo(data.type, data.numDes);
        icon.spriteName = resutlt.iconName;
        numDes.text = resutlt.des;
    }

    /// <summary>
    /// Types 1, 2 and 3 pick the diamond, gold or lottery icon. Any other type returns an empty
    /// icon and empty text, which blanks the cell.
    /// </summary>
    desData getInfo(int type, string Num)
    {
        desData resutlt = new desData();
        switch (type)
        {
            case (int)RewardType.COIN:
                resutlt.des = Num;
                resutlt.iconName = "Icon_Gold";
            break;
            case (int)RewardType.DIAMOND:
                resutlt.des = Num;
                resutlt.iconName = "Icon_Diamonds";
            break;
            case (int)RewardType.TICKET:
                resutlt.des = Num;
                resutlt.iconName = "Icon_Lottery";
            break;
            default:
            break;
        }
        return resutlt;
    }
}
