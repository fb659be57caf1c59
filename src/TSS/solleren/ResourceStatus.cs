/*
 * Holds a resource snapshot from the server and projects current gold and mana forward in time
 * from it. A projection multiplies the hours elapsed since lastUpdateTime by the sum of the base,
 * bonus and charge hourly rates, adds the result to the snapshot amount and caps the total at the
 * maximum. Touch sets that reference time; until it is called, elapsed time is measured from when
 * the object was created. Crystal is not projected and is compared as stored. Instances round-trip
 * through JSON via Parse and ToString.
 */
using System;
using System.Collections.Generic;

namespace FennoRo.RPC
{
    /// <summary>
    /// リソース状況
    /// </summary>
    public class ResourceStatus
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ResourceStatus()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fame"></param>
        /// <param name="currentResource"></param>
        /// <param name="maxResource"></param>
        /// <param name="hourMoney"></param>
        /// <param name="hourMana"></param>
        /// <param name="bonusHourMoney"></param>
        /// <param name="bonusHourMana"></param>
        /// <param name="chargeBonusHourMoney"></param>
        /// <param name="chargeBonusHourMana"></param>
        public ResourceStatus(
            Fame fame, ResourceSet currentResource, ResourceSet maxResource, int hourMoney, int hourMana, int bonusHourMoney, int bonusHourMana, int chargeBonusHourMoney, int chargeBonusHourMana)
        {
            // Stores the snapshot only; lastUpdateTime still holds the construction time, so
            // projections count from that moment unless Touch moves it.
            this.Fame = fame;
            this.CurrentResource = currentResource;
            this.MaxResource = maxResource;
            this.HourMoney = hourMoney;
            this.HourMana = hourMana;
            this.BonusHourMoney = bonusHourMoney;
            this.BonusHourMana = bonusHourMana;
            this.ChargeBonusHourMoney = chargeBonusHourMoney;
            this.ChargeBonusHourMana = chargeBonusHourMana;
        }

        #region 計算ロジック
        /// <summary>
        /// 最終取得時刻
        /// </summary>
        private DateTime lastUpdateTime = DateTime.Now;
        /// <summary>
        /// 更新時刻記録
        /// </summary>
        /// <param name="time">更新時刻</param>
        internal void Touch(DateTime time)
        {
            // Only the reference time moves; CurrentResource is left as it is, so later
            // projections add growth from this time onward to the stored amounts.
            this.lastUpdateTime = time;
        }
        /// <summary>
        /// Shared by the gold and mana getters, which pass in their own amount, cap and three
        /// hourly rates.
        /// </summary>
        private int CalculateCurrentResource(DateTime time, int current, int max, int hour, int bounus, int charge)
        {
            var diff = time - this.lastUpdateTime;
            var hours = diff.TotalHours;
            // The cast truncates the fractional part: 1.5 hours at 100+20+0 per hour adds 180, and
            // 0.5 hours at 15 per hour adds 7, not 7.5.
            var add = (int)(hours * (hour + bounus + charge));
            // Math.Min caps the result, for example current 900 plus 180 with max 1000 gives 1000;
            // a current amount already above max is also brought down to max.
            return Math.Min(current + add, max);
        }
        /// <summary>
        /// 金貨現在保持数取得
        /// </summary>
        /// <param name="time">比較時間</param>
        /// <returns>現在保持数</returns>
        public int GetCurrentMoney(DateTime time)
        {
            // Each call recomputes from the stored snapshot, so repeated calls with different
            // times do not build on one another.
            return CalculateCurrentResource(time,
                CurrentResource.Money, MaxResource.Money, HourMoney, BonusHourMoney, ChargeBonusHourMoney);
        }
        /// <summary>
        /// マナ現在保持数取得
        /// </summary>
        /// <param name="time">比較時間</param>
        /// <returns>現在保持数</returns>
        public int GetCurrentMana(DateTime time)
        {
            return CalculateCurrentResource(time,
                CurrentResource.Mana, MaxResource.Mana, HourMana, BonusHourMana, ChargeBonusHourMana);
        }
        /// <summary>
        /// 充足判定
        /// </summary>
        /// <param name="time">判定対象</param>
        /// <param name="mana">マナ</param>
        /// <param name="money">きんか</param>
        /// <param name="rareMetal">くりすたる</param>
        /// <returns>充足時true</returns>
        public bool CheckSufficiency(DateTime time, int mana, int money, int rareMetal)
        {
            // Mana and gold are checked against projected amounts at the given time, and crystal
            // only against the stored amount; the && chain stops at the first shortfall.
            return mana <= this.GetCurrentMana(time)
                && money <= this.GetCurrentMoney(time)
                && rareMetal <= this.CurrentResource.Crystal;
        }
        #endregion

        /// <summary>
        /// 名声
        /// </summary>
        public Fame Fame { get; set; }
        /// <summary>
        /// 現在資源
        /// </summary>
        public ResourceSet CurrentResource { get; set; }
        /// <summary>
        /// 最大資源
        /// </summary>
        public ResourceSet MaxResource { get; set; }
        /// <summary>
        /// 金貨時間生産
        /// </summary>
        public int HourMoney { get; set; }
        /// <summary>
        /// マナ時間生産
        /// </summary>
        public int HourMana { get; set; }
        /// <summary>
        /// 金貨ボーナス時間生産
        /// </summary>
        public int BonusHourMoney { get; set; }
        /// <summary>
        /// マナボーナス時間生産
        /// </summary>
        public int BonusHourMana { get; set; }
        /// <summary>
        /// 金貨チャージボーナス時間生産
        /// </summary>
        public int ChargeBonusHourMoney { get; set; }
        /// <summary>
        /// マナチャージボーナス時間生産
        /// </summary>
        public int ChargeBonusHourMana { get; set; }

        /// <summary>
        /// 文字列化（JSON）
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            var attrs = new string[] {
                    "\"fame\":" + this.Fame.ToJson(),
                    "\"current_resource\":" + this.CurrentResource.ToJson(),
                    "\"max_resource\":" + this.MaxResource.ToJson(),
                    "\"hour_money\":" + this.HourMoney.ToJson(),
                    "\"hour_mana\":" + this.HourMana.ToJson(),
                    "\"bonus_hour_money\":" + this.BonusHourMoney.ToJson(),
                    "\"bonus_hour_mana\":" + this.BonusHourMana.ToJson(),
                    "\"charge_bonus_hour_money\":" + this.ChargeBonusHourMoney.ToJson(),
                    "\"charge_bonus_hour_mana\":" + this.ChargeBonusHourMana.ToJson()
                };
            // Produces one flat object with these nine keys in this order.
            return "{" + string.Join(",", attrs) + "}";
        }

        /// <summary>
        /// インスタンス取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static ResourceStatus Parse(string json)
        {
            // The typed null argument selects the Create overload; the values come from the parsed
            // JSON.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((ResourceStatus)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<ResourceStatus> ParseList(string json)
        {
            // List form of Parse, giving one instance per element of a JSON array.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<ResourceStatus>)null);
        }
    }
}
