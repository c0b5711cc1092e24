/*
 * Fills up to three reward slots for a reward ID and shows itself. updateUI packs the non-zero
 * amounts of gold, tickets and diamonds into the slots in that order and hides the slots left
 * unused.
 */
using UnityEngine;
using System.Collections.Generic;

public class AthleticRewardWin : MonoBehaviour
{
    private UIButton _btnSure;
    private UISprite reward1Sprite;
    private UISprite reward2Sprite;
    private UISprite reward3Sprite;
    private UILabel reward1Label;
    private UILabel reward2Label;
    private UILabel reward3Label;

    /// <summary>
    /// Slot lists, indexed 0 to 2, built in Awake from Reward1 to Reward3.
    /// </summary>
    private List<UISprite> rewardSprite = new List<UISprite>();
    private List<UILabel> rewardLabel = new List<UILabel>();

    void Awake()
    {
        _btnSure = transform.Find("BtnSure").GetComponent<UIButton>();
        reward1Sprite = transform.Find("Reward1").GetComponent<UISprite>();
        reward2Sprite = transform.Find("Reward2").GetComponent<UISprite>();
        reward3Sprite = transform.Find("Reward3").GetComponent<UISprite>();
        reward1Label = transform.Find("Reward1/Label").GetComponent<UILabel>();
        reward2Label = transform.Find("Reward2/Label").GetComponent<UILabel>();
        reward3Label = transform.Find("Reward3/Label").GetComponent<UILabel>();
        rewardSprite.Add(reward1Sprite);
        rewardSprite.Add(reward2Sprite);
        rewardSprite.Add(reward3Sprite);
        rewardLabel.Add(reward1Label);
        rewardLabel.Add(reward2Label);
        rewardLabel.Add(reward3Label);

        EventDelegate sure = new EventDelegate(_clkSure);
        _btnSure.onClick.Add(sure);
    }

    public void updateUI(int rewardId)
    {
        this.gameObject.SetActive(true);
        // num counts the filled slots, so it is also the index of the next free slot.
        int num = 0;
        // The reward must exist for rewardId, because its fields are read directly.
        RewardData rewardData = Singleton<DataManager>.instance.getReward(rewardId);
        int props = 0;
        int ticket = rewardData.ticket;
		int coin = rewardData.gold;
        int diamond = rewardData.diamond;
        if (coin != 0)
        {
            num++;
            rewardSprite[0].spriteName = "金币";
            rewardLabel[0].text = coin.ToString();
            rewardSprite[0].gameObject.SetActive(true);
        }

        if (ticket != 0)
        {
            num++;
            // Tickets take the slot after gold. With gold 0, tickets 5 and diamonds 2, tickets go
            // to slot 0, diamonds to slot 1, and slot 2 is hidden.
            rewardSprite[num - 1].spriteName = "奖券";
            rewardLabel[num - 1].text = ticket.ToString();
            rewardSprite[num - 1].gameObject.SetActive(true);
        }

        if (diamond != 0)
        {
            num++;
            rewardSprite[num - 1].spriteName = "钻石";
            rewardLabel[num - 1].text = diamond.ToString();
            rewardSprite[num - 1].gameObject.SetActive(true);
        }

        // Hides only the slots left empty; the filled slots were activated above.
        for (; num < 3; num++)
        {
            rewardSprite[num].gameObject.SetActive(false);
        }
    }

    private void _clkSure()
    {

    }
}
