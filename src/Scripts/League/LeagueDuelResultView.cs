/*
 * SetData keeps the report and fills the round title, the team score and one row per member match.
 * Each button then routes the player. Log stores the duel id in HtmlData and changes to the
 * DuelHistory scene. Next dismisses the panel and calls OnNextClick. Close dismisses it and calls
 * OnCloseClick, then OnNextClick.
 */
using System;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;

// リーグ戦の各ラウンドの結果（チームの勝敗と、メンバーごとの対戦結果）
public class LeagueDuelResultView : MonoBehaviour
{
    [SerializeField]
    private SpriteText titleText;
    [SerializeField]
    private LeagueTeamResultView teamResult;
    [SerializeField]
    private LeagueTeamResultView[] matchResults;
    [SerializeField]
    private UIButton logButton;
    [SerializeField]
    private UIButton nextButton;
    [SerializeField]
    private UIButton closeButton;

    private DuelReport _duelReport;

    public Action OnNextClick;
    public Action OnCloseClick;

    void Awake()
    {
        logButton.SetInputDelegate(OnLogButton);
        nextButton.SetInputDelegate(OnNextButton);
        closeButton.SetInputDelegate(OnCloseButton);
    }

    public void SetData(DuelReport report, bool isShowLog)
    {
        // Kept for OnLogButton, which reads its DuelId.
        _duelReport = report;
        GetComponent<UIPanel>().BringIn();

        var leagueDuelReport = report.LeagueDuelReport;
        titleText.Text = leagueDuelReport.LeagueTitle + "  " + string.Format(TermDefinition.Instance.DuelRoundFormat, leagueDuelReport.RoundNumber);
        // The team score is WinCount then LoseCount, so 3 and 2 give "3 - 2".
        teamResult.SetData(leagueDuelReport.OwnTeamName, leagueDuelReport.OpponentTeamName, leagueDuelReport.WinCount + " - " + leagueDuelReport.LoseCount);

        for (var i = 0; i < matchResults.Length; i++)
        {
            // Rows past the match count are hidden, and matches past the row count are not shown.
            var isShow = i < leagueDuelReport.MatchResults.Count;
            matchResults[i].gameObject.SetActiveRecursively(isShow);
            if (isShow)
            {
                var match = leagueDuelReport.MatchResults[i];
                matchResults[i].SetData(match.OwnTeamMember, match.OpponentTeamMember, match.IsWin ? "1 - 0" : "0 - 1");
            }
        }

        logButton.Text = TermDefinition.Instance.DuelDetailLog;
        // The log button is enabled only when the caller passes isShowLog.
        logButton.controlIsEnabled = isShowLog;
        closeButton.Text = TermDefinition.Instance.Close;
        // Null or empty LeagueResults means there is no final result. Next says Close only on the
        // last report without one, so a last report with league results still shows Next.
        var hasFinalResult = leagueDuelReport.LeagueResults != null && leagueDuelReport.LeagueResults.Count > 0;
        nextButton.Text = report.IsLastReport && !hasFinalResult ? TermDefinition.Instance.Close : TermDefinition.Instance.Next;
    }

    private void OnLogButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        // Disabled at once so that further taps do nothing while the scene changes.
        logButton.controlIsEnabled = false;
        GameModel.Current.WebViewController.Close();
        GameModel.Current.HtmlData.DuelId = _duelReport.DuelId;
        // The duel id and the league flag are both left in HtmlData before the scene change.
        GameModel.Current.HtmlData.ShowLeagueDuel = true;
        GameModel.Current.SceneChanger.Change("DuelHistory");
    }

    private void OnNextButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        GetComponent<UIPanel>().Dismiss();
        if (OnNextClick != null)
            OnNextClick();
    }

    // 残りの報告を飛ばす
    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        GetComponent<UIPanel>().Dismiss();
        if (OnCloseClick != null)
            OnCloseClick();
        // Close runs both callbacks, OnCloseClick first, so the owner's next-step handling still
        // runs after the close notice.
        if (OnNextClick != null)
            OnNextClick();
    }
}
