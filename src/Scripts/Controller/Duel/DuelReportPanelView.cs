/*
 * Plays back the queued duel reports one report at a time, one step at a time. ShowReport dequeues
 * a report and builds a list of steps: the versus panel first, then rank change, league match,
 * league final and goddess message steps as the report calls for them. These steps run through a
 * caller closure over an enumerator. Most steps wait. Each panel's next handler and the goddess
 * dialog call CheckNextReport, which runs the stored caller again. When a report runs out of
 * steps, the next report starts. A skip flag set by a close fast-forwards every step after it.
 */
using System;
using System.Collections.Generic;
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;
using FennoRo.RPC;
using Solleren.IteratorTasks;

public class DuelReportPanelView : MonoBehaviour
{
    [SerializeField]
    private UIButton panelCloseButton;
    [SerializeField]
    private UIButton screenTapButton;
    [SerializeField]
    private SpriteText duelTitleText;
    [SerializeField]
    private DuelUserView duelOwnUserView;
    [SerializeField]
    private DuelUserView duelOpponentUserView;
    [SerializeField]
    private Animation versusAnimation;
    [SerializeField]
    private Animation ownDeckAnimation;
    [SerializeField]
    private Animation opponentDeckAnimation;
    [SerializeField]
    private Animation FlashEffectAnimation;
    [SerializeField]
    private Animation rankBattleCutInAnimation;
    [SerializeField]
    private SimpleSprite rankBattleCutInIcon;
    [SerializeField]
    private SimpleSprite rankBattleCutInBg;
    [SerializeField]
    private SimpleSprite background;
    [SerializeField]
    private Material duelBgMaterial;
    [SerializeField]
    private Material leagueDuelBgMaterial;

    private static readonly Rect rankUpBattleCutInBgUVs = new Rect(0.6542969f, 0.25195312f, 0.015625f, 0.34765625f);
    private static readonly Rect rankDownBattleCutInBgUVs = new Rect(0.6269531f, 0.25195312f, 0.015625f, 0.34765625f);

    private UIPanel reportPanel;
    private const string WinLosePanelPrefabPath = "Duel/Prefabs/WinLosePanel";
    private const string DuelRankUpDownPanelPrefabPath = "Duel/Prefabs/DuelRankUpDownPanel";

    /// <summary>
    /// Set by close-all or by the league match panel's close callback. Nothing in this class clears
    /// it, so later reports are fast-forwarded too.
    /// </summary>
    private bool _isSkipReport = false;
    private DuelReport _currentReport;
    /// <summary>
    /// _nextAction holds the caller of the report on screen. CheckNextReport runs it to take the
    /// next step, or starts the next report when it is null.
    /// </summary>
    private Action _reportFinishFunc;
    private Action _nextAction;

    private WinLosePanelView _winLosePanelView;
    private DuelRankUpDownPanelView _duelRankUpDownPanelView;
    private LeagueDuelResultView _matchReportPanelView;
    private LeagueDuelFinalResultView _leagueReportPanelView;

    void Awake()
    {
        screenTapButton.SetInputDelegate(OnScreenTapButton);
        panelCloseButton.SetInputDelegate(OnCloseButton);
    }

