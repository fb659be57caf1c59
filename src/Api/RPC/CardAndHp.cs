/*
 * Pairs a card number with that card's maximum and current HP. ToString renders the three integers
 * as a JSON object. Parse or ParseList read one entry or a list of entries from JSON text via
 * LitJson.Solleren and JsonExtensions.Create.
 */
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.RPC
{
#pragma warning disable 642, 219, 168, 3021


    /// <summary>
    /// カードナンバーに対するHP情報
    /// </summary>
    public class CardAndHp
    {




        public CardAndHp()
        {
        }
        /// <summary>
        /// No check keeps hp between 0 and maxHp; both values are stored exactly as supplied, and
        /// the parameterless constructor leaves all three at zero.
        /// </summary>
        public CardAndHp(int cardNumber, int maxHp, int hp)
        {
            CardNumber = cardNumber;
            MaxHp = maxHp;
            Hp = hp;
        }

        /// <summary>
        /// 所持しているカードナンバー
        /// </summary>
        public int CardNumber { get; set; }

        /// <summary>
        /// カードがMaxの時のHP
        /// </summary>
        public int MaxHp { get; set; }

        /// <summary>
        /// カードの現在のHP
        /// </summary>
        public int Hp { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"card_number\":" + JsonExtensions.ToJson(CardNumber), "\"max_hp\":" + JsonExtensions.ToJson(MaxHp), "\"hp\":" + JsonExtensions.ToJson(Hp) };
            return "{" + string.Join(",", elems) + "}";
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static CardAndHp Parse(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (CardAndHp)null);
        }

        /// <summary>
        /// Jsonから生成する
        /// </summary>
        public static List<CardAndHp> ParseList(string json)
        {
            return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<CardAndHp>)null);
        }
    }
#pragma warning restore 642, 219, 168, 3021

}
