/*
 * Shows a single duel result. SetData stores the report, brings in the panel, fills the buttons
 * and message, and plays the win or lose animation. The message stays hidden and Next stays
 * disabled until the caller invokes ShowWinLoseMessage and SetNextButtonState. Next dismisses the
 * panel and invokes OnNextClick, while the log button stores the duel id and league flag in the
 * shared HTML data and switches to the DuelHistory scene.
 */
using System;
using UnityEngine;
using FennoRo.RPC;
using FennoRo.Models;

public class WinLosePanelView : MonoBehaviour {
    [SerializeField] private SimpleSprite winLoseSprite;
    [SerializeField] private SpriteText winLoseMessage;
    [SerializeField] private UIButton logButton;
    [SerializeField] private UIButton nextButton;
    [SerializeField] private GameObject winEffect;

    DuelReport _duelReport;
    UIPanel winLosePanel;

    #region Sprite定義
    private static readonly Rect winSpriteUVs = new Rect(0f, 0.62109375f, 0.5f, 0.19921875f);
    private static readonly Rect loseSpriteUVs = new Rect(0.5f, 0.62109375f, 0.5f, 0.19921875f);
    #endregion

    /// <summary>
    /// Optional; OnNextButton checks it for null before invoking it.
    /// </summary>
    public Action OnNextClick;

    #region Lifecycle
    void Awake()
    {
        logButton.SetInputDelegate(OnLogButton);
        nextButton.SetInputDelegate(OnNextButton);
    }
    #endregion

    public void SetData(DuelReport duelReport, bool isShowLog)
    {
        _duelReport = duelReport;
        // The UIPanel component is looked up on first use and cached.
        if ( !winLosePanel ) {
            winLosePanel = GetComponent<UIPanel>();
        }

        winLosePanel.BringIn();

        // The duel id rides on the button's data and is read back from the tapped control in
        // OnLogButton.
        logButton.data = duelReport.DuelId;
        logButton.controlIsEnabled = isShowLog;

        SetNextButtonState(false);
        winLoseMessage.Hide(true);
        logButton.Text = TermDefinition.Instance.DuelDetailLog;
        // The label reads Close only for the last report with no rank change and no league report;
        // every other case gets Next.
        if (duelReport.IsLastReport && duelReport.IsRankUpOrDown == null && duelReport.LeagueDuelReport == null) {
            nextButton.Text = TermDefinition.Instance.Close; } else {
            nextButton.Text = TermDefinition.Instance.Next;
        }

        string winLoseMessageText = String.Empty;
        string rankMessageText = String.Empty;

        if ( !string.IsNullOrEmpty( duelReport.PresentMessage ) ) {
            winLoseMessageText = duelReport.PresentMessage + "\n"; }

        // League results get no rank point line; ordinary ones show before and after points, with
        // the after value in red.
        if (_duelReport.LeagueDuelReport == null)
        {
            rankMessageText = TermDefinition.Instance.DuelRankPoint + "  " + duelReport.BeforeRankPoint +
                                " " + TermDefinition.Instance.RightArrow + " [#FF3C3C]" + duelReport.AfterRankPoint;
        }

        winLoseMessage.Text = winLoseMessageText + rankMessageText;

        SetWinLoseSprite(duelReport.IsVictory);
    }

    #region SpriteUtils
    private void SetWinLoseSprite(bool isVictory)
    {
        if (isVictory)
        {
            winLoseSprite.SetUVs(winSpriteUVs);
            winLoseSprite.animation.Play("DuelWin");

            // Clearing before Play restarts the effect from nothing; on a loss it is cleared and
            // stopped.
            winEffect.GetComponent<ParticleSystem>().Clear();
            winEffect.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            winLoseSprite.SetUVs(loseSpriteUVs);
            winLoseSprite.animation.Play("DuelLose");

            winEffect.GetComponent<ParticleSystem>().Clear();
            winEffect.GetComponent<ParticleSystem>().Stop();
        }
    }
    #endregion

    #region Touch
    private void OnLogButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Disabled at once, so further taps are ignored while the scene changes.
            logButton.controlIsEnabled = false;
            GameModel.Current.WebViewController.Close();
            GameModel.Current.HtmlData.DuelId = (int)ptr.targetObj.Data;

            if (_duelReport.LeagueDuelReport == null)
            {
                // Ordinary duels set null rather than false; DuelHistoryController treats both as
                // the normal path.
                GameModel.Current.HtmlData.ShowLeagueDuel = null;
            }
            else
            {
                GameModel.Current.HtmlData.ShowLeagueDuel = true;
            }

            GameModel.Current.SceneChanger.Change("DuelHistory");
        }
    }

    private void OnNextButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            winLosePanel.Dismiss();
            if (OnNextClick != null) {
                OnNextClick();
            }
        }
    }

    public void SetNextButtonState(bool isEnabled)
    {
        nextButton.controlIsEnabled = isEnabled;
    }

    public void ShowWinLoseMessage()
    {
        winLoseMessage.Hide(false);
    }
    #endregion

}
