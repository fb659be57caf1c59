/*
 * Drives the main duel screen. Start fills the fixed labels and then hides the whole object.
 * SetData, called with a GetDuelResponse, reactivates it and fills entry state, card thumbnails,
 * rank, rewards and win/loss stats. The rank widgets stay hidden until the report panel's
 * ShowReport callback runs; that callback also opens the limited-time duel notice page when that
 * duel is open and its notice is unconfirmed. Tapping a card opens a shared detail popup, and a
 * coroutine waits for a DuelEntryTutorialChanged subscriber before pointing the tutorial at the
 * deck button for unregistered players.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;

public class DuelView : MonoBehaviour
{
    [SerializeField] private UIButton leagueDuelButton;
    [SerializeField] private UIButton limitedTimeDuelButton;
    [SerializeField] private SpriteText entryText;
    [SerializeField] private CommonUIButton playTableButton;
    [SerializeField] private SpriteText nextDuelTimeText;
    [SerializeField] private SpriteText combatPowerText;
    [SerializeField] private CommonUIButton deckButton;
    [SerializeField] private GameObject cardThumbnailPrefab;
    /// <summary>
    /// Slot parents for card thumbnails: a non-null card at index i of the response's CardId list
    /// goes under element i, so the array needs a slot for every such index.
    /// </summary>
    [SerializeField] private GameObject[] unitPositions = new GameObject[3];
    [SerializeField] private SimpleSprite gradeIcon;
    [SerializeField] private SpriteText gradePointLabel;
    [SerializeField] private SpriteText gradePoint;
    [SerializeField] private SpriteText adviceText;
    [SerializeField] private SpriteText rewardLabel;
    [SerializeField] private SpriteText rewardText;
    [SerializeField] private CommonUIButton helpButton;
    [SerializeField] private SpriteText resultLabel;
    [SerializeField] private SpriteText winLossText;
    [SerializeField] private SpriteText winingRateText;
    [SerializeField] private CommonUIButton reportButton;
    [SerializeField] private SpriteText rankingLabel;
    [SerializeField] private SpriteText rankingText;
    [SerializeField] private CommonUIButton rankingButton;

    private CardDetailPopupView cardPopupView;
    private GameObject cardDetailPanel;
    private GameObject duelReportPanelObject;
    /// <summary>
    /// Both flags are set in SetData and read later by the report panel's close callback to decide
    /// whether the notice page opens automatically.
    /// </summary>
    private bool isOpenLimtedTimeDuel;
    private bool isLimitedtimeDuelNoticePageConfirmed;

    /// <summary>
    /// Raised with a tutorial type (null clears it), a balloon message and a world position;
    /// CheckTutorialDuelEntry waits until something subscribes.
    /// </summary>
    public event Action<TutorialType?, string, Vector3> DuelEntryTutorialChanged;

    [SerializeField] private SpriteText titleText;

    #region Property
    public UIButton LeagueDuelButton { get { return this.leagueDuelButton; } }
    public UIButton LimitedTimeDuelButton { get { return this.limitedTimeDuelButton; } }
    public CommonUIButton HelpButton { get { return this.helpButton; } }
    public CommonUIButton ReportButton { get { return this.reportButton; } }
    public CommonUIButton PlayTableButton { get { return this.playTableButton; } }
    public CommonUIButton DeckButton { get { return this.deckButton; } }
    public CommonUIButton RankingButton { get { return this.rankingButton; } }
    #endregion

    #region Lifecycle
    void Start()
    {
        //モバゲー版の場合、モバゲーロゴ部分に文字が被るので文字を右にずらす
        if (GameModel.Current.MobageMode)
        {
            Vector3 pos = this.titleText.transform.position;
            // Only x is replaced, with an absolute world value; y and z are kept.
            this.titleText.transform.position = new Vector3(-200, pos.y, pos.z);
        }

        leagueDuelButton.Text = TermDefinition.Instance.LeagueDuel;
        gradePointLabel.Text = TermDefinition.Instance.DuelRankPoint;
        resultLabel.Text = TermDefinition.Instance.DuelResult;
        rankingLabel.Text = TermDefinition.Instance.DuelRanking;

        playTableButton.Text = TermDefinition.Instance.DuelPlayTable;
        reportButton.Text = TermDefinition.Instance.DuelHistory;
        rankingButton.Text = TermDefinition.Instance.DuelRanking;
        helpButton.Text = TermDefinition.Instance.DuelHelp;

        // Whenever a scene change is about to happen, the duel model sends its read report id
        // first.
        GameModel.Current.SceneChanger.OnBeforeSceneChange += () =>
        {
            GameModel.Current.Duel.SendReadReportId();
        };
        // The screen stays inactive until SetData reactivates it with server data.
        gameObject.SetActiveRecursively(false);
    }
    #endregion

    public void SetData(GetDuelResponse p)
    {
        gameObject.SetActiveRecursively(true);

        // Registered players see the entry notice in white with the edit-deck label; others see it
        // in red with the entry label.
        if (GameModel.Current.Duel.IsRegistered())
        {
            entryText.Text = "[#FFFFFF]" + TermDefinition.Instance.InDuelEntry;
            deckButton.Text = TermDefinition.Instance.DuelDeckEdit;
        }
        else
        {
            entryText.Text = "[#FF3C3C]" + TermDefinition.Instance.NonDuelEntry;
            deckButton.Text = TermDefinition.Instance.DuelDeckEntry;
        }

        nextDuelTimeText.Text = TermDefinition.Instance.NextDuel + TermDefinition.Instance.Colon + p.NextDuelTime;

        // The index advances for every slot, null ones included, so an empty slot leaves its
        // position empty instead of shifting later cards forward. Example: CardId {5, null, 9}
        // puts card 5 at position 0 and card 9 at position 2.
        int timesWakeGateGetIndex = 0;
        foreach (int? cardId in p.CardId)
        {
            if (cardId != null)
            {
                GameObject cardObject = Instantiate(cardThumbnailPrefab) as GameObject;
                CardThumbnailView cardThumbnail = cardObject.gameObject.GetComponent<CardThumbnailView>();

                CardMasterPair pair = GameModel.Current.Card.Cards.GetCardAndMaster(cardId.Value);
                cardThumbnail.SetData(new CardViewModel
                {
                    Card = pair.Card,
                    IsIncludeTroopBonus = false
                });
                cardThumbnail.SetInputDelegate(OnTouchDuelCard);
                // Reparenting first and then setting the local position centres the thumbnail on
                // its slot, slightly in front of it along z.
                cardObject.transform.parent = unitPositions[timesWakeGateGetIndex].transform;
                cardObject.transform.localPosition = new Vector3(0f, 0f, -0.1f);
            }
            timesWakeGateGetIndex++;
        }

        combatPowerText.Text = TermDefinition.Instance.TotalCombatPower + TermDefinition.Instance.Colon + GameModel.Current.Duel.CombatPower;

        // The grade selects a cell in the rank icon sheet; the grid math is in
        // DuelViewModel.GetDuelRankIconUVs.
        gradeIcon.SetUVs(DuelViewModel.GetDuelRankIconUVs(p.Grade));
        gradePoint.Text = "[#E495FF]" + p.Point;

        adviceText.Text = p.Message;

        // With a next reward grade, the label names that rank and only the first reward entry is
        // described; without one, the max-rank reward text is shown.
        if (p.RewardGrade != null)
        {
            rewardLabel.Text = TermDefinition.Instance.DuelRankUpRewards + " [" + DuelViewModel.GetRewardDuelRankString() + "]";
            rewardText.Text = p.Reward[0].GetRewardTypesDescription();
        }
        else
        {
            rewardLabel.Text = TermDefinition.Instance.DuelRankUpRewards;
            rewardText.Text = TermDefinition.Instance.DuelMaxRankReward;
        }

        int battleTotal = p.RecordWin + p.RecordLose;
        winLossText.Text = string.Format(TermDefinition.Instance.TotalWinLoseFormat, battleTotal, p.RecordWin, p.RecordLose);
        // The rate is a percentage, and zero battles give 0 instead of a division by zero.
        // Example: 3 wins and 1 loss give a total of 4 and a rate of 75.
        winingRateText.Text = string.Format(TermDefinition.Instance.DuelWiningRate, battleTotal > 0 ? (float)p.RecordWin / battleTotal * 100f : 0f);
        // A rank of 0 or below is shown as "-".
        rankingText.Text = string.Format(TermDefinition.Instance.DuelRankOrder, p.Rank > 0 ? p.Rank.ToString() : "-");

        // The play table button can be pressed only once the player is registered.
        playTableButton.controlIsEnabled = GameModel.Current.Duel.IsRegistered();
        leagueDuelButton.gameObject.SetActiveRecursively(GameModel.Current.Duel.LeagueDuelVisible);

        // Only this flag decides the button's visibility; ShowLimitedTimeDuelNoticeButton
        // activates it again and loads its texture.
        isOpenLimtedTimeDuel = this.IsShowLimtedTimeDuelButton(GameModel.Current.Duel.LimitedtimeDuelStatus);
        isLimitedtimeDuelNoticePageConfirmed = p.IsLimitedtimeDuelNoticePageConfirmed;
        this.limitedTimeDuelButton.gameObject.SetActiveRecursively(isOpenLimtedTimeDuel);
        if (isOpenLimtedTimeDuel) { this.ShowLimitedTimeDuelNoticeButton(); }

        // Rank widgets stay hidden while the report panel is showing; its completion callback
        // unhides them.
        this.HideDuelItem(true);
        this.ShowDuelReportPanel();

        this.StartCoroutine(this.CheckTutorialDuelEntry());
    }

    #region DetailUtils
    private void ShowDuelReportPanel()
    {
        // The panel is created once from Resources, placed at z -400, dismissed at first, and the
        // loading indicator is ended; later calls reuse it.
        if (duelReportPanelObject == null)
        {
            UnityEngine.Object prefab = Resources.Load("Duel/Prefabs/DuelReportPanel");
            duelReportPanelObject = Instantiate(prefab) as GameObject;
            duelReportPanelObject.transform.localPosition = new Vector3(0, 0, -400f);
            //始めは隠しておく。
            UIPanel uiDuelReportPanel = duelReportPanelObject.GetComponent<UIPanel>();
            uiDuelReportPanel.Dismiss();
            GameModel.Current.IndicatorController.EndIndicator();
        }
        DuelReportPanelView duelReportPanel = duelReportPanelObject.GetComponent<DuelReportPanelView>();
        // When the report finishes, the hidden items return, and the notice page opens only if the
        // limited-time duel is open and its notice is still unconfirmed.
        duelReportPanel.ShowReport(() =>
        {
            this.HideDuelItem(false);
            if (this.isOpenLimtedTimeDuel && !this.isLimitedtimeDuelNoticePageConfirmed)
            {
                this.ShowLimitedTimeDuelNoticePage();
            }
        });
    }

    private void HideDuelItem(bool isHide)
    {
        gradeIcon.Hide(isHide);
        gradePoint.Hide(isHide);
        adviceText.Hide(isHide);
        rewardText.Hide(isHide);
        winLossText.Hide(isHide);
        winingRateText.Hide(isHide);
        rankingText.Hide(isHide);
    }

    /// <summary>
    /// Only InSeason and Result show the button; Close, null and any other value return false.
    /// </summary>
    private bool IsShowLimtedTimeDuelButton(int? status)
    {
        bool retFlag = false;
        if (status != null)
        {
            switch ((DuelModel.LIMTEDTIME_DUEL_STATE)status)
            {
                case DuelModel.LIMTEDTIME_DUEL_STATE.Close:
                    retFlag = false;
                    break;
                case DuelModel.LIMTEDTIME_DUEL_STATE.InSeason:
                    retFlag = true;
                    break;
                case DuelModel.LIMTEDTIME_DUEL_STATE.Result:
                    retFlag = true;
                    break;
            }
        }
        return retFlag;
    }

    private void ShowLimitedTimeDuelNoticeButton()
    {
        this.limitedTimeDuelButton.gameObject.SetActiveRecursively(true);
        // The texture arrives through a callback; once it is loaded it replaces the material's
        // main texture, and the UVs are set to cover the whole texture.
        GameModel.Current.AssetLoader.GetLimitedTimeDuelTexture((Texture tex) =>
        {
            this.limitedTimeDuelButton.renderer.material.mainTexture = tex;
            this.limitedTimeDuelButton.SetUVs(new Rect(0f,0f,1f,1f));
        });
    }

    /// <summary>
    /// Public so other code can open the notice page; the current web view is closed first.
    /// </summary>
    public void ShowLimitedTimeDuelNoticePage()
    {
        GameModel.Current.WebViewController.Close();
        GameModel.Current.OpenPage("/pvp/limited_info");
    }
    #endregion

    #region Touch
    private void OnTouchDuelCard(int cardId)
    {
        CardMasterPair card = GameModel.Current.Card.Cards.GetCardAndMaster(cardId);

        // The detail panel is created once and reused, while the popup view is fetched again on
        // each tap.
        if ( cardDetailPanel == null )
        {
            UnityEngine.Object prefab = Resources.Load("Card/Prefabs/CardDetailPanel");
            cardDetailPanel = Instantiate(prefab) as GameObject;
            // Zの位置は詳細画面が最前面になる値にしてある
            cardDetailPanel.transform.position = transform.position + new Vector3(0f, 0f, -400f);
            cardDetailPanel.name = "CardDetailPanel";
        }

        cardPopupView = cardDetailPanel.GetComponent<CardDetailPopupView>();
        this.cardPopupView.PopupFromCardList(card, null, false, () => OnTouchDetailClose(), null, true);
    }

    private void OnTouchDetailClose()
    {
        if (cardPopupView != null)
        {
            cardPopupView.ClosePopup();
        }
        // Cleared even when it is already null, so a second close does nothing.
        cardPopupView = null;
    }
    #endregion
    /// <summary>
    /// Does nothing for registered players. Otherwise it waits one frame and then until a handler
    /// subscribes. It first sends nulls to clear any current tutorial, then an arrow at the deck
    /// button offset by y+34 and z-1, and in tutorial mode a goddess balloon whose window z is 10
    /// less than the arrow's.
    /// </summary>
    private IEnumerator CheckTutorialDuelEntry()
    {
        if (GameModel.Current.Duel.IsRegistered()) { yield break; }
        yield return null;
        // If nothing subscribes, the coroutine keeps checking every frame while this behaviour
        // runs.
        while (this.DuelEntryTutorialChanged == null) { yield return null; }
        var pos = this.deckButton.transform.position;
        pos.z -= 1;
        pos.y += 34;
        var windowZ = pos.z - 10f;
        this.DuelEntryTutorialChanged(null, null, default(Vector3));
        this.DuelEntryTutorialChanged(TutorialType.Arrow, null, pos);
        if (GameModel.Current.Duel.IsTutorial)
        {
            this.DuelEntryTutorialChanged(TutorialType.Goddess, TermDefinition.Instance.TutorialDuelDeckEditBalloonMessage, TutorialViewModel.DefaultBalloonPosision(windowZ));
        }
    }
}
