/*
 * Holds the current and total popularity values as doubles, plus an integer interval, and converts
 * them to and from JSON.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// 名声の情報
    /// </summary>
    public class Fame {
        public Fame() {}
        /// <summary>
        /// Current and Total are independent doubles; nothing here keeps Current at or below Total.
        /// </summary>
        public Fame(double current, double total, int nextTime) {
            this.Current = current;
            this.Total = total;
            this.NextTime = nextTime;
        }
        /// <summary>
        /// 使用可能なPopularity値
        /// </summary>
        public double Current { get; set; }

        /// <summary>
        /// Popularity総値
        /// </summary>
        public double Total { get; set; }

        /// <summary>
        /// レンダリング間隔（秒）
        /// </summary>
        public int NextTime { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            // Doubles go through JsonExtensions.ToJson, so that method decides how a fractional
            // value such as 12.5 appears in the text.
            parameters.Add("\"current\":"+ JsonExtensions.ToJson(this.Current));
            parameters.Add("\"total\":"+ JsonExtensions.ToJson(this.Total));
            parameters.Add("\"next_time\":"+ JsonExtensions.ToJson(this.NextTime));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static Fame Parse(string json) {
            // The typed null selects the Fame overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((Fame) null);
        }

        public static System.Collections.Generic.List<Fame> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<Fame>) null);
        }
        #endregion // Utility
    }
}
