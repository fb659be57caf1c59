/*
 * SetData brings the panel in and fills it from report.LeagueDuelReport: the round rows, a
 * win/loss total, an optional reward line and the button label. The next button dismisses the
 * panel and then calls OnNextClick, which the owner sets.
 */
using System;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;

// リーグ戦の最終結果（各ラウンドの勝敗、通算成績、リーグ報酬）
public class LeagueDuelFinalResultView : MonoBehaviour
{
    [SerializeField]
    private SpriteText titleText;
    [SerializeField]
    private LeagueTeamResultView[] leagueResults;
    [SerializeField]
    private SpriteText recordText;
    [SerializeField]
    private SpriteText rewardText;
    [SerializeField]
    private Animation resultAnimation;
    [SerializeField]
    private UIButton nextButton;

    public Action OnNextClick;

    void Awake()
    {
        nextButton.SetInputDelegate(OnNextButton);
    }

    public void SetData(DuelReport report, RewardItem reward, bool isSkip)
    {
        GetComponent<UIPanel>().BringIn();

        var leagueDuelReport = report.LeagueDuelReport;
        var results = leagueDuelReport.LeagueResults;
        titleText.Text = leagueDuelReport.LeagueTitle + "  " + TermDefinition.Instance.FinalResult;
        for (var i = 0; i < leagueResults.Length; i++)
        {
            // The loop runs over the row views. Rows past the result count are hidden, and results
            // past the row count are not shown.
            var isShow = i < results.Count;
            leagueResults[i].gameObject.SetActiveRecursively(isShow);
            if (isShow)
            {
                // Each round shows as a fixed "1 - 0" for a win or "0 - 1" for a loss.
                leagueResults[i].SetData(leagueDuelReport.OwnTeamName, results[i].OpponentTeamName, results[i].IsWin ? "1 - 0" : "0 - 1");
            }
        }

        // With 5 results and 3 wins, the format receives 5, 3 and 2.
        var winCount = results.Count(x => x.IsWin);
        recordText.Text = string.Format(TermDefinition.Instance.TotalWinLoseFormat, results.Count, winCount, results.Count - winCount);

        // The reward line is hidden when there is no reward, and its text is set only when there
        // is one.
        rewardText.Hide(reward == null);
        if (reward != null)
        {
            rewardText.Text = TermDefinition.Instance.LeagueDuelReward + TermDefinition.Instance.Colon + reward.Name;
        }

        // The button says Close on the last report and Next otherwise.
        nextButton.Text = report.IsLastReport ? TermDefinition.Instance.Close : TermDefinition.Instance.Next;

        // 報告を飛ばしている時は演出しない
        if (!isSkip)
        {
            resultAnimation.Play();
        }
    }

    private void OnNextButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        GetComponent<UIPanel>().Dismiss();
        if (OnNextClick != null)
            OnNextClick();
    }
}
