/*
 * Describes one purchasable product: its ID, a price already formatted as text, the number of CP
 * it grants, whether it is listed, and three display strings. ToString writes these as a JSON
 * object, and Parse and ParseList build products from JSON through the LitJson mapper.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    public class CpProductMaster {
        public CpProductMaster() {}
        /// <summary>
        /// Price arrives as a string, so no numeric conversion or currency formatting happens here.
        /// </summary>
        public CpProductMaster(string productId, string price, int cp, bool isExhibition, string bonusPointMessage, string discountMessage, string description) {
            this.ProductId = productId;
            this.Price = price;
            this.Cp = cp;
            this.IsExhibition = isExhibition;
            this.BonusPointMessage = bonusPointMessage;
            this.DiscountMessage = discountMessage;
            this.Description = description;
        }
        /// <summary>
        /// 商品のID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 価格表示文字列
        /// </summary>
        public string Price { get; set; }

        /// <summary>
        /// 課金CPの数
        /// </summary>
        public int Cp { get; set; }

        /// <summary>
        /// 出品あるかどうか
        /// </summary>
        public bool IsExhibition { get; set; }

        /// <summary>
        /// ボーナスCP表示文字列
        /// </summary>
        public string BonusPointMessage { get; set; }

        /// <summary>
        /// 割引表示文字列
        /// </summary>
        public string DiscountMessage { get; set; }

        /// <summary>
        /// 基本説明
        /// </summary>
        public string Description { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"product_id\":"+ JsonExtensions.ToJson(this.ProductId));
            parameters.Add("\"price\":"+ JsonExtensions.ToJson(this.Price));
            parameters.Add("\"cp\":"+ JsonExtensions.ToJson(this.Cp));
            // The first four fields go straight to JsonExtensions.ToJson. The three message fields
            // below are the only ones with a null check.
            parameters.Add("\"is_exhibition\":"+ JsonExtensions.ToJson(this.IsExhibition));
            // A null bonus, discount or description message is written as the JSON literal null. A
            // product with none of them still serializes, ending for example with
            // "description":null.
            parameters.Add("\"bonus_point_message\":" +(this.BonusPointMessage != null ? JsonExtensions.ToJson(this.BonusPointMessage) : "null"));
            parameters.Add("\"discount_message\":" +(this.DiscountMessage != null ? JsonExtensions.ToJson(this.DiscountMessage) : "null"));
            parameters.Add("\"description\":" +(this.Description != null ? JsonExtensions.ToJson(this.Description) : "null"));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static CpProductMaster Parse(string json) {
            // The null cast chooses the CpProductMaster overload of Create and carries no data.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((CpProductMaster) null);
        }

        public static System.Collections.Generic.List<CpProductMaster> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<CpProductMaster>) null);
        }
        #endregion // Utility
    }
}
