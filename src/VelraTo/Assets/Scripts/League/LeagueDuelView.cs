/*
 * Fills the league duel panel. Start labels the five buttons from TermDefinition, and the buttons
 * are exposed through read-only properties. SetData reads GameModel.Current.Duel and switches
 * between two layouts, depending on whether the league has a reward. Without a reward it shows the
 * remaining duel count and hides the reward line. With a reward it shows the reward name, tints
 * the image and rearranges the blocks. Both layouts then fill the title, period, team name, rank,
 * record, next duel time and combat power.
 */
using UnityEngine;
using FennoRo.Models;

public class LeagueDuelView : MonoBehaviour
{
	[SerializeField]
	private UIButton duelButton;
    [SerializeField]
    private SpriteText leagueTitle;
    [SerializeField]
    private SpriteText leaguePeriod;
    [SerializeField]
    private CommonUIButton helpButton;
    
    [SerializeField]
    private SpriteText teamName;
    [SerializeField]
    private SpriteText teamRank;
    [SerializeField]
    private SpriteText teamRankValue;
    [SerializeField]
    private SpriteText teamRecord;
    [SerializeField]
    private SpriteText remainingDuelCount;
    [SerializeField]
    private CommonUIButton reportButton;
    [SerializeField]
    private CommonUIButton playTableButton;
    [SerializeField]
    private SpriteText nextDuelTime;

    [SerializeField]
    private SpriteText entryDeckHeader;
    [SerializeField]
    private SpriteText totalCombatPower;
    [SerializeField]
    private CommonUIButton deckButton;

    [SerializeField]
    private GameObject titleObject;
    [SerializeField]
    private SimpleSprite image;
    [SerializeField]
    private GameObject recordObject;
    [SerializeField]
    private GameObject teamObject;
    [SerializeField]
    private SpriteText reward;

    [SerializeField]
    private SimpleSprite leftTopBG;
    [SerializeField]
    private SimpleSprite leftBottomBG;

	public UIButton DuelButton
	{
		get
		{
			return this.duelButton;
		}
	}
    public CommonUIButton HelpButton
    {
        get
        {
            return this.helpButton;
        }
    }
    public CommonUIButton ReportButton
    {
        get
        {
            return this.reportButton;
        }
    }
    public CommonUIButton PlayTableButton
    {
        get
        {
            return this.playTableButton;
        }
    }
    public CommonUIButton DeckButton
    {
        get
        {
            return this.deckButton;
        }
    }

    void Start()
    {
        this.DuelButton.Text = TermDefinition.Instance.Duel;
        this.HelpButton.Text = TermDefinition.Instance.DuelHelp;
        this.ReportButton.Text = TermDefinition.Instance.DuelHistory;
        this.PlayTableButton.Text = TermDefinition.Instance.DuelPlayTable;
        this.DeckButton.Text = TermDefinition.Instance.DuelDeckEdit;
    }
    public void SetData()
    {
        // Duel and its LeagueDuel must be non-null, as both are dereferenced immediately.
        DuelModel duel = GameModel.Current.Duel;

        if (duel.LeagueDuel.LeagueReward == null)
        {
            // The no-reward layout places the image at y 82.5, the title at 25, the help button at
            // -3.5, the team block at -44 and the record at -78, all at z -0.1. The image keeps a
            // plain white tint.
            this.image.transform.localPosition = new Vector3(0.0f, 82.5f, -0.1f);
            this.image.SetColor(new Color(1f, 1f, 1f, 1f));
            this.titleObject.transform.localPosition = new Vector3(0.0f, 25.0f, -0.1f);
            this.teamObject.transform.localPosition = new Vector3(0.0f, -44.0f, -0.1f);
            this.helpButton.transform.localPosition = new Vector3(0.0f, -3.5f, -0.1f);
            this.recordObject.transform.localPosition = new Vector3(0.0f, -78.0f, -0.1f);
            this.teamRecord.transform.localPosition = new Vector3(-45.0f, 8.5f, -0.1f);

            // The left backgrounds are 210 wide, with the top 151 high and the bottom 71 high in a
            // dark colour.
            this.leftTopBG.SetSize(210f, 151f);
            this.leftBottomBG.SetSize(210f, 71f);
            this.leftBottomBG.SetColor(new Color(0.133f, 0.082f, 0.153f, 1.0f));
            this.reward.Hide(true);
            // RemainMatchCount is the format's only argument, so it fills {0}.
            this.remainingDuelCount.Text = string.Format(TermDefinition.Instance.RemainingDuelCount, duel.LeagueDuel.RemainMatchCount);
        }
        else
        {
            // The reward layout moves the title up to y 113 and the image to 56.5, and drops the
            // help button to -84. It tints the image to (1, 0.9, 0.5).
            this.image.transform.localPosition = new Vector3(0.0f, 56.5f, -0.1f);
            this.image.SetColor(new Color(1f, 0.9f, 0.5f, 1f));
            this.titleObject.transform.localPosition = new Vector3(0.0f, 113.0f, -0.1f);
            this.teamObject.transform.localPosition = new Vector3(0.0f, 2.0f, -0.1f);
            this.helpButton.transform.localPosition = new Vector3(0.0f, -84.0f, -0.1f);
            this.recordObject.transform.localPosition = new Vector3(0.0f, -32.0f, -0.1f);
            this.teamRecord.transform.localPosition = new Vector3(-45.0f, 1f, -0.1f);

            // The top background grows to 179 and the bottom shrinks to 44, in a lighter colour
            // than the no-reward layout.
            this.leftTopBG.SetSize(210f, 179f);
            this.leftBottomBG.SetSize(210f, 44f);
            this.leftBottomBG.SetColor(new Color(0.584f, 0.376f, 0.659f, 1.0f));
            this.reward.Hide(false);
            // The reward line is built as label, colon, reward name, and the remaining count is
            // blanked in this layout.
            this.reward.Text = TermDefinition.Instance.LeagueDuelReward + TermDefinition.Instance.Colon + duel.LeagueDuel.LeagueReward.Name;
            this.remainingDuelCount.Text = string.Empty;

        }

        int winCount = duel.LeagueDuel.RecordWin;
        int loseCount = duel.LeagueDuel.RecordLose;
        this.leagueTitle.Text = duel.LeagueDuel.LeagueTitle;
        // Two spaces separate the period label from the period value.
        this.leaguePeriod.Text = TermDefinition.Instance.LeaguePeriod + "  " + duel.LeagueDuel.LeaguePeriod;
        this.teamName.Text = duel.LeagueDuel.TeamName;
        this.teamRank.Text = TermDefinition.Instance.TeamRank;
        this.teamRankValue.Text = duel.LeagueDuel.TeamRank.ToString();
        // The format receives total, wins and losses in that order; for example, 5 wins and 3
        // losses pass 8, 5 and 3.
        this.teamRecord.Text = string.Format(TermDefinition.Instance.TotalWinLoseFormat, winCount + loseCount, winCount, loseCount);
        this.nextDuelTime.Text = TermDefinition.Instance.NextDuel + TermDefinition.Instance.Colon + duel.LeagueDuel.NextDuelTime;
        this.entryDeckHeader.Text = TermDefinition.Instance.EntryDuelDeck;
        this.totalCombatPower.Text = TermDefinition.Instance.TotalCombatPower + TermDefinition.Instance.Colon + duel.CombatPower.ToString();
    }
}
