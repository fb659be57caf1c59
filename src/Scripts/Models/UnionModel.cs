/*
 * Decides whether a held card can be limit broken with given material cards, and builds the
 * limit-break level text shown for a card. Card ids are resolved to card/master pairs through the
 * game's card collection. The id-based CheckLimitBreak overloads turn ids into masters and pass
 * them to the master-based overload, which holds the actual rules. A material qualifies when its
 * target-rarity list contains the base card's rarity, its cost is at least the base cost, and its
 * element matches. IsLimitBreakMaxValid and IsMismatchedLimitBreakWithMaterialOnlyCard add
 * level-cap and material-only filtering on top of that check.
 */
using System.Collections.Generic;
using System.Linq;
using FennoRo.RPC;
using Solleren;

namespace FennoRo.Models
{
    /// <summary>
    /// 限界突破を管理します。
    /// </summary>
    public class UnionModel : ModelBase
    {
        /// <summary>
        /// Only hands the game model to the base class; the Card property reads through it.
        /// </summary>
        public UnionModel(GameModel game)
            : base(game)
        {
        }

        /// <summary>
        /// Reads Game.Card. The id-to-master overload also reads Game.Card, while the base-card
        /// lookups use GameModel.Current, so both must refer to the same game for results to agree.
        /// </summary>
        private CardModel Card { get { return Game.Card; } }

        /// <summary>
        /// 巨蟲覚醒の有効性
        /// </summary>
        public enum LimitBreakability
        {
            /// <summary>
            /// Returned when the base card is not held or its master defines no max level.
            /// </summary>
            Disabled,
            /// <summary>
            /// Returned when the level after this limit break would not exceed the master's max
            /// level.
            /// </summary>
            Possible,
            /// <summary>
            /// Returned when the level after this limit break would exceed the master's max level.
            /// </summary>
            IsMax,
        }

        /// <summary>
        /// 巨蟲覚醒の有効性を返す。
        /// </summary>
        /// <param name="baseCardId">強化されるカード</param>
        /// <param name="materialCardIds">巨蟲覚醒に使われるカード</param>
        public LimitBreakability IsLimitBreakMaxValid(int baseCardId, IEnumerable<int> materialCardIds)
        {
            // The early return means the cap comparison below can rely on LimitBreakMaxLevel
            // having a value.
            var baseCardPair = GameModel.Current.Card.Cards.GetCardAndMaster(baseCardId);
            if (baseCardPair == null || !baseCardPair.Master.LimitBreakMaxLevel.HasValue)
            {
                return LimitBreakability.Disabled;
            }

            // The check runs without the cap test (checkMaxValid false), so it reflects only
            // whether the materials qualify; the cap is applied separately below.
            var cardValid = CheckLimitBreak(baseCardId, materialCardIds, false);
            var nowLevel = baseCardPair.Card.LimitBreakLevel ?? 0;
            // Example: current level 2, max 3 and valid materials give afterLevel 3, which is ≤ 3,
            // so the result is Possible; at level 3 the same materials give 4 and IsMax. Materials
            // that don't qualify leave afterLevel at the current level.
            var afterLevel = nowLevel + (cardValid ? 1 : 0);
            return baseCardPair.Master.LimitBreakMaxLevel.HasValue && afterLevel <= baseCardPair.Master.LimitBreakMaxLevel.Value ? LimitBreakability.Possible : LimitBreakability.IsMax;
        }

        /// <summary>
        /// 巨蟲覚醒の有効性をチェックする
        /// </summary>
        public bool CheckLimitBreak(int baseCardId, int materialCardId, bool checkMaxValid)
        {
            // Wraps the single id in a list so it follows the same path as a batch.
            return CheckLimitBreak(baseCardId, new List<int>() { materialCardId }, checkMaxValid);
        }

        /// <summary>
        /// 巨蟲覚醒の有効性をチェックする
        /// </summary>
        public bool CheckLimitBreak(int baseCardId, IEnumerable<int> materialCardIds, bool checkMaxValid)
        {
            // カードマスターを取得
            var materialCardMasters = materialCardIds.Select(x => Game.Card.Cards.GetCardAndMaster(x).Master);

            // チェックを実行
            return CheckLimitBreak(baseCardId, materialCardMasters, checkMaxValid);
        }

