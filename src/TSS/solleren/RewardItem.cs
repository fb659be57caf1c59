using System.Collections.Generic;

namespace FennoRo.RPC
{
    /// <summary>
    /// 報酬物
    /// </summary>
    public class RewardItem
    {
        /// <summary>
        /// 報酬物種別
        /// </summary>
        public enum RewardTypes
        {
            /// <summary>
            /// お金
            /// </summary>
            Money = 1,
            /// <summary>
            /// マナ
            /// </summary>
            Mana = 2,
            /// <summary>
            /// くりすたる
            /// </summary>
            Crystal = 3,
            /// <summary>
            /// 軍団ポイント
            /// </summary>
            KP = 4,
            /// <summary>
            /// 戦闘ポイント
            /// </summary>
            SP = 5,
            /// <summary>
            /// チャレンジポイント
            /// </summary>
            CP = 6,
            /// <summary>
            /// 勇者ガチャチケット
            /// </summary>
            TicketOfChampion = 7,
            /// <summary>
            /// チャレンジャーガチャチケット
            /// </summary>
            TicketOfHero = 8,
            /// <summary>
            /// 騎士ガチャチケット
            /// </summary>
            TicketOfKnight = 9,
            /// <summary>
            /// カード
            /// </summary>
            Card = 10,
            /// <summary>
            /// 名声
            /// </summary>
            Fame = 11,
            /// <summary>
            /// 黄金ガチャチケット
            /// </summary>
            TicketOfGold = 12,
            /// <summary>
            /// メダル
            /// </summary>
            Medal = 13,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RewardItem()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="rewardType"></param>
        /// <param name="count"></param>
        /// <param name="cardNumber"></param>
        /// <param name="name"></param>
        public RewardItem(
            int rewardType, int count, int? cardNumber, string name)
        {
            // rewardType is kept as a plain int, so values outside RewardTypes are stored
            // unchanged. RewardTypes starts at 1 and has no zero member, so the default 0 matches
            // none of its members.
            this.RewardType = rewardType;
            this.Count = count;
            this.CardNumber = cardNumber;
            this.Name = name;
        }

        /// <summary>
        /// 報酬文字列取得
        /// </summary>
        /// <returns>報酬文字列</returns>
        public string GetRewardTypesDescription()
        {
            // Returns Name as received; RewardType plays no part in the text, and a null Name
            // gives null.
            return this.Name;
        }

        /// <summary>
        /// 報酬物種別
        /// </summary>
        public int RewardType { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// カード番号
        /// </summary>
        public int? CardNumber { get; set; }
        /// <summary>
        /// 報酬物名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 文字列化（JSON）
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            // card_number is written as a literal null when it has no value, so every key always
            // appears. Keys are hand-written in snake_case, so renaming a property does not change
            // them.
            var attrs = new string[] {
                    "\"reward_type\":" + this.RewardType.ToJson(),
                    "\"count\":" + this.Count.ToJson(),
                    "\"card_number\":" + (this.CardNumber.HasValue ? this.CardNumber.ToJson() : "null"),
                    "\"name\":" + this.Name.ToJson()
                };
            // Fields appear in this fixed order, with no whitespace between them.
            return "{" + string.Join(",", attrs) + "}";
        }

        /// <summary>
        /// インスタンス取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static RewardItem Parse(string json)
        {
            // The typed null only selects the Create overload for the target type.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((RewardItem)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<RewardItem> ParseList(string json)
        {
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<RewardItem>)null);
        }
    }
}
