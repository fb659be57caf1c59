/*
 * Describes a purchasable item as read from JSON, and defines the ItemId codes used in purchase
 * requests; CardModel.PurchaseAddCost casts one of these codes to int. ToString writes the fields
 * as a JSON object with snake_case keys, writing a literal null for the nullable fields when
 * unset. Parse and ParseList build instances from JSON text through LitJson's JsonMapper and
 * JsonExtensions.Create.
 */
namespace FennoRo.RPC
{
	public class ChargeItemMaster
	{
		/// <summary>
		/// Values are explicit and not contiguous, and the last member (27) is out of numeric
		/// order. Convert by value, not by position.
		/// </summary>
		public enum ItemId : int
		{
			CODE_CHARGE_ITEM_GACHA_GOLD = 1,
			CODE_CHARGE_ITEM_GACHA_SILVER = 2,
			CODE_CHARGE_ITEM_MATERIAL_BONUS_MONEY_SHORT = 3,
			CODE_CHARGE_ITEM_MATERIAL_BONUS_MONEY_LONG = 4,
			CODE_CHARGE_ITEM_MATERIAL_BONUS_MANA_SHORT = 5,
			CODE_CHARGE_ITEM_MATERIAL_BONUS_MANA_LONG = 6,
			CODE_CHARGE_ITEM_GACHA_GOLD_FIRST = 7,
			CODE_CHARGE_ITEM_DUNGEON_WIN = 8,
			CODE_CHARGE_ITEM_ADD_QUEUE = 15,
			CODE_CHARGE_ITEM_EXEC_QUEUE = 16,
			CODE_CHARGE_ITEM_ADD_COST_SHORT = 18,
			CODE_CHARGE_ITEM_ADD_COST_LONG = 19,
			CODE_CHARGE_ITEM_LEARN_SKILL = 24,
			CODE_CHARGE_ITEM_IMMEDIATE_RETURN = 26,
			CODE_CHARGE_ITEM_ADD_USER_CARD = 36,
			CODE_CHARGE_ITEM_REDUCE_TIME_OF_DUNGEON = 40,
			CODE_CHARGE_ITEM_SKILL_STOCK = 27
		}

		public ChargeItemMaster (int chargeItemId, string chargeItemName, int price, bool isSold,
								 int? validDays, string chargeItemComment, int? groupId)
		{
			this.ChargeItemId = chargeItemId;
			this.ChargeItemName = chargeItemName;
			this.Price = price;
			this.IsSold = isSold;
			this.ValidDays = validDays;
			this.ChargeItemComment = chargeItemComment;
			this.GroupId = groupId;
		}

		public ChargeItemMaster ()
		{
		}

		public int ChargeItemId { get; set; }

		public string ChargeItemName { get; set; }

		public int Price { get; set; }

		public bool IsSold { get; set; }

		/// <summary>
		/// Gets or sets the valid days.
		/// null = unlimited
		/// </summary>
		/// <value>The valid days.</value>
		public int? ValidDays { get; set; }

		public string ChargeItemComment { get; set; }

		public int? GroupId { get; set; }

		public override string ToString ()
		{
			// Keys are written in this fixed order, joined by commas and wrapped in braces, for
			// example {"charge_item_id":18,...,"group_id":null}.
			var paramList = new string[] {
			    "\"charge_item_id\":"      + ChargeItemId.ToJson(),
			    "\"charge_item_name\":"    + ChargeItemName.ToJson(),
			    "\"price\":"               + Price.ToJson(),
			    "\"is_sold\":"             + IsSold.ToJson(),
			    "\"valid_days\":"          + (ValidDays != null ? ValidDays.ToJson() : "null"),
			    "\"charge_item_comment\":" + (ChargeItemComment != null ? ChargeItemComment.ToJson() : "null"),
			    "\"group_id\":"            + (GroupId != null ? GroupId.ToJson() : "null"),
                };
			return "{" + string.Join (",", paramList) + "}";
		}

		public static ChargeItemMaster Parse (string json)
		{
			// The typed null cast chooses which Create overload runs and therefore the result
			// type.
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (ChargeItemMaster)null);
		}

		public static System.Collections.Generic.List<ChargeItemMaster> ParseList (string json)
		{
			// Same as Parse, but the null typed as a list selects the list-building overload.
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (System.Collections.Generic.List<ChargeItemMaster>)null);
		}
	}
}
