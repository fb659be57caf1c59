/*
 * Shows the rank-up or rank-down result of one duel report. SetData slides the panel in and fills
 * it. It picks the banner sprite, grade icons, particle effect, reward text and layout from the
 * report's rank direction and its reward list. The present button leaves for the Mail scene. The
 * next button dismisses the panel and then calls OnNextClick, so the owner can go on with its own
 * sequence.
 */
using System;
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;
using FennoRo.RPC;

public class DuelRankUpDownPanelView : MonoBehaviour
{
    [SerializeField]
    private SimpleSprite rankUpOrDownSprite;
    [SerializeField]
    private GameObject rankUpEffect;
    [SerializeField]
    private GameObject rankChangeContainer;
    [SerializeField]
    private SimpleSprite beforeGradeIcon;
    [SerializeField]
    private SimpleSprite afterGradeIcon;
    [SerializeField]
    private SpriteText rankUpRewards;
    [SerializeField]
    private SpriteText rankUpRewardMessage;
    [SerializeField]
    private SpriteText rankUpDownAdvice;
    [SerializeField]
    private UIButton presentButton;
    [SerializeField]
    private UIButton nextButton;

    /// <summary>
    /// Runs after the next button has dismissed the panel; a null value is skipped.
    /// </summary>
    public Action OnNextClick;

    // UVsは直書き
    private static readonly Rect rankUpSpriteUVs = new Rect(0f, 0.82421875f, 0.99609375f, 0.087890625f);
    private static readonly Rect rankDownSpriteUVs = new Rect(0f, 0.9121094f, 0.99609375f, 0.087890625f);
    void Awake()
    {
        presentButton.SetInputDelegate(OnPresentButton);
        nextButton.SetInputDelegate(OnNextButton);
    }

    public void SetData(DuelReport report)
    {
        const bool isRankUp = true;
        var panel = GetComponent<UIPanel>();
        panel.BringIn();

        presentButton.Text = TermDefinition.Instance.ReceivePresent;
        // The button reads Close only for the final report with no league step after it; every
        // other report gets Next.
        if (report.IsLastReport && report.LeagueDuelReport == null)
        {
            nextButton.Text = TermDefinition.Instance.Close;
        }
        else
        {
            nextButton.Text = TermDefinition.Instance.Next;
        }

        // Needs IsRankUpOrDown to hold a value, because the helper reads its Value.
        SetRankUpOrDownData(report);

        var beforeGrade = report.Own.Grade;
        // Example: grade 3 with a rank up shows icons for 3 and 4; with a rank down, 3 and 2.
        var afterGrade = report.IsRankUpOrDown == isRankUp ? beforeGrade + 1 : beforeGrade - 1;
        beforeGradeIcon.SetUVs(DuelViewModel.GetDuelRankIconUVs(beforeGrade));
        afterGradeIcon.SetUVs(DuelViewModel.GetDuelRankIconUVs(afterGrade));
    }

    private void SetRankUpOrDownData(DuelReport report)
    {
        var labelPos = new Vector3(0, 0, -0.1f);
        var spritePos = new Vector3(0, 0, -0.1f);

        // rankUp == true,
        // rankDown == false
        var isRankUp = report.IsRankUpOrDown.Value;
        var hasReward = false;

        ToggleRankUpEffect(isRankUp);
        rankUpDownAdvice.Text = report.AdviceMessage;
        rankUpRewardMessage.Text = TermDefinition.Instance.DuelRankUpRewardsMessage;

        if (isRankUp)
        {
            rankUpOrDownSprite.SetUVs(rankUpSpriteUVs);
            rankUpRewards.Text = string.Empty;
            // Rewards count only on a rank up. A rank down leaves hasReward false, which disables
            // the present button and hides both reward labels below.
            hasReward = report.Reward != null && report.Reward.Count > 0;
            if (report.Reward != null && hasReward)
            {
                // Only the first reward's description is shown, after a colour-tagged heading.
                rankUpRewards.Text = "[#E677E6]" + TermDefinition.Instance.DuelRankUpRewards + "   " +
                                     "[#FFFFFF]" + report.Reward[0].GetRewardTypesDescription();
            }
        }
        else
        {
            rankUpOrDownSprite.SetUVs(rankDownSpriteUVs);
        }
        presentButton.controlIsEnabled = hasReward;
        rankUpRewards.Hide(!hasReward);
        rankUpRewardMessage.Hide(!hasReward);

        // With rewards shown, the banner and the grade row move up to 98 and 48 to make room;
        // without rewards they sit at 82 and 10.
        spritePos.y = hasReward ? 98f : 82f;
        rankUpOrDownSprite.transform.localPosition = spritePos;
        
        labelPos.y = hasReward ? 48f : 10f;
        rankChangeContainer.transform.localPosition = labelPos;
    }

    private void ToggleRankUpEffect(bool isRankUp)
    {
        // Takes the first particle system found in each direct child of the effect object or in
        // that child's descendants; children without one are skipped.
        foreach (Transform child in rankUpEffect.transform)
        {
            var ps = child.GetComponentInChildren<ParticleSystem>();
            if (ps == null)
                continue;

            // Clearing first removes particles left from an earlier report, so a rank down ends
            // with none on screen.
            ps.Clear();
            if (isRankUp)
            {
                ps.Play();
            }
            else
            {
                ps.Stop();
            }
        }
    }

    private void OnPresentButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;
        // The present button is enabled only when rewards exist, so this runs only after a
        // rewarded rank up.
        GameModel.Current.WebViewController.Close();
        GameModel.Current.HtmlData.ShowPresent = true;
        GameModel.Current.SceneChanger.Change("Mail");
    }

    private void OnNextButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        var panel = GetComponent<UIPanel>();
        // The panel is dismissed before the callback runs, so the step the owner starts next finds
        // this panel already leaving.
        panel.Dismiss();

        if (OnNextClick != null)
            OnNextClick();
    }
}
