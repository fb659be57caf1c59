/*
 * Static helpers that map duel ranks to sprite UV rects and localized rank names. Rank numbers
 * start at 1 and become array or grid indices by subtracting one. The name lookups return "???"
 * for ranks outside their range, and the rank-battle lookup returns an empty rect for unknown
 * types.
 */
using System;
using UnityEngine;
using FennoRo.Models;

public class DuelViewModel
{
    private static readonly Rect rankUpBattleSpriteUVs = new Rect(0.5488281f, 0.001953125f, 0.44921875f, 0.115234375f);
    private static readonly Rect rankDownBattleSpriteUVs = new Rect(0.5488281f, 0.119140625f, 0.44921875f, 0.115234375f);

    // 通常Rank数
    private static int rewardMaxNormalRank = 20;

    public static Rect GetDuelRankIconUVs(int grade)
    {
        // Icons are laid out five per row. Example: grade 7 gives index 6, so column 1 and row 1
        // by integer division, which means x 0.2 and y 96/576, about 0.1667.
        int index = grade - 1;
        // x = 190 * (index % 5) / 950
        float x = 190f * (index % 5) / 950f;
        // y = 96 * (index / 5) / 576
        float y = 96f * (index / 5) / 576f;
        // w = 190 / 950
        float w = 0.2f;
        // h = 96 / 576
        float h = 0.16666667f;
        return new Rect(x, y, w, h);
    }

    /// <summary>
    /// Type 1 gives the rank-up rect and type 2 the rank-down rect; null or any other value gives a
    /// zero-sized rect.
    /// </summary>
    public static Rect GetRankBattleSpriteUVs(int? type)
    {
        Rect rankUDSpriteUVs;

        rankUDSpriteUVs = new Rect();
        if (type != null)
        {
            switch (type)
            {
                case 1:
                    rankUDSpriteUVs = rankUpBattleSpriteUVs;
                    break;
                case 2:
                    rankUDSpriteUVs = rankDownBattleSpriteUVs;
                    break;
            }
        }

        return rankUDSpriteUVs;
    }


    /// <summary>
    /// A new array is built on each call in rank order, so index 0 holds rank 1.
    /// </summary>
    static string[] GetDuelRankStrings()
    {
        string[] retStrings = 
        {   TermDefinition.Instance.DuelRank001,
            TermDefinition.Instance.DuelRank002,
            TermDefinition.Instance.DuelRank003,
            TermDefinition.Instance.DuelRank004,
            TermDefinition.Instance.DuelRank005,
            TermDefinition.Instance.DuelRank006,
            TermDefinition.Instance.DuelRank007,
            TermDefinition.Instance.DuelRank008,
            TermDefinition.Instance.DuelRank009,
            TermDefinition.Instance.DuelRank010,
            TermDefinition.Instance.DuelRank011,
            TermDefinition.Instance.DuelRank012,
            TermDefinition.Instance.DuelRank013,
            TermDefinition.Instance.DuelRank014,
            TermDefinition.Instance.DuelRank015,
            TermDefinition.Instance.DuelRank016,
            TermDefinition.Instance.DuelRank017,
            TermDefinition.Instance.DuelRank018,
            TermDefinition.Instance.DuelRank019,
            TermDefinition.Instance.DuelRank020,
            TermDefinition.Instance.DuelRank021,
            TermDefinition.Instance.DuelRank022,
            TermDefinition.Instance.DuelRank023,
            TermDefinition.Instance.DuelRank024,
            TermDefinition.Instance.DuelRank025,
            TermDefinition.Instance.DuelRank026,
            TermDefinition.Instance.DuelRank027
        };
        return retStrings;
    }


    public static string GetRewardDuelRankString()
    {
        // No reward grade gives an empty string, grades 1 to 20 give the rank name, and anything
        // else gives "???".
        string duelRankStr = String.Empty;
        int? rankId = GameModel.Current.Duel.RewardGrade;
        if (rankId != null)
        {
            int index = (int)rankId - 1;
            if (index >= 0 && index < rewardMaxNormalRank)
            {
                duelRankStr = GetDuelRankStrings()[index];
            }
            else
            {
                duelRankStr = "???";
            }
        }
        return duelRankStr;
    }
    //対戦結果一覧用
    public static string GetDuelRankString(int duelRank)
    {
        string rankStr = "???";
        int index = duelRank - 1;
        // Unlike the reward lookup, this accepts every name in the array, ranks 1 to 27.
        if (index >= 0 && index < GetDuelRankStrings().Length)
        {
            rankStr = GetDuelRankStrings()[index];
        }
        return rankStr;
    }
}
