/*
 * Fills one side of a duel report, own or opponent. It shows the name, total combat power and
 * grade icon, a rank battle badge when the user has a battle type, the team name in league duels,
 * and up to three card columns. The columns are created once from a prefab on the first
 * SetUserData call and reused afterwards. SetHpAnimation then moves each shown column's HP bar
 * from full towards the card's reported HP.
 */
using System;
using System.Collections.Generic;
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;
using FennoRo.RPC;

public class DuelUserView : MonoBehaviour
{
    /// <summary>
    /// Caps the columns at three; cards past the third are not shown.
    /// </summary>
    private const int UnitMax = 3;

    [SerializeField]
    private SpriteText teamName;
    [SerializeField]
    private SimpleSprite rankBattleSprite;
    [SerializeField]
    private SimpleSprite duelRankIcon;
    [SerializeField]
    private SpriteText userName;
    [SerializeField]
    private SpriteText combatPower;
    [SerializeField]
    private GameObject duelCardColumnPrefab;
    [SerializeField]
    private GameObject deckObject;

    private List<CardAndHp> cards;
    private List<DuelCardColumn> cardColumns;

    public void SetUserData(DuelUser duelUser, DuelReport report, bool isOwn)
    {
        // Kept for SetHpAnimation, which reads its count, so SetUserData has to run first.
        cards = duelUser.Card;
        SetUnitData(isOwn);
        SetRankUpOrDownSprite(duelUser);
        userName.Text = duelUser.Name;
        combatPower.Text = TermDefinition.Instance.TotalCombatPower + " " + duelUser.CombatPower.ToString();
        duelRankIcon.SetUVs(DuelViewModel.GetDuelRankIconUVs(duelUser.Grade));

        var leagueDuelReport = report.LeagueDuelReport;
        if (leagueDuelReport != null)
        {
            // Team names appear only in league duels; other reports blank the label.
            teamName.Text = isOwn ? leagueDuelReport.OwnTeamName : leagueDuelReport.OpponentTeamName;
        }
        else
        {
            teamName.Text = string.Empty;
        }
    }

    private void SetRankUpOrDownSprite(DuelUser user)
    {
        if (user.BattleType == null)
        {
            rankBattleSprite.Hide(true);
            return;
        }

        rankBattleSprite.Hide(false);
        rankBattleSprite.SetUVs(DuelViewModel.GetRankBattleSpriteUVs(user.BattleType));
    }

    private void SetUnitData(bool isOwn)
    {
        // リストが生成されてなかったら生成
        if (cardColumns == null)
        {
            cardColumns = new List<DuelCardColumn>();

            for (var i = 0; i < UnitMax; i++)
            {
                GameObject obj = Instantiate(duelCardColumnPrefab) as GameObject;
                obj.transform.parent = deckObject.transform;
                // Columns stack 51 apart from y 47, giving 47, -4 and -55. x is -24 for own and 24
                // for the opponent, fixed by the first call's isOwn because the list is built only
                // once.
                obj.transform.localPosition = new Vector3( isOwn ? -24f : 24f, 47f - (51 * i), -0.1f);
                var cardColumn = obj.GetComponent<DuelCardColumn>();
                if (cardColumn != null)
                {
                    cardColumns.Add(cardColumn);
                }
            }
        }

        for (var i = 0; i < UnitMax; i++)
        {
            // With two cards, columns 0 and 1 show those cards and column 2 is hidden.
            if (i < cards.Count)
            {
                cardColumns[i].ToggleDisplay(true);
                cardColumns[i].SetData(cards[i], isOwn);
            }
            else
            {
                cardColumns[i].ToggleDisplay(false);
            }
        }
    }

    public void SetHpAnimation(float delta)
    {
        for (var i = 0; i < UnitMax; i++)
        {
            if (i < cards.Count)
            {
                var column = cardColumns[i];
                // Runs from 1 down to Hp/MaxHp as delta goes from 0 to 1. With MaxHp 200, Hp 50
                // and delta 0.5: (200 - 150 * 0.5) / 200 = 0.625.
                var hpValue = ((column.CardAndHp.MaxHp - (column.CardAndHp.MaxHp - column.CardAndHp.Hp) * delta)) / column.CardAndHp.MaxHp;
                column.SetHp(hpValue);
            }
        }
    }
}
