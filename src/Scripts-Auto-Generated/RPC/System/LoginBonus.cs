/*
 * Describes one login bonus: its type, message, required day count, period text and the list of
 * LoginBonusItem rewards. ToString writes a JSON object and nests each item through
 * JsonExtensions.ToJson. Parse and ParseList read bonuses from JSON through the LitJson mapper.
 */
using System.Linq;

namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// ログインボーナス情報
    /// </summary>
    public class LoginBonus {
        public LoginBonus() {}
        /// <summary>
        /// The items list is stored by reference and not copied.
        /// </summary>
        public LoginBonus(int bonusType, string message, int dayCount, string period, System.Collections.Generic.List<LoginBonusItem> items) {
            this.BonusType = bonusType;
            this.Message = message;
            this.DayCount = dayCount;
            this.Period = period;
            this.Items = items;
        }
        /// <summary>
        /// ログインボーナスの種類
        /// </summary>
        public int BonusType { get; set; }

        /// <summary>
        /// ログインボーナスのメッセージ
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// ログインボーナスで必要な日数
        /// </summary>
        public int DayCount { get; set; }

        /// <summary>
        /// 期間
        /// </summary>
        public string Period { get; set; }

        /// <summary>
        /// ログインボーナスで貰えるアイテム情報のリスト
        /// </summary>
        public System.Collections.Generic.List<LoginBonusItem> Items { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"bonus_type\":"+ JsonExtensions.ToJson(this.BonusType));
            parameters.Add("\"message\":"+ JsonExtensions.ToJson(this.Message));
            parameters.Add("\"day_count\":"+ JsonExtensions.ToJson(this.DayCount));
            // Period is the one optional scalar here, and null becomes the JSON literal null.
            // Message has no such check and goes straight to ToJson.
            parameters.Add("\"period\":" +(this.Period != null ? JsonExtensions.ToJson(this.Period) : "null"));
            // Items has no null check. An empty list gives "items":[], but a null list makes
            // Select throw, so Items must be set before ToString is called.
            parameters.Add("\"items\":[" + string.Join(",", this.Items.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]");
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static LoginBonus Parse(string json) {
            // The typed null selects the LoginBonus overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((LoginBonus) null);
        }

        public static System.Collections.Generic.List<LoginBonus> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<LoginBonus>) null);
        }
        #endregion // Utility
    }
}