        /// <summary>
        /// 巨蟲覚醒の有効性をチェックする
        /// </summary>
        public bool CheckLimitBreak(int baseCardId, IEnumerable<CardCharacterMaster> materialCards, bool checkMaxValid)
        {
            // 所持カードを取得
            var baseCardPair = GameModel.Current.Card.Cards.GetCardAndMaster(baseCardId);

            // 対象カードのチェック
            if (baseCardPair == null || !baseCardPair.Master.LimitBreakEnabled)
            {
                // A missing card, or a master with LimitBreakEnabled false, rejects every
                // material.
                return false;
            }

            // 限界突破可能判定
            if (checkMaxValid)
            {
                // A card already at its cap is rejected before any material is examined, but only
                // when the caller asks for it.
                if (baseCardPair.Card.IsLimitBreakLevelMax(GameModel.Current)) return false;
            }

            // 限界突破対象のカード一つ一つにチェック
            foreach (var materialCardMaster in materialCards)
            {
                // Null masters are skipped, so one bad entry does not end the check.
                if (materialCardMaster == null) continue;
                // 覚醒対象の場合、判定
                if (materialCardMaster.LimitBreakTargetRarity != null)
                {
                    // レアリティが覚醒対象か？
                    var isEnableRarity = materialCardMaster.LimitBreakTargetRarity.Any(x => x.Value == baseCardPair.Master.Rarity);

                    // コストが大きいか？
                    var isEnableCost = materialCardMaster.Cost >= baseCardPair.Master.Cost;

                    // 属性が一致しているか？
                    var isEnableElement = CheckLimitBreakElementMatching(baseCardPair.Master, materialCardMaster);

                    // One qualifying material is enough. Materials without a target-rarity list
                    // are passed over.
                    if (isEnableRarity && isEnableCost && isEnableElement)
                    {
                        return true;
                    }
                }
            }

            // Reached for an empty material list, or when no material meets all three conditions.
            return false; // 無効
        }

        /// <summary>
        /// 巨蟲覚醒テキストを取得
        /// </summary>
        public string GetLimitBreakLevelText(CardMasterPair pair)
        {
            // 表示文言の作成
            var baseCardLimitBreakLevel = pair.Card.LimitBreakLevel ?? 0; // 所持カードの現在の巨蟲覚醒段階
            // Example: held level 1 (an unset level counts as 0) and max 5 give the term text
            // followed by "1/5".
            var baseCardLimitBreakLevelMax = pair.Master.LimitBreakMaxLevel; // マスターデータに定義された巨蟲覚醒最大段階
            var baseCardLimitBreakString = string.Empty;
            // With no max, or a max of 0 or less, the empty string is returned.
            if (baseCardLimitBreakLevelMax.HasValue)
            {
                if (baseCardLimitBreakLevelMax.HasValue && baseCardLimitBreakLevelMax.Value > 0)
                {
                    baseCardLimitBreakString = TermDefinition.Instance.UnionInPossessionLimitBreakCount + baseCardLimitBreakLevel + "/" + baseCardLimitBreakLevelMax;
                }
            }
            return baseCardLimitBreakString;
        }

        /// <summary>
        /// 属性が一致しているか
        /// </summary>
        public bool CheckLimitBreakElementMatching(CardCharacterMaster baseCardMaster, CardCharacterMaster materialCardMaster)
        {
            // A material with no target element falls back to the base card's own element, so it
            // matches any base card.
            var materialElement = materialCardMaster.LimitBreakTargetElement ?? baseCardMaster.Element;
            return materialElement == baseCardMaster.Element;
        }

        /// <summary>
        /// 巨蟲覚醒カードでマッチしていないものか
        /// </summary>
        public bool IsMismatchedLimitBreakWithMaterialOnlyCard(int baseCardId, CardCharacterMaster materialCardMaster)
        {
            // 素材専用カード以外は対象外
            if (materialCardMaster.IsMaterial == true && materialCardMaster.LimitBreakTargetRarity != null && materialCardMaster.LimitBreakTargetRarity.Any())
            {
            }
            else
            {
                // Only material-only cards (IsMaterial true with a non-empty target-rarity list)
                // can be reported as mismatched; any other card returns false.
                return false;
            }

            // The cap test is on, so a base card at its max level also counts as mismatched even
            // when the material itself would qualify.
            return !CheckLimitBreak(baseCardId, new List<CardCharacterMaster> { materialCardMaster }, true);
        }

    }
}
