/*
 * Collects per-alliance conquest tallies for fort, citadel and castle targets, split into NPC
 * conquests, first-time NPC conquests and conquests of others. Only AllianceId is required; the
 * nine counts are int?, so a missing tally stays distinct from zero. ToString serializes them as a
 * JSON object and writes the literal null for any unset count. Parse and ParseList rebuild objects
 * through LitJson.Solleren and JsonExtensions.Create.
 */
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{
#pragma warning disable 642, 219, 168, 3021


    /// <summary>
    /// アライアンス制覇数集計
    /// </summary>
    public class AllianceConquerCounts
    {



        public AllianceConquerCounts()
        {
        }
        /// <summary>
        /// Arguments come in the same order as the members ToString writes: first the three NPC
        /// counts, then the three first-conquest counts, then the three counts for others, with
        /// each group ordered fort, citadel, castle. Passing them positionally in another order
        /// silently swaps tallies, because every count has the same type.
        /// </summary>
        public AllianceConquerCounts(int allianceId, int? conqueredNpcFortCount, int? conqueredNpcCitadelCount, int? conqueredNpcCastleCount, int? firstConqueredNpcFortCount, int? firstConqueredNpcCitadelCount, int? firstConqueredNpcCastleCount, int? conqueredOthersFortCount, int? conqueredOthersCitadelCount, int? conqueredOthersCastleCount)
        {
            // AllianceId is non-nullable, so unlike the counts it always holds a value; it is 0
            // when the parameterless constructor is used.
            AllianceId = allianceId;
            ConqueredNpcFortCount = conqueredNpcFortCount;
            ConqueredNpcCitadelCount = conqueredNpcCitadelCount;
            ConqueredNpcCastleCount = conqueredNpcCastleCount;
            FirstConqueredNpcFortCount = firstConqueredNpcFortCount;
            FirstConqueredNpcCitadelCount = firstConqueredNpcCitadelCount;
            FirstConqueredNpcCastleCount = firstConqueredNpcCastleCount;
            ConqueredOthersFortCount = conqueredOthersFortCount;
            ConqueredOthersCitadelCount = conqueredOthersCitadelCount;
            ConqueredOthersCastleCount = conqueredOthersCastleCount;
        }

        /// <summary>
        /// アライアンスID
        /// </summary>
        public int AllianceId { get; set; }

        /// <summary>
        /// NPC開幕塔制覇数
        /// </summary>
        public int? ConqueredNpcFortCount { get; set; }

        /// <summary>
        /// NPC開幕砦制覇数
        /// </summary>
        public int? ConqueredNpcCitadelCount { get; set; }

        /// <summary>
        /// NPC開幕城制覇数
        /// </summary>
        public int? ConqueredNpcCastleCount { get; set; }

        /// <summary>
        /// NPC初回開幕塔制覇数
        /// </summary>
        public int? FirstConqueredNpcFortCount { get; set; }

        /// <summary>
        /// NPC初回開幕砦制覇数
        /// </summary>
        public int? FirstConqueredNpcCitadelCount { get; set; }

        /// <summary>
        /// NPC初回開幕城制覇数
        /// </summary>
        public int? FirstConqueredNpcCastleCount { get; set; }

        /// <summary>
        /// 他人団員開幕塔制覇数
        /// </summary>
        public int? ConqueredOthersFortCount { get; set; }

        /// <summary>
        /// 他人団員開幕砦制覇数
        /// </summary>
        public int? ConqueredOthersCitadelCount { get; set; }

        /// <summary>
        /// 他人団員開幕城制覇数
        /// </summary>
        public int? ConqueredOthersCastleCount { get; set; }

        public override string ToString() {
            // Every nullable count is checked before ToJson is called, so an unset count appears
            // as the bare token null rather than being left out. For example, a null citadel count
            // gives "conquered_npc_citadel_count":null, which keeps all ten keys present in every
            // output, in declaration order.
            var elems = new string[] { "\"alliance_id\":" + JsonExtensions.ToJson(AllianceId), "\"conquered_npc_fort_count\":" + (ConqueredNpcFortCount != null ? JsonExtensions.ToJson(ConqueredNpcFortCount) : "null"), "\"conquered_npc_citadel_count\":" + (ConqueredNpcCitadelCount != null ? JsonExtensions.ToJson(ConqueredNpcCitadelCount) : "null"), "\"conquered_npc_castle_count\":" + (ConqueredNpcCastleCount != null ? JsonExtensions.ToJson(ConqueredNpcCastleCount) : "null"), "\"first_conquered_npc_fort_count\":" + (FirstConqueredNpcFortCount != null ? JsonExtensions.ToJson(FirstConqueredNpcFortCount) : "null"), "\"first_conquered_npc_citadel_count\":" + (FirstConqueredNpcCitadelCount != null ? JsonExtensions.ToJson(FirstConqueredNpcCitadelCount) : "null"), "\"first_conquered_npc_castle_count\":" + (FirstConqueredNpcCastleCount != null ? JsonExtensions.ToJson(FirstConqueredNpcCastleCount) : "null"), "\"conquered_others_fort_count\":" + (ConqueredOthersFortCount != null ? JsonExtensions.ToJson(ConqueredOthersFortCount) : "null"), "\"conquered_others_citadel_count\":" + (ConqueredOthersCitadelCount != null ? JsonExtensions.ToJson(ConqueredOthersCitadelCount) : "null"), "\"conquered_others_castle_count\":" + (ConqueredOthersCastleCount != null ? JsonExtensions.ToJson(ConqueredOthersCastleCount) : "null") };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static AllianceConquerCounts Parse(string json)
        {
            // The typed null passed as the second argument carries no value; its static type
            // selects whether Create builds one object or a list.
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (AllianceConquerCounts)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<AllianceConquerCounts> ParseList(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<AllianceConquerCounts>)null);
        }
    }
#pragma warning restore 642, 219, 168, 3021

}
