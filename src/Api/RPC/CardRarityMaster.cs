/*
 * Holds master data for one rarity: a bonus factor, a sale price and two integer lists of mana and
 * time requirements. ToString writes the scalar values directly and expands each list into a JSON
 * array. Parse and ParseList rebuild records from JSON text via LitJson.Solleren and
 * JsonExtensions.Create.
 */
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{
#pragma warning disable 642, 219, 168, 3021


    /// <summary>
    /// レアリティマスタ
    /// </summary>
    public class CardRarityMaster
    {




        public CardRarityMaster()
        {
        }
        /// <summary>
        /// The two lists are stored as the references passed in, not copied, so later changes to
        /// the caller's lists show up in this object.
        /// </summary>
        public CardRarityMaster(int rarity, double unionBonus, int price, List<int> requiredManaByCost, List<int> requiredTimeByCost)
        {
            Rarity = rarity;
            UnionBonus = unionBonus;
            Price = price;
            RequiredManaByCost = requiredManaByCost;
            RequiredTimeByCost = requiredTimeByCost;
        }

        /// <summary>
        /// レアリティ
        /// </summary>
        public int Rarity { get; set; }

        /// <summary>
        /// アシスト発動条件チェック時のボーナス補正
        /// </summary>
        public double UnionBonus { get; set; }

        /// <summary>
        /// 売却額
        /// </summary>
        public int Price { get; set; }

        /// <summary>
        /// 生産コスト(ドーム内の生産施設レベルに対応)
        /// </summary>
        public List<int> RequiredManaByCost { get; set; }

        /// <summary>
        /// 生産時間(ドーム内の生産施設レベルに対応)
        /// </summary>
        public List<int> RequiredTimeByCost { get; set; }

        public override string ToString() {
            // Each list is converted element by element and comma-joined inside brackets, so a
            // two-element list yields two ToJson results separated by a comma. An empty list gives
            // [], while a null list makes the LINQ query throw ArgumentNullException.
            var elems = new string[] { "\"rarity\":" + JsonExtensions.ToJson(Rarity), "\"union_bonus\":" + JsonExtensions.ToJson(UnionBonus), "\"price\":" + JsonExtensions.ToJson(Price), "\"required_mana_by_cost\":[" + string.Join(",", (from i in this.RequiredManaByCost select JsonExtensions.ToJson(i)).ToArray<string>()) + "]", "\"required_time_by_cost\":[" + string.Join(",", (from i in this.RequiredTimeByCost select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static CardRarityMaster Parse(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (CardRarityMaster)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<CardRarityMaster> ParseList(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<CardRarityMaster>)null);
        }
    }
#pragma warning restore 642, 219, 168, 3021

}
