/*
 * Converts DuelUser to and from LitJson data. Create reads the grade, optional battle type, name,
 * combat power and a CardAndHp list from one object. DuelReport's Create calls it for both sides
 * of a duel.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// A null item becomes "null".
        /// </summary>
        public static string ToJson(this DuelUser item) {
            return item == null ? "null" : item.ToString();
        }
        /// <summary>
        /// Requires a non-null item, whose ToString text is parsed into JsonData.
        /// </summary>
        public static LitJson.Solleren.JsonData ToJsonData(this DuelUser item) {
            return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
        }
        public static LitJson.Solleren.JsonData ToJsonData(this System.Collections.Generic.IEnumerable<DuelUser> list) {
            return list.ToJsonData(x => x.ToJsonData());
        }
        public static DuelUser Create(this LitJson.Solleren.JsonData jsonData, DuelUser dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new DuelUser();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("grade", out outData)) {
                res.Grade = (int)outData;
            }
            // BattleType is optional: a missing key sets it to null rather than leaving a default.
            if(jsonData.TryGetValue("battle_type", out outData)) {
                res.BattleType = (int?)outData;
            } else {
                res.BattleType = null;
            }
            if(jsonData.TryGetValue("name", out outData)) {
                res.Name = (string)outData;
            }
            if(jsonData.TryGetValue("combat_power", out outData)) {
                res.CombatPower = (int)outData;
            }
            // The card list comes from the CardAndHp list overload, which returns null for a
            // non-array value.
            if(jsonData.TryGetValue("card", out outData)) {
                res.Card = outData.Create((System.Collections.Generic.List<CardAndHp>)null);
            }
            return res;
        }
        /// <summary>
        /// Returns null for null or non-array input. Each element is built by the object overload.
        /// </summary>
        public static System.Collections.Generic.List<DuelUser> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<DuelUser> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<DuelUser>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((DuelUser)null));
            }
            return res;

        }
    }
}
