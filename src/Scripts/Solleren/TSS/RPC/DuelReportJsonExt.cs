/*
 * Converts DuelReport to and from LitJson data. Create builds the report from the outcome fields
 * and then calls the matching Create overloads for nested values: DuelUser for both sides, a
 * RewardItem list, and LeagueDuelReport. Optional keys are reset to null when absent, and required
 * ones are copied only when present.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes "null".
        /// </summary>
        public static string ToJson(this DuelReport item) {
            return item == null ? "null" : item.ToString();
        }
        /// <summary>
        /// The item must be non-null, since its ToString output is parsed directly.
        /// </summary>
        public static LitJson.Solleren.JsonData ToJsonData(this DuelReport item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<DuelReport> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static DuelReport Create(this LitJson.Solleren.JsonData jsonData, DuelReport dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new DuelReport();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("duel_id", out outData)) {
                res.DuelId = (int)outData;
            }
            if(jsonData.TryGetValue("is_victory", out outData)) {
                res.IsVictory = (bool)outData;
            }
            if(jsonData.TryGetValue("title", out outData)) {
                res.Title = (string)outData;
            }
            // Own and Opponent both use the DuelUser object overload, so a value that is not a
            // JSON object leaves that side null.
            if(jsonData.TryGetValue("own", out outData)) {
                res.Own = outData.Create((DuelUser)null);
            }
            if(jsonData.TryGetValue("opponent", out outData)) {
                res.Opponent = outData.Create((DuelUser)null);
            }
            // The rank points before and after the duel are stored as given, and nothing is
            // computed from them here.
            if(jsonData.TryGetValue("before_rank_point", out outData)) {
                res.BeforeRankPoint = (int)outData;
            }
            if(jsonData.TryGetValue("after_rank_point", out outData)) {
                res.AfterRankPoint = (int)outData;
            }
            if(jsonData.TryGetValue("present_message", out outData)) {
                res.PresentMessage = (string)outData;
            } else {
                res.PresentMessage = null;
            }
            if(jsonData.TryGetValue("is_rank_up_or_down", out outData)) {
                res.IsRankUpOrDown = (bool?)outData;
            } else {
                res.IsRankUpOrDown = null;
            }
            // Reward uses the RewardItem list overload: a non-array value yields null, and an
            // empty array yields an empty list.
            if(jsonData.TryGetValue("reward", out outData)) {
                res.Reward = outData.Create((System.Collections.Generic.List<RewardItem>)null);
            } else {
                res.Reward = null;
            }
            if(jsonData.TryGetValue("advice_message", out outData)) {
                res.AdviceMessage = (string)outData;
            } else {
                res.AdviceMessage = null;
            }
            if(jsonData.TryGetValue("goddess_message", out outData)) {
                res.GoddessMessage = (string)outData;
            } else {
                res.GoddessMessage = null;
            }
            // LeagueDuelReport is parsed through its own Create overload and is null when the key
            // is missing or the value is not an object.
            if(jsonData.TryGetValue("league_duel_report", out outData)) {
                res.LeagueDuelReport = outData.Create((LeagueDuelReport)null);
            } else {
                res.LeagueDuelReport = null;
            }
            return res;
        }
        /// <summary>
        /// Returns null unless the input is an array. Non-object elements become null entries.
        /// </summary>
        public static System.Collections.Generic.List<DuelReport> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<DuelReport> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<DuelReport>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((DuelReport)null));
            }
            return res;

        }
    }
}
