using System.Collections.Generic;

namespace FennoRo.RPC
{
    /// <summary>
    /// ログイン報酬アイテム
    /// </summary>
    public class LoginBonusItem
    {
        /// <summary>
        /// 画像種類
        /// </summary>
        public enum ImageType
        {
            /// <summary>
            /// 不明
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// 金貨
            /// </summary>
            Gold = 1,
            /// <summary>
            /// マナ
            /// </summary>
            Mana = 2,
            /// <summary>
            /// クリスタル
            /// </summary>
            Crystal = 3,
            /// <summary>
            /// ガチャ補充券
            /// </summary>
            GachaTicket = 4,
            /// <summary>
            /// FP
            /// </summary>
            FP = 5,
            /// <summary>
            /// PP
            /// </summary>
            PP = 6,
            /// <summary>
            /// メダル
            /// </summary>
            Medal = 7,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="itemCount"></param>
        /// <param name="imageId"></param>
        public LoginBonusItem(
            string itemName, int itemCount, int imageId)
        {
            // Values are stored as given, with no range check on itemCount or imageId.
            this.ItemName = itemName;
            this.ItemCount = itemCount;
            this.ImageId = imageId;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoginBonusItem()
        {
        }

        /// <summary>
        /// アイテム名
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// アイテム個数
        /// </summary>
        public int ItemCount { get; set; }
        /// <summary>
        /// 画像ID
        /// </summary>
        public int ImageId { get; set; }

        /// <summary>
        /// 文字列化（JSON）
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            // Keys are written by hand in snake_case, so renaming a property does not change them.
            // The output is JSON, not display text.
            var attrs = new string[] {
                    "\"item_name\":" + this.ItemName.ToJson(),
                    "\"item_count\":" + this.ItemCount.ToJson(),
                    "\"image_id\":" + this.ImageId.ToJson()
                };
            // Fields always appear in this fixed order, joined by commas with no whitespace.
            return "{" + string.Join(",", attrs) + "}";
        }

        /// <summary>
        /// インスタンス取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static LoginBonusItem Parse(string json)
        {
            // The typed null argument only selects the Create overload for the target type; no
            // instance is passed in.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((LoginBonusItem)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<LoginBonusItem> ParseList(string json)
        {
            // Same as Parse, but the typed null selects the list overload, so the JSON is expected
            // to be an array.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<LoginBonusItem>)null);
        }
    }
}
