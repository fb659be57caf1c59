/*
 * Turns parsed LitJson data into CardCharacterMaster objects. The object overload of Create reads
 * each known snake_case key into the matching property, and the list overload runs the object
 * overload on each element of a JSON array. Both overloads take a typed dummy argument that is
 * never read, so a caller picks the target type by passing a cast null, as the list loop does. For
 * an absent key, a property with an else branch is set to null, and any other property keeps
 * whatever the new instance holds.
 */
namespace FennoRo.RPC {
    public static partial class JsonExtensions {
        /// <summary>
        /// Returns null for a null or non-object input. Otherwise it fills a fresh instance key by
        /// key, so missing keys give a partly filled object rather than an error.
        /// </summary>
        public static CardCharacterMaster Create(this LitJson.Solleren.JsonData jsonData, CardCharacterMaster dummy) {
            if (jsonData == null || jsonData.IsObject == false) {
                return null;
            }
            var res = new CardCharacterMaster();
            LitJson.Solleren.JsonData outData;
            if(jsonData.TryGetValue("card_number", out outData)) {
                res.CardNumber = (int)outData;
            }
            if(jsonData.TryGetValue("character_id", out outData)) {
                res.CharacterId = (int)outData;
            }
            if(jsonData.TryGetValue("character_name", out outData)) {
                res.CharacterName = (string)outData;
            }
            if(jsonData.TryGetValue("rarity", out outData)) {
                res.Rarity = (int)outData;
            }
            // Cost accepts both JSON number kinds. A value stored as a double, such as 2.5, is
            // read directly. An integer such as 3 goes through the int conversion and is widened
            // to 3.0 on assignment.
            if(jsonData.TryGetValue("cost", out outData)) {
                if(outData != null && outData.IsDouble) {
                    res.Cost = (double)outData;
                } else {
                    res.Cost = (int)outData;
                }
            }
            if(jsonData.TryGetValue("element", out outData)) {
                res.Element = (int)outData;
            }
            if(jsonData.TryGetValue("illustrator_name", out outData)) {
                res.IllustratorName = (string)outData;
            }
            if(jsonData.TryGetValue("image_path", out outData)) {
                res.ImagePath = (string)outData;
            } else {
                res.ImagePath = null;
            }
            // The array is written back to JSON text and parsed again by JsonMapper into a
            // List<double?>, so a null entry such as the middle one in [10, null, 5] stays null.
            // When TryGetValue yields a null reference, the assignment is skipped and BaseStatus
            // keeps its value; only an absent key sets it to null.
            if(jsonData.TryGetValue("base_status", out outData)) {
                if(outData != null) {
                    res.BaseStatus = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<double?>>(outData.ToJson());
                }
            } else {
                res.BaseStatus = null;
            }
            // LimitStatus, LimitBreak, LimitBreakTargetRarity and both resistance lists below use
            // the same re-parse. The last three become int? lists.
            if(jsonData.TryGetValue("limit_status", out outData)) {
                if(outData != null) {
                    res.LimitStatus = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<double?>>(outData.ToJson());
                }
            } else {
                res.LimitStatus = null;
            }
            // Nullable scalars use the int? conversion, and an absent key gives null rather than a
            // default such as 0.
            if(jsonData.TryGetValue("limit_break_max_level", out outData)) {
                res.LimitBreakMaxLevel = (int?)outData;
            } else {
                res.LimitBreakMaxLevel = null;
            }
            if(jsonData.TryGetValue("limit_break", out outData)) {
                if(outData != null) {
                    res.LimitBreak = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<double?>>(outData.ToJson());
                }
            } else {
                res.LimitBreak = null;
            }
            if(jsonData.TryGetValue("limit_break_target_rarity", out outData)) {
                if(outData != null) {
                    res.LimitBreakTargetRarity = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int?>>(outData.ToJson());
                }
            } else {
                res.LimitBreakTargetRarity = null;
            }
            if(jsonData.TryGetValue("limit_break_target_element", out outData)) {
                res.LimitBreakTargetElement = (int?)outData;
            } else {
                res.LimitBreakTargetElement = null;
            }
            if(jsonData.TryGetValue("base_element_resistance", out outData)) {
                if(outData != null) {
                    res.BaseElementResistance = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int?>>(outData.ToJson());
                }
            } else {
                res.BaseElementResistance = null;
            }
            if(jsonData.TryGetValue("base_state_resistance", out outData)) {
                if(outData != null) {
                    res.BaseStateResistance = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int?>>(outData.ToJson());
                }
            } else {
                res.BaseStateResistance = null;
            }
            if(jsonData.TryGetValue("skill_id", out outData)) {
                res.SkillId = (int)outData;
            }
            if(jsonData.TryGetValue("skill_level", out outData)) {
                res.SkillLevel = (int?)outData;
            } else {
                res.SkillLevel = null;
            }
            if(jsonData.TryGetValue("ability_id", out outData)) {
                res.AbilityId = (int?)outData;
            } else {
                res.AbilityId = null;
            }
            if(jsonData.TryGetValue("is_material", out outData)) {
                res.IsMaterial = (bool?)outData;
            } else {
                res.IsMaterial = null;
            }
            return res;
        }
        /// <summary>
        /// Returns null when the input is null or not an array, and an empty list for []. An
        /// element that is not a JSON object becomes a null entry instead of being dropped, so
        /// indices match the source array.
        /// </summary>
        public static System.Collections.Generic.List<CardCharacterMaster> Create(this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<CardCharacterMaster> dummy) {
            if (jsonData == null || jsonData.IsArray == false) {
                return null;
            }
            var res = new System.Collections.Generic.List<CardCharacterMaster>();
            for  (int i=0; i < jsonData.Count; ++i) {
                res.Add(jsonData[i].Create((CardCharacterMaster)null));
            }
            return res;

        }
    }
}
