/*
 * Converts Dungeon to and from LitJson data. ToJson and ToJsonData use the item's ToString as JSON
 * text. Create reads the dungeon's identity, rates, bonus effects and a nested HuntDetail list
 * from one object. Number fields that may arrive as either integer or double JSON are checked with
 * IsDouble before they are converted.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes "null".
        /// </summary>
        public static string ToJson(this Dungeon item) {
            return item == null ? "null" : item.ToString();
        }
        /// <summary>
        /// The item must be non-null; its ToString output is parsed back into JsonData.
        /// </summary>
        public static LitJson.Solleren.JsonData ToJsonData(this Dungeon item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<Dungeon> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static Dungeon Create(this LitJson.Solleren.JsonData jsonData, Dungeon dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new Dungeon();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("dungeon_id", out outData)) {
                res.DungeonId = (int)outData;
            }
            if(jsonData.TryGetValue("dungeon_type", out outData)) {
                res.DungeonType = (int)outData;
            }
            if(jsonData.TryGetValue("dungeon_level", out outData)) {
                res.DungeonLevel = (int)outData;
            }
            if(jsonData.TryGetValue("dungeon_name", out outData)) {
                res.DungeonName = (string)outData;
            }
            // HuntRate accepts both number kinds. For example, 0.25 is read as a double, and 1
            // goes through int and becomes 1.0.
            if(jsonData.TryGetValue("hunt_rate", out outData)) {
                if(outData != null && outData.IsDouble) {
                    res.HuntRate = (double)outData;
                } else {
                    res.HuntRate = (int)outData;
                }
            }
            // Re-parses the array as a List<string>. A null reference value leaves the property
            // unchanged, while an absent key sets it to null.
            if(jsonData.TryGetValue("parameter_bonus_effect", out outData)) {
                if(outData != null) {
                    res.ParameterBonusEffect = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<string>>(outData.ToJson());
                }
            } else {
                res.ParameterBonusEffect = null;
            }
            // Uses the HuntDetail list overload, which returns null when the value is not an
            // array.
            if(jsonData.TryGetValue("hunt_detail", out outData)) {
                res.HuntDetail = outData.Create((System.Collections.Generic.List<HuntDetail>)null);
            }
            if(jsonData.TryGetValue("campaign_expired_date", out outData)) {
                res.CampaignExpiredDate = (string)outData;
            } else {
                res.CampaignExpiredDate = null;
            }
            // A double value is read as double?. Otherwise the int? conversion is widened to
            // double?, so 5 becomes 5.0 and the property stays nullable.
            if(jsonData.TryGetValue("hunt_rate_for_adding", out outData)) {
                if(outData != null && outData.IsDouble) {
                    res.HuntRateForAdding = (double?)outData;
                } else {
                    res.HuntRateForAdding = (double?)(int?)outData;
                }
            } else {
                res.HuntRateForAdding = null;
            }
            // IsMolaleFree is a non-nullable bool, assigned only when the key is present.
            if(jsonData.TryGetValue("is_molale_free", out outData)) {
                res.IsMolaleFree = (bool)outData;
            }
            return res;
        }
    }
}
