/*
 * Fills the spring festival activity's rank list, using the grid, cell pool, scroll view and
 * player-rank display from the AthleticRank base. Each enable asks the athletic manager for this
 * activity's ranking. The manager's rank-list event, attached once in Start, delivers the rows to
 * updateRankUI. Rows are reused from rankCellList, created from rankCellPrefab when the list
 * grows, and hidden when it shrinks.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpringFesRank : AthleticRank
{
    public SpringFesRank()
    { }

    void Start()
    {
        delegateEvent();
    }

    void OnEnable()
    {
        // Runs on every enable, so each time the list is reopened it asks for fresh data.
        Singleton<AthleticManager>.instance.reqAthleticRank((int)EntityDef.CULTURE_ACTIVITY_ID.CULTURE_ACTIVITY_ID_SPRINGFES,(int)FishStructs.accountPhase.accountPhase_1voice);
    }

    public override void delegateEvent()
    {
        Singleton<AthleticManager>.instance.OnGetActivitRankList += updateRankUI;
    }

    public void updateRankUI(List<FishStructs.NewRankInfoVip> rankList, int playerRank, long playerScore)
    {
        // Closes the wait window once the answer arrives.
        WaitWindow.instance.hide();
        _rankList.Clear();
        // The stored list now refers to the caller's list object.
        _rankList = rankList;
        int rankCount = rankCellList.Count;
        int playerRankLen = _rankList.Count;
        int index = 0;
        int len = _rankList.Count;

        RankCell rc = null;
        for (; index < len; index++)
        {
            if (index < rankCount)
            {
                rankCellList[index].SetActive(true);
                rc = rankCellList[index].GetComponent<RankCell>();
                if (rc != null)
                {
                    // Every row is drawn with the RankJackpot_4 list type.
                    rc.updateCell(_rankList[index], (int)EntityDef.RankListType.RankJackpot_4);
                }
                else
                {
                    Debug.LogError("Can not get script RankCell");
                }
            }
            else
            {
                GameObject rank = NGUITools.AddChild(grid, rankCellPrefab);
                rank.name = "rank" + index;
                rankCellList.Add(rank);
                rc = rank.GetComponent<RankCell>();
                if (rc != null)
                {
                    rc.updateCell(_rankList[index], (int)EntityDef.RankListType.RankJackpot_4);
                }
                else
                {
                    Debug.LogError("Can not get script RankCell");
                }


            }

            // rc is the RankCell of this iteration's row. Medals are turned off for each row that
            // has one.
            if (rc != null)
            {
                rc.showMedal(false);
            }

            grid.GetComponent<UIGrid>().Reposition();
        }

        // Rows past the new list length are hidden. With 20 pooled rows and 15 entries received,
        // rows 15 to 19 are deactivated.
        for (int i = index; i < rankCount; i++)
        {
            rankCellList[i].SetActive(false);
        }

        scrollView.ResetPosition();

        // Passes the player's own rank and score to the base-class display.
        setPlayerRank(playerRank, playerScore);
    }
}
