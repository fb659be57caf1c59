/*
 * Fills one row of a growth detail for a single character: name, combat power and each status
 * before and after, with the gain in coloured markup beside the old value, and ClearData blanks
 * the row again.
 */
using FennoRo.Constant;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;
using System.Linq;

public class DungeonGrowthDetailElement : MonoBehaviour
{
    [SerializeField]
    public SpriteText characterName;
    [SerializeField]
    public SpriteText[] beforeParamTexts;
    [SerializeField]
    public SpriteText[] afterParamTexts;

	public void SetData(DungeonCharacterGrowInfo info)
	{
        characterName.Text = GameModel.Current.Card.Cards.GetCardAndMaster(info.CardId).Master.CharacterName;

        var diffCombatPower = info.AfterCombatPower - info.BeforeCombatPower;

        beforeParamTexts[0].Text = info.BeforeCombatPower.ToString() + GetStatusDiffText(diffCombatPower);
        afterParamTexts[0].Text = TermDefinition.Instance.DesignRightArrow + " [#FF3C3C]" + info.AfterCombatPower.ToString();

        // Slot 0 holds combat power, so status i goes to slot i + 1; both text arrays need at
        // least one more entry than BeforeStatus has. The difference is taken in decimal and
        // passed to Constants.ToRoundDown with 2.
        for (int i = 0; i < info.BeforeStatus.Count(); i++)
        {
            var diffStatus = (decimal)info.AfterStatus[i] - (decimal)info.BeforeStatus[i];
            var stat = Constants.ToRoundDown((double)diffStatus, 2);
            beforeParamTexts[i + 1].Text = info.BeforeStatus[i].ToString() + GetStatusDiffText(stat);
            afterParamTexts[i + 1].Text = TermDefinition.Instance.DesignRightArrow + " [#FF3C3C]" + info.AfterStatus[i];
        }
	}
    /// <summary>
    /// Gain text in blue markup with a plus sign, followed by a white colour reset.
    /// </summary>
    private string GetStatusDiffText(double diff)
    {
        return " ([#66ccff]+" + diff + "[#FFFFFF])";
    }

    /// <summary>
    /// Blanks every text slot so a reused row shows nothing from earlier data.
    /// </summary>
    public void ClearData()
    {
        characterName.Text = string.Empty;

        for (int i = 0; i < beforeParamTexts.Length; i++)
        {
            beforeParamTexts[i].Text = string.Empty;
        }
        for (int i = 0; i < afterParamTexts.Length; i++)
        {
            afterParamTexts[i].Text = string.Empty;
        }
    }
}