    public void ShowReport(Action func)
    {
        _reportFinishFunc = func;
        reportPanel = GetComponent<UIPanel>();
        var guideTodoList = new List<Action<Action>>();
        // Each call takes one report off the model's queue.
        var report = GameModel.Current.Duel.DequeueReport();
        _currentReport = report;

        // A null report means the queue is empty: the finish callback runs and the panel closes,
        // and no steps are built.
        if (report == null)
        {
            _reportFinishFunc();
            reportPanel.Dismiss();
            return;
        }

        // Step functions receive the caller, but most ignore it. They move on later, when a
        // panel's next handler or the dialog calls CheckNextReport.
        guideTodoList.Add(nextAction =>
        {
            _ShowPanel(report);
        });

        if (report.IsRankUpOrDown != null)
        {
            guideTodoList.Add(nextAction => 
            { 
                duelRankUpDownPanelView.SetData(report);
            });
        }

        if (report.LeagueDuelReport != null)
        {
            guideTodoList.Add( nextAction =>
            {
                // In skip mode the league match step calls nextAction at once, so its panel never
                // appears. The rank change and league final steps still show their panels.
                if (!_isSkipReport)
                {
                    matchReportPanelView.SetData(report, string.IsNullOrEmpty(report.GoddessMessage));
                }
                else
                {
                    nextAction();
                }
            });

            if (report.LeagueDuelReport.LeagueResults != null && report.LeagueDuelReport.LeagueResults.Count > 0)
            {
                guideTodoList.Add(nextAction => 
                { 
                    leagueReportPanelView.SetData(report, report.LeagueDuelReport.LeagueReward, _isSkipReport);
                });
            }
        }

        if (!string.IsNullOrEmpty(report.GoddessMessage))
        {
            guideTodoList.Add(nextAction =>
            {
                GoddessMessageSetData(report);
            });
        }

        // The enumerator is captured by caller, so each run of caller moves this report on by
        // exactly one step.
        var enumTodoList = guideTodoList.GetEnumerator();
        Action caller = null;
        caller = () =>
        {
            if (!enumTodoList.MoveNext())
            {
                _nextAction = null;
                CheckNextReport();
                // _nextAction is still null here only when the nested ShowReport found the queue
                // empty. So the read report id goes out after the queue is drained, if this report
                // is flagged last.
                if (_nextAction == null && report.IsLastReport)
                {
                    GameModel.Current.Duel.SendReadReportId();
                }
                return;
            }

            var next = enumTodoList.Current;

            // Stored before the step runs, so a step that finishes at once can still reach caller
            // through CheckNextReport.
            _nextAction = caller;

            next(caller);
        };
        caller();
    }

    private void CheckNextReport()
    {
        if (_nextAction != null)
        {
            _nextAction();
        }
        else
        {
            // With no pending step, moves on to the next queued report with the same finish
            // callback.
            ShowReport(_reportFinishFunc);
        }
    }

    private void _ShowPanel(DuelReport report)
    {
        // Reset for each report, so the first screen tap starts the HP animation again.
        ResetHpAnimation();

        duelOwnUserView.SetUserData(report.Own, report, true);
        duelOpponentUserView.SetUserData(report.Opponent, report, false);

        var leagueDuelReport = report.LeagueDuelReport;
        if (leagueDuelReport != null)
        {
            duelTitleText.Text = leagueDuelReport.LeagueTitle + "  " + string.Format(TermDefinition.Instance.DuelRoundFormat, leagueDuelReport.RoundNumber);
            background.SetMaterial(leagueDuelBgMaterial);
            background.SetColor(new Color(0.14f, 0.14f, 0.14f, 1f));
            background.SetUVs(new Rect(0, 0, 1 , 1)); 
        }
        else
        {
            duelTitleText.Text = report.Title;
            background.SetMaterial(duelBgMaterial);
            background.SetColor(new Color(0f, 0f, 0f, 0.8f));
        }
        screenTapButton.Text = TermDefinition.Instance.TapTheScreenToSkip;

        if (report.GoddessMessage != null)
        {
            // Copied to the duel model only when present; a null message leaves the model's
            // earlier value in place.
            GameModel.Current.Duel.GoddessMessage = report.GoddessMessage;
        }

        reportPanel.BringIn();

        // Skip mode ends the HP animation at once, hides both buttons and moves straight on. The
        // deck positions are reset only after that call returns.
        if (_isSkipReport)
        {
            EndHpAnimation();
            screenTapButton.gameObject.SetActiveRecursively(false);
            panelCloseButton.gameObject.SetActiveRecursively(false);
            CheckNextReport();
            ownDeckAnimation.transform.localPosition = new Vector3(0, 0, -0.1f);
            opponentDeckAnimation.transform.localPosition = new Vector3(0, 0, -0.1f);
        }
        else
        {
            var isRankBattle = false;

            // ランクバトルの場合は画面操作を受け付けないように
            if (report.Own.BattleType != null)
            {
                // Rank battles move the decks aside to x -254 and 254, disable screen taps and
                // replace the versus sprite with the cut-in. StartHpAnimation turns the tap button
                // back on.
                isRankBattle = true;
                ownDeckAnimation.transform.localPosition = new Vector3(-254f, 0, -0.1f);
                opponentDeckAnimation.transform.localPosition = new Vector3(254f, 0, -0.1f);
                screenTapButton.gameObject.SetActiveRecursively(false);
                HideVersusSprite();
                PlayRankBattleCutIn(report.Own.BattleType.Value);
            }
            else
            {
                PlayVersusAnimation();
            }

            rankBattleCutInIcon.Hide(!isRankBattle);            
            rankBattleCutInBg.Hide(!isRankBattle);
        }
    }

