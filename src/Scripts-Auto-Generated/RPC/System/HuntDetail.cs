/*
 * Describes one selectable hunt duration: the time, its ID, a detail text, an additional rate as a
 * double, and whether it can be chosen. ToString converts it to a JSON object, and Parse and
 * ParseList read it back through the LitJson mapper.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// ハントの時間詳細データ
    /// </summary>
    public class HuntDetail {
        public HuntDetail() {}
        /// <summary>
        /// Values are stored unchecked; for instance, a negative rate or a zero time is kept as
        /// passed.
        /// </summary>
        public HuntDetail(int huntTime, int huntTimeId, string detail, double additionalHuntRate, bool isSelectable) {
            this.HuntTime = huntTime;
            this.HuntTimeId = huntTimeId;
            this.Detail = detail;
            this.AdditionalHuntRate = additionalHuntRate;
            this.IsSelectable = isSelectable;
        }
        /// <summary>
        /// 探索時間
        /// </summary>
        public int HuntTime { get; set; }

        /// <summary>
        /// 探索時間ID
        /// </summary>
        public int HuntTimeId { get; set; }

        /// <summary>
        /// 探索時間詳細
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        /// 追加発生率
        /// </summary>
        public double AdditionalHuntRate { get; set; }

        /// <summary>
        /// この時間が選択できるかどうか
        /// </summary>
        public bool IsSelectable { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"hunt_time\":"+ JsonExtensions.ToJson(this.HuntTime));
            parameters.Add("\"hunt_time_id\":"+ JsonExtensions.ToJson(this.HuntTimeId));
            parameters.Add("\"detail\":"+ JsonExtensions.ToJson(this.Detail));
            // The rate is a double, so its text form, for example for 0.25, is whatever
            // JsonExtensions.ToJson produces.
            parameters.Add("\"additional_hunt_rate\":"+ JsonExtensions.ToJson(this.AdditionalHuntRate));
            // IsSelectable is written last. Every field here goes through ToJson with no null
            // check, including the Detail string.
            parameters.Add("\"is_selectable\":"+ JsonExtensions.ToJson(this.IsSelectable));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static HuntDetail Parse(string json) {
            // The typed null selects the HuntDetail overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((HuntDetail) null);
        }

        public static System.Collections.Generic.List<HuntDetail> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<HuntDetail>) null);
        }
        #endregion // Utility
    }
}
