/*
 * Defines the request objects used by the dummy server side of the RPC layer. Each nested class
 * holds one call's parameters, plus a typed Success callback and an Error handler exposed through
 * the shared IDummyRequest<T> interface. Each ToString builds a one-line JSON-style object: it
 * turns every parameter into a "\"key\":value" string, collects these in a props array, and joins
 * them with commas inside braces. Keys are snake_case forms of the property names and appear in
 * props order. Nullable values and the CardId lists are written as a literal null when unset.
 * Other values go straight to ToJson or Select.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FennoRo.RPC {

public partial class APIDummyServer : APIInterface, IResponseRaiser
{
	/// <summary>
	/// Pairs a response type T with its callbacks. Code holding any request can reach Success,
	/// which takes the matching response, and Error without knowing the concrete class.
	/// </summary>
	public interface IDummyRequest<T>
	{
		System.Action<T> Success { get; set; }
		RpcoderErrorHandler Error { get; set; }
	}

	public partial class SetUnitCardCharacterRequest : APIDummyServer.IDummyRequest<SetUnitCardCharacterResponse>
	{
		/// <summary>
		/// Emits village_id, unit_id and card_id in that order. A null CardId is written as null.
		/// Otherwise each element goes through ToJson and the results are joined inside brackets.
		/// If the elements give 4 and 7, the field becomes "card_id":[4,7], and an empty sequence
		/// gives "card_id":[].
		/// </summary>
		public override string ToString()
		{
			var props = new []
			{
				"\"village_id\":" + VillageId.ToJson(),
				"\"unit_id\":" + UnitId.ToJson(),
				"\"card_id\":" + (CardId != null ? "[" + string.Join(",", CardId.Select(i => i.ToJson()).ToArray()) + "]" : "null"),
			};
			// string.Join puts commas only between entries, so the last property is not followed
			// by a comma before the closing brace.
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Carries only a village id. ToString gives {"village_id":...} with the value from
	/// VillageId.ToJson(). The next four territory requests share this single-key shape and differ
	/// only in the response type their Success callback accepts.
	/// </summary>
	public class TerritoryToVillageRequest : APIDummyServer.IDummyRequest<TerritoryToVillageResponse>
	{
		public int VillageId { get; set; }

		public System.Action<TerritoryToVillageResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"village_id\":" + VillageId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Same single village_id payload as TerritoryToVillageRequest. Success expects a
	/// LevelUpTerritoryResponse.
	/// </summary>
	public class LevelUpTerritoryRequest : APIDummyServer.IDummyRequest<LevelUpTerritoryResponse>
	{
		public int VillageId { get; set; }

		public System.Action<LevelUpTerritoryResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"village_id\":" + VillageId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Same single village_id payload. Success expects a RemoveTerritoryResponse.
	/// </summary>
	public class RemoveTerritoryRequest : APIDummyServer.IDummyRequest<RemoveTerritoryResponse>
	{
		public int VillageId { get; set; }

		public System.Action<RemoveTerritoryResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"village_id\":" + VillageId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Same single village_id payload, for the reverse of TerritoryToVillageRequest's response
	/// type. Success expects a VillageToTerritoryResponse.
	/// </summary>
	public class VillageToTerritoryRequest : APIDummyServer.IDummyRequest<VillageToTerritoryResponse>
	{
		public int VillageId { get; set; }

		public System.Action<VillageToTerritoryResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"village_id\":" + VillageId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Same single village_id payload. Success expects a CancelQueueTerritoryResponse.
	/// </summary>
	public class CancelQueueTerritoryRequest : APIDummyServer.IDummyRequest<CancelQueueTerritoryResponse>
	{
		public int VillageId { get; set; }

		public System.Action<CancelQueueTerritoryResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"village_id\":" + VillageId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Has no parameters, so props is empty. string.Join over an empty array returns an empty
	/// string, and ToString yields {}.
	/// </summary>
	public class GetDungeonRequest : APIDummyServer.IDummyRequest<GetDungeonResponse>
	{

		public System.Action<GetDungeonResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			// The element type is written out because an empty new [] initializer has nothing from
			// which to infer one.
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Sends one int under the key dungeon_report_id.
	/// </summary>
	public class SeeDungeonReportRequest : APIDummyServer.IDummyRequest<SeeDungeonReportResponse>
	{
		public int DungeonReportId { get; set; }

		public System.Action<SeeDungeonReportResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"dungeon_report_id\":" + DungeonReportId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// All three ids are plain ints with no null branch, so each key always carries a value. The
	/// order is dungeon_id, unit_id, hunt_time_id.
	/// </summary>
	public class HuntDungeonRequest : APIDummyServer.IDummyRequest<HuntDungeonResponse>
	{
		public int DungeonId { get; set; }
		public int UnitId { get; set; }
		public int HuntTimeId { get; set; }

		public System.Action<HuntDungeonResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"dungeon_id\":" + DungeonId.ToJson(),
				"\"unit_id\":" + UnitId.ToJson(),
				"\"hunt_time_id\":" + HuntTimeId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless, like GetDungeonRequest: ToString gives {}.
	/// </summary>
	public class ReduceTimeDungeonHuntRequest : APIDummyServer.IDummyRequest<ReduceTimeDungeonHuntResponse>
	{

		public System.Action<ReduceTimeDungeonHuntResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class GetDuelRequest : APIDummyServer.IDummyRequest<GetDuelResponse>
	{

		public System.Action<GetDuelResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// CardId elements are int?, so individual entries may be null. The sequence itself is checked:
	/// a null CardId prints "card_id":null instead of an array.
	/// </summary>
	public class RegisterDuelRequest : APIDummyServer.IDummyRequest<RegisterDuelResponse>
	{
		public IEnumerable<int?> CardId { get; set; }

		public System.Action<RegisterDuelResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"card_id\":" + (CardId != null ? "[" + string.Join(",", CardId.Select(i => i.ToJson()).ToArray()) + "]" : "null"),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class DissolveDuelRequest : APIDummyServer.IDummyRequest<DissolveDuelResponse>
	{

		public System.Action<DissolveDuelResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Unlike the CardId lists, DuelId holds non-nullable ints and has no null branch.
	/// </summary>
	public class AcquireRewardRequest : APIDummyServer.IDummyRequest<AcquireRewardResponse>
	{
		public IEnumerable<int> DuelId { get; set; }

		public System.Action<AcquireRewardResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"duel_id\":" + "[" + string.Join(",", DuelId.Select(i => i.ToJson()).ToArray()) + "]",
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// AppleReceipt is passed straight to ToJson with no null branch. A null receipt is handled
	/// however that ToJson extension treats null.
	/// </summary>
	public class SaveReceiptRequest : APIDummyServer.IDummyRequest<SaveReceiptResponse>
	{
		public string AppleReceipt { get; set; }

		public System.Action<SaveReceiptResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"apple_receipt\":" + AppleReceipt.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Same apple_receipt payload as SaveReceiptRequest. Success expects a ChargeCPResponse
	/// instead.
	/// </summary>
	public class ChargeCPRequest : APIDummyServer.IDummyRequest<ChargeCPResponse>
	{
		public string AppleReceipt { get; set; }

		public System.Action<ChargeCPResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"apple_receipt\":" + AppleReceipt.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Key order is first_owner_id then world_id. FirstOwnerId goes to ToJson without a null check.
	/// </summary>
	public class TransferOfferRewardRequest : APIDummyServer.IDummyRequest<TransferOfferRewardResponse>
	{
		public string FirstOwnerId { get; set; }
		public int WorldId { get; set; }

		public System.Action<TransferOfferRewardResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"first_owner_id\":" + FirstOwnerId.ToJson(),
				"\"world_id\":" + WorldId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Sends up_deck_cost_index and charge_item_id, both required ints.
	/// </summary>
	public class PurchaseUpDeckCostRequest : APIDummyServer.IDummyRequest<PurchaseUpDeckCostResponse>
	{
		public int UpDeckCostIndex { get; set; }
		public int ChargeItemId { get; set; }

		public System.Action<PurchaseUpDeckCostResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"up_deck_cost_index\":" + UpDeckCostIndex.ToJson(),
				"\"charge_item_id\":" + ChargeItemId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Sends a single required charge_item_id.
	/// </summary>
	public class PurchaseChargeItemRequest : APIDummyServer.IDummyRequest<PurchaseChargeItemResponse>
	{
		public int ChargeItemId { get; set; }

		public System.Action<PurchaseChargeItemResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"charge_item_id\":" + ChargeItemId.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// SignedData and Signature are each written as their own JSON array under separate keys.
	/// </summary>
	public class ChargeCpForGooglePlayRequest : APIDummyServer.IDummyRequest<ChargeCpForGooglePlayResponse>
	{
		public IEnumerable<string> SignedData { get; set; }
		public IEnumerable<string> Signature { get; set; }

		public System.Action<ChargeCpForGooglePlayResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"signed_data\":" + "[" + string.Join(",", SignedData.Select(i => i.ToJson()).ToArray()) + "]",
				"\"signature\":" + "[" + string.Join(",", Signature.Select(i => i.ToJson()).ToArray()) + "]",
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// LotType is always written. A null SellCardId becomes "sell_card_id":null. For example,
	/// LotType 2 with no card gives {"lot_type":2,"sell_card_id":null} if ToJson prints an int as
	/// its digits.
	/// </summary>
	public class DrawLotRequest : APIDummyServer.IDummyRequest<DrawLotResponse>
	{
		public int LotType { get; set; }
		public int? SellCardId { get; set; }

		public System.Action<DrawLotResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"lot_type\":" + LotType.ToJson(),
				"\"sell_card_id\":" + (SellCardId != null ? SellCardId.ToJson() : "null"),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class GetPushNotificationSettingRequest : APIDummyServer.IDummyRequest<GetPushNotificationSettingResponse>
	{

		public System.Action<GetPushNotificationSettingResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// The property shares its name with its element type PushNotification.
	/// </summary>
	public class SetPushNotificationSettingRequest : APIDummyServer.IDummyRequest<SetPushNotificationSettingResponse>
	{
		public IEnumerable<PushNotification> PushNotification { get; set; }

		public System.Action<SetPushNotificationSettingResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"push_notification\":" + "[" + string.Join(",", this.PushNotification.Select(i => i.ToJson()).ToArray()) + "]",
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class SynchronizeRequest : APIDummyServer.IDummyRequest<SynchronizeResponse>
	{

		public System.Action<SynchronizeResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Each of the three strings is null-guarded on its own. With only Version set, the result is
	/// {"version":...,"target":null,"language":null}.
	/// </summary>
	public class GetResourceInfoRequest : APIDummyServer.IDummyRequest<GetResourceInfoResponse>
	{
		public string Version { get; set; }
		public string Target { get; set; }
		public string Language { get; set; }

		public System.Action<GetResourceInfoResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"version\":" + (Version != null ? Version.ToJson() : "null"),
				"\"target\":" + (Target != null ? Target.ToJson() : "null"),
				"\"language\":" + (Language != null ? Language.ToJson() : "null"),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// CardNumber is optional. When it is null, the key is still emitted, with the value null,
	/// rather than being left out.
	/// </summary>
	public class GetCardCharacterMasterRequest : APIDummyServer.IDummyRequest<GetCardCharacterMasterResponse>
	{
		public int? CardNumber { get; set; }

		public System.Action<GetCardCharacterMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"card_number\":" + (CardNumber != null ? CardNumber.ToJson() : "null"),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class GetCardAbilityMasterRequest : APIDummyServer.IDummyRequest<GetCardAbilityMasterResponse>
	{

		public System.Action<GetCardAbilityMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// FacilityId is optional and follows the same rule as CardNumber: a null value still emits
	/// "facility_id":null.
	/// </summary>
	public class GetFacilityMasterRequest : APIDummyServer.IDummyRequest<GetFacilityMasterResponse>
	{
		public int? FacilityId { get; set; }

		public System.Action<GetFacilityMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"facility_id\":" + (FacilityId != null ? FacilityId.ToJson() : "null"),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// SkillId is optional and is emitted as "skill_id":null when unset.
	/// </summary>
	public class GetSkillMasterRequest : APIDummyServer.IDummyRequest<GetSkillMasterResponse>
	{
		public int? SkillId { get; set; }

		public System.Action<GetSkillMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"skill_id\":" + (SkillId != null ? SkillId.ToJson() : "null"),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class GetMapTileMasterRequest : APIDummyServer.IDummyRequest<GetMapTileMasterResponse>
	{

		public System.Action<GetMapTileMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class GetChargeItemMasterRequest : APIDummyServer.IDummyRequest<GetChargeItemMasterResponse>
	{

		public System.Action<GetChargeItemMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class GetSmallMastersRequest : APIDummyServer.IDummyRequest<GetSmallMastersResponse>
	{

		public System.Action<GetSmallMastersResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// DeviceName goes to ToJson without a null check. AndroldBillingApiV3 is a bool? and prints
	/// null when unset.
	/// </summary>
	public class GetCpProductMasterRequest : APIDummyServer.IDummyRequest<GetCpProductMasterResponse>
	{
		public string DeviceName { get; set; }
		public bool? AndroldBillingApiV3 { get; set; }

		public System.Action<GetCpProductMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"device_name\":" + DeviceName.ToJson(),
				"\"androld_billing_api_v3\":" + (AndroldBillingApiV3 != null ? AndroldBillingApiV3.ToJson() : "null"),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// LotType is a required int here, unlike the optional ids of the other master requests.
	/// </summary>
	public class GetLotCardMasterRequest : APIDummyServer.IDummyRequest<GetLotCardMasterResponse>
	{
		public int LotType { get; set; }

		public System.Action<GetLotCardMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new []
			{
				"\"lot_type\":" + LotType.ToJson(),
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

	/// <summary>
	/// Parameterless: ToString gives {}.
	/// </summary>
	public class GetUnitUnlockMasterRequest : APIDummyServer.IDummyRequest<GetUnitUnlockMasterResponse>
	{

		public System.Action<GetUnitUnlockMasterResponse> Success { get; set; }
		public RpcoderErrorHandler Error { get; set; }

		public override string ToString()
		{
			var props = new string[]
			{
			};
			return "{" + string.Join(",", props) + "}";
		}

	}

}

}