    private void PlayRankBattleCutIn(int type)
    {
        // A type that is neither RankUp nor RankDown keeps this empty rect, so the background gets
        // zero-size UVs.
        var bgUv = new Rect();

        switch (type)
        {
            case (int)DuelUser.BattleTypeId.RankUp:
                bgUv = rankUpBattleCutInBgUVs;
                break;
            case (int)DuelUser.BattleTypeId.RankDown:
                bgUv = rankDownBattleCutInBgUVs;
                break;
        }

        rankBattleCutInIcon.SetUVs(DuelViewModel.GetRankBattleSpriteUVs(type));
        rankBattleCutInBg.SetUVs(bgUv);
        rankBattleCutInAnimation.Play();
    }

    public void PlayVersusAnimation()
    {
        HideVersusSprite();
        versusAnimation.Play();
        FlashEffectAnimation.Play();
        ownDeckAnimation.Play();
        opponentDeckAnimation.Play();
    }

    private void HideVersusSprite()
    {
        // Hides the versus object's renderer and its VersusSprite child's renderer before any clip
        // plays.
        versusAnimation.renderer.enabled = false;
        versusAnimation.transform.FindChild("VersusSprite").renderer.enabled = false;
    }

    #region Event Delegate

    private void OnScreenTapButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        // A tap does one of three things: before the drain it starts it, during the drain it jumps
        // to the end, and after the drain it opens the win/lose panel.
        if (IsHpAnimation == false && IsHpAnimationEnd == false)
        {
            StartHpAnimation();
        }
        else if (IsHpAnimation == true && IsHpAnimationEnd == false)
        {
            EndHpAnimation();
        }
        else
        {
            ShowWinLosePanel();
        }
    }

    private void ShowWinLosePanel()
    {
        if (_currentReport != null)
        {
            screenTapButton.gameObject.SetActiveRecursively(false);
            // hasNext is true when no goddess message follows; the league match panel is given the
            // same value.
            var hasNext = string.IsNullOrEmpty(_currentReport.GoddessMessage);
            winLosePanelView.SetData(_currentReport, hasNext);
        }
    }

    #endregion

    private WinLosePanelView winLosePanelView
    {
        get
        {
            // Each panel is built on first use from a Resources prefab. It is placed at this
            // panel's position with its own z offset (-5, -10, -20 or -30) and wired to call
            // CheckNextReport when its next button is pressed.
            if (_winLosePanelView == null)
            {
                var prefab = UnityEngine.Resources.Load(WinLosePanelPrefabPath);
                _winLosePanelView = (Instantiate(prefab) as GameObject).GetComponent<WinLosePanelView>();
                var newPos = transform.position;
                newPos.z -= 5f;
                _winLosePanelView.transform.localPosition = newPos;
                _winLosePanelView.OnNextClick = CheckNextReport;
            }
            return _winLosePanelView;
        }
    }

    private DuelRankUpDownPanelView duelRankUpDownPanelView
    {
        get
        {
            if (_duelRankUpDownPanelView == null)
            {
                var prefab = UnityEngine.Resources.Load(DuelRankUpDownPanelPrefabPath);
                _duelRankUpDownPanelView = (Instantiate(prefab) as GameObject).GetComponent<DuelRankUpDownPanelView>();
                var newPos = transform.position;
                newPos.z -= 10f;
                _duelRankUpDownPanelView.transform.position = newPos;
                _duelRankUpDownPanelView.OnNextClick = CheckNextReport;
            }
            return _duelRankUpDownPanelView;
        }
    }

    private LeagueDuelResultView matchReportPanelView
    {
        get
        {
            if (_matchReportPanelView == null)
            {
                var prefab = UnityEngine.Resources.Load("LeagueDuel/Prefabs/LeagueDuelResultPanel");
                _matchReportPanelView = (Instantiate(prefab) as GameObject).GetComponent<LeagueDuelResultView>();
                var newPos = transform.position;
                newPos.z -= 20f;
                _matchReportPanelView.transform.position = newPos;
                _matchReportPanelView.OnNextClick = CheckNextReport;
                // Closing the league match panel only turns on skip mode; it does not move the
                // steps on.
                _matchReportPanelView.OnCloseClick = () => { _isSkipReport = true; };
            }
            return _matchReportPanelView;
        }
    }

    private LeagueDuelFinalResultView leagueReportPanelView
    {
        get
        {
            if (_leagueReportPanelView == null)
            {
                var prefab = UnityEngine.Resources.Load("LeagueDuel/Prefabs/LeagueDuelFinalResultPanel");
                _leagueReportPanelView = (Instantiate(prefab) as GameObject).GetComponent<LeagueDuelFinalResultView>();
                var newPos = transform.position;
                newPos.z -= 30f;
                _leagueReportPanelView.transform.position = newPos;
                _leagueReportPanelView.OnNextClick = CheckNextReport;
            }
            return _leagueReportPanelView;
        }
    }

    private void GoddessMessageSetData(DuelReport report)
    {
        GameModel.Current.ShowDialog(report.GoddessMessage,
            new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept,
                f =>
                {
                    // The sequence moves on only from this accept button, so it waits on the
                    // dialog.
                    GameModel.Current.CloseDialog();
                    CheckNextReport();
                }));
    }

    #region DuelUserViewHp animation

    bool IsHpAnimation = false;
    bool IsHpAnimationEnd = false;
    float hpDelta = 0;
    void Update()
    {
        if (IsHpAnimation)
        {
            // Growing by 0.5 per second makes the drain last two seconds; at 60 fps hpDelta rises
            // by about 0.0083 each frame.
            hpDelta += Time.deltaTime * 0.5f;
            if (hpDelta > 1f)
            {
                // Clamped to exactly 1, so the views get the final HP on this last frame.
                IsHpAnimation = false;
                hpDelta = 1;
                IsHpAnimationEnd = true;
                HpAnimationFinished();
            }
            duelOwnUserView.SetHpAnimation(hpDelta);
            duelOpponentUserView.SetHpAnimation(hpDelta);
        }
    }

    public void StartHpAnimation()
    {
        // Does nothing in skip mode, so the tap button stays hidden.
        if (!_isSkipReport)
        {
            screenTapButton.gameObject.SetActiveRecursively(true);
            IsHpAnimation = true;
        }
    }

    public void EndHpAnimation()
    {
        IsHpAnimation = false;
        // A delta of 1 is the end of the drain, so both sides jump straight to their reported HP.
        duelOwnUserView.SetHpAnimation(1f);
        duelOpponentUserView.SetHpAnimation(1f);
        IsHpAnimationEnd = true;

        HpAnimationFinished();
    }

    private void ResetHpAnimation()
    {
        IsHpAnimation = false;
        IsHpAnimationEnd = false;
        hpDelta = 0f;
    }

    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        GameModel.Current.ShowDialog(TermDefinition.Instance.DuelConfirmCloseAllReport,
            new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Accept,
                f =>
                {
                    // Only accept closes the reports; decline just closes the dialog.
                    CloseAllDuelReport();
                    GameModel.Current.CloseDialog();
                }),
            new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline,
                f =>
                {
                    GameModel.Current.CloseDialog();
                }));
    }

    private void CloseAllDuelReport()
    {
        // Only panels already created are dismissed. The flag is set before CheckNextReport so
        // that the remaining steps run in skip mode.
        transform.GetComponent<UIPanel>().Dismiss();

        if (_winLosePanelView)
        {
            _winLosePanelView.GetComponent<UIPanel>().Dismiss();
        }

        if (_duelRankUpDownPanelView)
        {
            _duelRankUpDownPanelView.GetComponent<UIPanel>().Dismiss();
        }

        _isSkipReport = true;
        CheckNextReport();
    }

    private void HpAnimationFinished()
    {
        // Tells the player the next tap opens the result instead of ending the drain.
        screenTapButton.Text = TermDefinition.Instance.TapTheScreenToSeeNext;
    }

    #endregion

}
