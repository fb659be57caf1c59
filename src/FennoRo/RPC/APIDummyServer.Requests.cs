/*
 * Defines the request objects of the dummy API server, one nested class per call, each bound to
 * its response type through IDummyRequest. Each object holds the call's parameters plus a Success
 * callback and an Error handler. Its ToString builds a JSON object text by hand from the
 * parameters only, leaving the callbacks out. Every value goes through the ToJson extension, and
 * each list becomes a bracketed comma join of its elements' ToJson results. An absent optional
 * value is written as the literal null rather than dropped, so the key set of a request is fixed,
 * and calls with no parameters return the constant {}.
 */
using System;
using System.Collections.Generic;
using System.Linq;




namespace FennoRo.RPC
{
	public partial class APIDummyServer : APIInterface, IResponseRaiser
	{
		/// <summary>
		/// Request for the game world call. LoginToken is always passed to ToJson, while a null
		/// ClientVersion is written as the literal null instead of being handed to ToJson.
		/// </summary>
		public class GetGameWorldRequest : IDummyRequest<GetGameWorldResponse>
		{
			/// <summary>ログイントークン</summary>
			public string LoginToken { get; set; }
			/// <summary>クライアントバージョン</summary>
			public string ClientVersion { get; set; }
			/// <summary>
			/// Success takes the typed response and Error the handler; both are plain settable
			/// properties, and ToString never writes them into the JSON.
			/// </summary>
			public System.Action<GetGameWorldResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			/// <summary>
			/// Builds one "key":value fragment per parameter, then wraps their comma join in
			/// braces, so the key order in the output follows the order of the array below.
			/// </summary>
			public override string ToString()
			{
				// The trailing comma after the last element is legal in a C# array initializer and
				// never reaches the output, because string.Join puts commas only between elements.
				string[] JsonElements = {
					"\"login_token\":" + LoginToken.ToJson(),
					"\"client_version\":" + (ClientVersion != null ? ClientVersion.ToJson() : "null"),
				};

				// With two fragments a and b the result is "{" + "a,b" + "}", that is {a,b}; a
				// request with a single fragment gets no comma at all.
				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Login request for a chosen world. Of its string fields, only DeviceToken is null-checked
		/// here; LoginToken and DeviceName go straight to ToJson.
		/// </summary>
		public class UserLoginWorldRequest : IDummyRequest<UserLoginWorldResponse>
		{
			/// <summary>ログイントークン</summary>
			public string LoginToken { get; set; }
			/// <summary>ワールド番号</summary>
			public int WorldId { get; set; }
			/// <summary>端末名</summary>
			public string DeviceName { get; set; }
			/// <summary>端末通知トークン</summary>
			public string DeviceToken { get; set; }
			/// <summary>オファー対応有無</summary>
			public bool? CanOffer { get; set; }
			public System.Action<UserLoginWorldResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// CanOffer is a bool?, so HasValue picks between ToJson on the nullable itself and
				// the literal null. When unset, the output still carries the key, as
				// "can_offer":null.
				string[] JsonElements = {
					"\"login_token\":" + LoginToken.ToJson(),
					"\"world_id\":" + WorldId.ToJson(),
					"\"device_name\":" + DeviceName.ToJson(),
					"\"device_token\":" + (DeviceToken != null ? DeviceToken.ToJson() : "null"),
					"\"can_offer\":" + (CanOffer.HasValue ? CanOffer.ToJson() : "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Takes no parameters, so ToString returns the constant {} and builds no fragment array.
		/// </summary>
		public class GetInitialCardRequest : IDummyRequest<GetInitialCardResponse>
		{
			public System.Action<GetInitialCardResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				return "{}";
			}
		}

		/// <summary>
		/// Parameterless like the initial card request; only the Success and Error slots differ by
		/// response type.
		/// </summary>
		public class GetDirectionInfoRequest : IDummyRequest<GetDirectionInfoResponse>
		{
			public System.Action<GetDirectionInfoResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				return "{}";
			}
		}

		/// <summary>
		/// Registration request with eight keys. InvitationCode and DeviceToken are the optional
		/// strings and fall back to null. The three ints CardNumber, WorldId and DirectionId are
		/// value types and are always written.
		/// </summary>
		public class UserRegistRequest : IDummyRequest<UserRegistResponse>
		{
			/// <summary>招待コード</summary>
			public string InvitationCode { get; set; }
			/// <summary>ログイントークン</summary>
			public string LoginToken { get; set; }
			/// <summary>プレイヤー名</summary>
			public string UserName { get; set; }
			/// <summary>カード枚数</summary>
			public int CardNumber { get; set; }
			/// <summary>ワールド番号</summary>
			public int WorldId { get; set; }
			/// <summary>陣営番号</summary>
			public int DirectionId { get; set; }
			/// <summary>端末名</summary>
			public string DeviceName { get; set; }
			/// <summary>端末通知トークン</summary>
			public string DeviceToken { get; set; }
			public System.Action<UserRegistResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// The key order here is invitation_code first, then login_token, so the JSON order
				// differs from the order in which the properties are declared only where the array
				// says so.
				string[] JsonElements = {
					"\"invitation_code\":" + (InvitationCode != null ? InvitationCode.ToJson() : "null"),
					"\"login_token\":" + LoginToken.ToJson(),
					"\"user_name\":" + UserName.ToJson(),
					"\"card_number\":" + CardNumber.ToJson(),
					"\"world_id\":" + WorldId.ToJson(),
					"\"direction_id\":" + DirectionId.ToJson(),
					"\"device_name\":" + DeviceName.ToJson(),
					"\"device_token\":" + (DeviceToken != null ? DeviceToken.ToJson() : "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Asks for take-over data of one world; both keys are always present, since WorldId is a
		/// non-nullable int.
		/// </summary>
		public class GetTakingOverWorldRequest : IDummyRequest<GetTakingOverWorldResponse>
		{
			/// <summary>ログイントークン</summary>
			public string LoginToken { get; set; }
			/// <summary>ワールド番号</summary>
			public int WorldId { get; set; }
			public System.Action<GetTakingOverWorldResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"login_token\":" + LoginToken.ToJson(),
					"\"world_id\":" + WorldId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Same two-key shape as the take-over world request, but the int goes out under
		/// sub_world_id.
		/// </summary>
		public class GetSubWorldCardCharacterRequest : IDummyRequest<GetSubWorldCardCharacterResponse>
		{
			/// <summary>ログイントークン</summary>
			public string LoginToken { get; set; }
			/// <summary>従属ワールド番号</summary>
			public int SubWorldId { get; set; }
			public System.Action<GetSubWorldCardCharacterResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"login_token\":" + LoginToken.ToJson(),
					"\"sub_world_id\":" + SubWorldId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Take-over registration. It carries both WorldId and SelectWorldId as separate ints and
		/// an optional list of sub-world card strings.
		/// </summary>
		public class TakeOverUserRegistRequest : IDummyRequest<TakeOverUserRegistResponse>
		{
			/// <summary>ログイントークン</summary>
			public string LoginToken { get; set; }
			/// <summary>プレイヤー名</summary>
			public string UserName { get; set; }
			/// <summary>ワールド番号</summary>
			public int WorldId { get; set; }
			/// <summary>選択中ワールド</summary>
			public int SelectWorldId { get; set; }
			/// <summary>陣営番号</summary>
			public int DirectionId { get; set; }
			/// <summary>端末名</summary>
			public string DeviceName { get; set; }
			/// <summary>端末通知トークン</summary>
			public string DeviceToken { get; set; }
			/// <summary>リストから従属ワールドの引き継ぐカードを選択する</summary>
			public IEnumerable<string> SubWorldCards { get; set; }
			public System.Action<TakeOverUserRegistResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// SubWorldCards is checked for null before Select runs. Null gives
				// "sub_world_cards":null; an empty sequence gives []. Two elements x and y give
				// "[" + x.ToJson() + "," + y.ToJson() + "]".
				string[] JsonElements = {
					"\"login_token\":" + LoginToken.ToJson(),
					"\"user_name\":" + UserName.ToJson(),
					"\"world_id\":" + WorldId.ToJson(),
					"\"select_world_id\":" + SelectWorldId.ToJson(),
					"\"direction_id\":" + DirectionId.ToJson(),
					"\"device_name\":" + DeviceName.ToJson(),
					"\"device_token\":" + (DeviceToken != null ? DeviceToken.ToJson() : "null"),
					"\"sub_world_cards\":" + (SubWorldCards != null ? ("[" + string.Join(",", SubWorldCards.Select((i) => i.ToJson()).ToArray()) + "]"): "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Unit dispatch request. All four fields are non-nullable ints, so all four keys are
		/// always written with values and never as null.
		/// </summary>
		public class DispatchUnitRequest : IDummyRequest<DispatchUnitResponse>
		{
			/// <summary>郡ID</summary>
			public int UnitId { get; set; }
			/// <summary>移動タイプ</summary>
			public int MoveType { get; set; }
			/// <summary>目標X</summary>
			public int TargetX { get; set; }
			/// <summary>目標Y</summary>
			public int TargetY { get; set; }
			public System.Action<DispatchUnitResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			/// <summary>
			/// Fragments go out as unit_id, move_type, target_x, target_y, matching the declaration
			/// order.
			/// </summary>
			public override string ToString()
			{
				string[] JsonElements = {
					"\"unit_id\":" + UnitId.ToJson(),
					"\"move_type\":" + MoveType.ToJson(),
					"\"target_x\":" + TargetX.ToJson(),
					"\"target_y\":" + TargetY.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Shares target_x and target_y with the dispatch request but is keyed by village_id
		/// instead of a unit and has no move type.
		/// </summary>
		public class GetUnitTroopStatusRequest : IDummyRequest<GetUnitTroopStatusResponse>
		{
			/// <summary>村ID</summary>
			public int VillageId { get; set; }
			/// <summary>目標X</summary>
			public int TargetX { get; set; }
			/// <summary>目標Y</summary>
			public int TargetY { get; set; }
			public System.Action<GetUnitTroopStatusResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"village_id\":" + VillageId.ToJson(),
					"\"target_x\":" + TargetX.ToJson(),
					"\"target_y\":" + TargetY.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Sends a single queue_id. The cancel-train, cancel-facility and return-now requests share
		/// this exact JSON shape, so only the class and response type tell them apart.
		/// </summary>
		public class CancelQueueBattleRequest : IDummyRequest<CancelQueueBattleResponse>
		{
			/// <summary>キューID</summary>
			public int QueueId { get; set; }
			public System.Action<CancelQueueBattleResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"queue_id\":" + QueueId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Both fields are required ints, so the result always has the form
		/// {"card_id":…,"train_count":…}.
		/// </summary>
		public class TrainTroopRequest : IDummyRequest<TrainTroopResponse>
		{
			/// <summary>カードID</summary>
			public int CardId { get; set; }
			/// <summary>訓練人数</summary>
			public int TrainCount { get; set; }
			public System.Action<TrainTroopResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"card_id\":" + CardId.ToJson(),
					"\"train_count\":" + TrainCount.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Same {queue_id} body as the battle queue cancel request, tied here to
		/// CancelTrainTroopResponse.
		/// </summary>
		public class CancelTrainTroopRequest : IDummyRequest<CancelTrainTroopResponse>
		{
			/// <summary>キューID</summary>
			public int QueueId { get; set; }
			public System.Action<CancelTrainTroopResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"queue_id\":" + QueueId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Card fetch request. Both fields are optional, and the sequence itself can be null as
		/// well as hold null elements.
		/// </summary>
		public class GetCardCharacterRequest : IDummyRequest<GetCardCharacterResponse>
		{
			/// <summary>カードID取得をパスする時はnull(配列ハンドラーを通すと配列がNULLになるため)</summary>
			public IEnumerable<int?> CardId { get; set; }
			/// <summary>デッキ種別</summary>
			public int? DeckType { get; set; }
			public System.Action<GetCardCharacterResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// The null check applies only to the whole CardId sequence. Each int? element goes
				// to ToJson as is, with no per-element null test in this method. An unset DeckType
				// gives "deck_type":null.
				string[] JsonElements = {
					"\"card_id\":" + (CardId != null ? ("[" + string.Join(",", CardId.Select((i) => i.ToJson()).ToArray()) + "]"): "null"),
					"\"deck_type\":" + (DeckType.HasValue ? DeckType.ToJson() : "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Unlike the card fetch request, CardId here is a list of plain ints with no null
		/// fallback.
		/// </summary>
		public class SellCardCharacterRequest : IDummyRequest<SellCardCharacterResponse>
		{
			/// <summary>カードID</summary>
			public IEnumerable<int> CardId { get; set; }
			public System.Action<SellCardCharacterResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// CardId must be non-null: LINQ Select throws ArgumentNullException on a null
				// source. An empty list yields "card_id":[].
				string[] JsonElements = {
					"\"card_id\":[" + string.Join(",", CardId.Select((i) => i.ToJson()).ToArray()) + "]",
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Same card list rule as the sell request, plus a required bool that is always written
		/// through ToJson.
		/// </summary>
		public class ProtectCardCharacterRequest : IDummyRequest<ProtectCardCharacterResponse>
		{
			/// <summary>カードID</summary>
			public IEnumerable<int> CardId { get; set; }
			/// <summary>プロテクトフラグ</summary>
			public bool ProtectFlg { get; set; }
			public System.Action<ProtectCardCharacterResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// The array is written with no null guard, so a null CardId makes Select throw
				// before any JSON is produced.
				string[] JsonElements = {
					"\"card_id\":[" + string.Join(",", CardId.Select((i) => i.ToJson()).ToArray()) + "]",
					"\"protect_flg\":" + ProtectFlg.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Two required ints; CheckSkillStockRequest sends the identical card_id, skill_id pair
		/// under a different response type.
		/// </summary>
		public class ReserveSkillStockRequest : IDummyRequest<ReserveSkillStockResponse>
		{
			/// <summary>カードID</summary>
			public int CardId { get; set; }
			/// <summary>スキルID</summary>
			public int SkillId { get; set; }
			public System.Action<ReserveSkillStockResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"card_id\":" + CardId.ToJson(),
					"\"skill_id\":" + SkillId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Like the reserve request, but its second key is stock_id rather than skill_id.
		/// </summary>
		public class UnionAddSkillStockRequest : IDummyRequest<UnionAddSkillStockResponse>
		{
			/// <summary>カードID</summary>
			public int CardId { get; set; }
			/// <summary>ストックID</summary>
			public int StockId { get; set; }
			public System.Action<UnionAddSkillStockResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"card_id\":" + CardId.ToJson(),
					"\"stock_id\":" + StockId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Parameterless; ToString is the constant {}.
		/// </summary>
		public class GetSkillStockRequest : IDummyRequest<GetSkillStockResponse>
		{
			public System.Action<GetSkillStockResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				return "{}";
			}
		}

		/// <summary>
		/// Same fields and key order as ReserveSkillStockRequest; only the response type differs.
		/// </summary>
		public class CheckSkillStockRequest : IDummyRequest<CheckSkillStockResponse>
		{
			/// <summary>カードID</summary>
			public int CardId { get; set; }
			/// <summary>スキルID</summary>
			public int SkillId { get; set; }
			public System.Action<CheckSkillStockResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"card_id\":" + CardId.ToJson(),
					"\"skill_id\":" + SkillId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Three required fields. Unlike the other skill requests, skill_id comes before card_id in
		/// the output.
		/// </summary>
		public class DeleteSkillRequest : IDummyRequest<DeleteSkillResponse>
		{
			/// <summary>スキルID</summary>
			public int SkillId { get; set; }
			/// <summary>カードID</summary>
			public int CardId { get; set; }
			/// <summary>課金利用(消えるかもしれない)</summary>
			public bool ChargeFlg { get; set; }
			public System.Action<DeleteSkillResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"skill_id\":" + SkillId.ToJson(),
					"\"card_id\":" + CardId.ToJson(),
					"\"charge_flg\":" + ChargeFlg.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Facility build request. FacilityId is the only optional field, and UseCp is a plain bool
		/// that is always written.
		/// </summary>
		public class BuildFacilityRequest : IDummyRequest<BuildFacilityResponse>
		{
			/// <summary>村ID</summary>
			public int VillageId { get; set; }
			/// <summary>パネルID</summary>
			public int PanelId { get; set; }
			/// <summary>施設ID</summary>
			public int? FacilityId { get; set; }
			/// <summary>CP利用フラグ</summary>
			public bool UseCp { get; set; }
			public System.Action<BuildFacilityResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// A null FacilityId still emits the key, giving "facility_id":null between
				// panel_id and use_cp.
				string[] JsonElements = {
					"\"village_id\":" + VillageId.ToJson(),
					"\"panel_id\":" + PanelId.ToJson(),
					"\"facility_id\":" + (FacilityId.HasValue ? FacilityId.ToJson() : "null"),
					"\"use_cp\":" + UseCp.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Identifies a panel by village and panel id only; both are required ints.
		/// </summary>
		public class RemoveFacilityRequest : IDummyRequest<RemoveFacilityResponse>
		{
			/// <summary>村ID</summary>
			public int VillageId { get; set; }
			/// <summary>パネルID</summary>
			public int PanelId { get; set; }
			public System.Action<RemoveFacilityResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"village_id\":" + VillageId.ToJson(),
					"\"panel_id\":" + PanelId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Another single queue_id body, bound to CancelQueueFacilityResponse.
		/// </summary>
		public class CancelQueueFacilityRequest : IDummyRequest<CancelQueueFacilityResponse>
		{
			/// <summary>キューID</summary>
			public int QueueId { get; set; }
			public System.Action<CancelQueueFacilityResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"queue_id\":" + QueueId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Also a single queue_id body, bound to ReturnTroopsNowResponse.
		/// </summary>
		public class ReturnTroopsNowRequest : IDummyRequest<ReturnTroopsNowResponse>
		{
			/// <summary>キューID</summary>
			public int QueueId { get; set; }
			public System.Action<ReturnTroopsNowResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"queue_id\":" + QueueId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Single required village_id; the output is always {"village_id":…}.
		/// </summary>
		public class FinishConstructionNowRequest : IDummyRequest<FinishConstructionNowResponse>
		{
			/// <summary>村ID</summary>
			public int VillageId { get; set; }
			public System.Action<FinishConstructionNowResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"village_id\":" + VillageId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Parameterless; ToString returns {}.
		/// </summary>
		public class CheckNewInfoRequest : IDummyRequest<CheckNewInfoResponse>
		{
			public System.Action<CheckNewInfoResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				return "{}";
			}
		}

		public class CheckOneLineMessageRequest : IDummyRequest<CheckOneLineMessageResponse>
		{
			/// <summary>
			/// MessageIdC is an int?; when unset the request still sends "message_id_c":null rather
			/// than an empty object.
			/// </summary>
			public int? MessageIdC { get; set; }
			public System.Action<CheckOneLineMessageResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"message_id_c\":" + (MessageIdC.HasValue ? MessageIdC.ToJson() : "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Message page request. The latest id is optional, but the count is a required int.
		/// </summary>
		public class GetOneLineMessagesRequest : IDummyRequest<GetOneLineMessagesResponse>
		{
			/// <summary>最新メッセージID</summary>
			public int? LatestMessageId { get; set; }
			/// <summary>取得件数</summary>
			public int MessageCount { get; set; }
			public System.Action<GetOneLineMessagesResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// An unset LatestMessageId gives {"latest_message_id":null,"message_count":…}, so
				// the count is sent either way.
				string[] JsonElements = {
					"\"latest_message_id\":" + (LatestMessageId.HasValue ? LatestMessageId.ToJson() : "null"),
					"\"message_count\":" + MessageCount.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Parameterless; ToString returns {}.
		/// </summary>
		public class GetUserPrefsRequest : IDummyRequest<GetUserPrefsResponse>
		{
			public System.Action<GetUserPrefsResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				return "{}";
			}
		}

		/// <summary>
		/// Saves user preference data. Data is required and PartialUpdate is tri-state: true, false
		/// or unset.
		/// </summary>
		public class SetUserPrefsRequest : IDummyRequest<SetUserPrefsResponse>
		{
			/// <summary>保存するデータ</summary>
			public string Data { get; set; }
			/// <summary>部分的な更新の場合にはtrue</summary>
			public bool? PartialUpdate { get; set; }
			public System.Action<SetUserPrefsResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// Data goes to ToJson with no null guard, while an unset PartialUpdate is written
				// as null rather than false.
				string[] JsonElements = {
					"\"data\":" + Data.ToJson(),
					"\"partial_update\":" + (PartialUpdate.HasValue ? PartialUpdate.ToJson() : "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Map area request. The two coordinates are required and the side length is optional.
		/// </summary>
		public class GetMapRequest : IDummyRequest<GetMapResponse>
		{
			/// <summary>マップX</summary>
			public int MapX { get; set; }
			/// <summary>マップY</summary>
			public int MapY { get; set; }
			/// <summary>リクエスト正方形マップ辺長</summary>
			public int? SideLength { get; set; }
			public System.Action<GetMapResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// SideLength null gives "side_length":null; MapX and MapY are always written.
				string[] JsonElements = {
					"\"map_x\":" + MapX.ToJson(),
					"\"map_y\":" + MapY.ToJson(),
					"\"side_length\":" + (SideLength.HasValue ? SideLength.ToJson() : "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Two required ints sent under the keys ix and iy as they stand.
		/// </summary>
		public class GetMapOutlineRequest : IDummyRequest<GetMapOutlineResponse>
		{
			/// <summary>ix</summary>
			public int Ix { get; set; }
			/// <summary>iy</summary>
			public int Iy { get; set; }
			public System.Action<GetMapOutlineResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"ix\":" + Ix.ToJson(),
					"\"iy\":" + Iy.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Bookmark save request. It has two optional fields: a name string checked against null
		/// and an int? id checked with HasValue.
		/// </summary>
		public class SetBookmarkMapRequest : IDummyRequest<SetBookmarkMapResponse>
		{
			/// <summary>マップX</summary>
			public int MapX { get; set; }
			/// <summary>マップY</summary>
			public int MapY { get; set; }
			/// <summary>ブックマーク地図名</summary>
			public string BookmarkMapName { get; set; }
			/// <summary>ブックマーク地図ID</summary>
			public int? BookmarkMapId { get; set; }
			public System.Action<SetBookmarkMapResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// With both optional fields unset, the text still holds four keys, the last two as
				// "bookmark_map_name":null and "bookmark_map_id":null.
				string[] JsonElements = {
					"\"map_x\":" + MapX.ToJson(),
					"\"map_y\":" + MapY.ToJson(),
					"\"bookmark_map_name\":" + (BookmarkMapName != null ? BookmarkMapName.ToJson() : "null"),
					"\"bookmark_map_id\":" + (BookmarkMapId.HasValue ? BookmarkMapId.ToJson() : "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Here BookmarkMapId is an int? and may be sent as null; the delete request uses a
		/// required int for the same key.
		/// </summary>
		public class GetBookmarkMapRequest : IDummyRequest<GetBookmarkMapResponse>
		{
			/// <summary>ブックマーク地図ID</summary>
			public int? BookmarkMapId { get; set; }
			public System.Action<GetBookmarkMapResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"bookmark_map_id\":" + (BookmarkMapId.HasValue ? BookmarkMapId.ToJson() : "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// The id is a non-nullable int, so unlike the get and set requests this key can never be
		/// null.
		/// </summary>
		public class DeleteBookmarkMapRequest : IDummyRequest<DeleteBookmarkMapResponse>
		{
			/// <summary>ブックマーク地図ID</summary>
			public int BookmarkMapId { get; set; }
			public System.Action<DeleteBookmarkMapResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// Single required key; the output is always {"bookmark_map_id":…}.
				string[] JsonElements = {
					"\"bookmark_map_id\":" + BookmarkMapId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Asks about two groups of queue ids; each list and each element inside it is nullable.
		/// </summary>
		public class GetDelayQueueRequest : IDummyRequest<GetDelayQueueResponse>
		{
			/// <summary>内政系ID</summary>
			public IEnumerable<int?> CityQueueId { get; set; }
			/// <summary>戦闘系ID</summary>
			public IEnumerable<int?> BattleQueueId { get; set; }
			public System.Action<GetDelayQueueResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// Each list is checked for null on its own. So CityQueueId null with BattleQueueId
				// empty gives {"city_queue_id":null,"battle_queue_id":[]}.
				string[] JsonElements = {
					"\"city_queue_id\":" + (CityQueueId != null ? ("[" + string.Join(",", CityQueueId.Select((i) => i.ToJson()).ToArray()) + "]"): "null"),
					"\"battle_queue_id\":" + (BattleQueueId != null ? ("[" + string.Join(",", BattleQueueId.Select((i) => i.ToJson()).ToArray()) + "]"): "null"),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Level-up merge request. One base card, a required list of material cards and a required
		/// flag.
		/// </summary>
		public class UnionLevelUpRequest : IDummyRequest<UnionLevelUpResponse>
		{
			/// <summary>ベースカードID</summary>
			public int BaseCardId { get; set; }
			/// <summary>素材カードID</summary>
			public IEnumerable<int> MaterialCardId { get; set; }
			/// <summary>課金利用フラグ</summary>
			public bool ChargeFlg { get; set; }
			public System.Action<UnionLevelUpResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// MaterialCardId has no null check, so it must be set; an empty list gives
				// "material_card_id":[].
				string[] JsonElements = {
					"\"base_card_id\":" + BaseCardId.ToJson(),
					"\"material_card_id\":[" + string.Join(",", MaterialCardId.Select((i) => i.ToJson()).ToArray()) + "]",
					"\"charge_flg\":" + ChargeFlg.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Unlike the level-up request, MaterialCardId here is a single int, so material_card_id is
		/// written as a scalar, not an array.
		/// </summary>
		public class UnionAddSkillRequest : IDummyRequest<UnionAddSkillResponse>
		{
			/// <summary>スキルID</summary>
			public int SkillId { get; set; }
			/// <summary>ベースカードID</summary>
			public int BaseCardId { get; set; }
			/// <summary>素材カードID</summary>
			public int MaterialCardId { get; set; }
			/// <summary>課金利用フラグ</summary>
			public bool ChargeFlg { get; set; }
			public System.Action<UnionAddSkillResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				// Key order is skill_id, base_card_id, material_card_id, charge_flg, following the
				// array.
				string[] JsonElements = {
					"\"skill_id\":" + SkillId.ToJson(),
					"\"base_card_id\":" + BaseCardId.ToJson(),
					"\"material_card_id\":" + MaterialCardId.ToJson(),
					"\"charge_flg\":" + ChargeFlg.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		/// <summary>
		/// Same base and material pair as the skill merge request, minus the skill id and charge
		/// flag.
		/// </summary>
		public class GetOddsAddSkillRequest : IDummyRequest<GetOddsAddSkillResponse>
		{
			/// <summary>ベースカードID</summary>
			public int BaseCardId { get; set; }
			/// <summary>素材カードID</summary>
			public int MaterialCardId { get; set; }
			public System.Action<GetOddsAddSkillResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
			public override string ToString()
			{
				string[] JsonElements = {
					"\"base_card_id\":" + BaseCardId.ToJson(),
					"\"material_card_id\":" + MaterialCardId.ToJson(),
				};

				return "{" + string.Join( ",", JsonElements ) + "}";
			}
		}

		public partial class SetUnitCardCharacterRequest : IDummyRequest<SetUnitCardCharacterResponse>
		{
			/// <summary>村ID</summary>
			public int VillageId { get; set; }
			/// <summary>部隊</summary>
			public int UnitId { get; set; }
			/// <summary>カードID取得をパスする時はnull(配列ハンドラーを通すと配列がNULLになるため)</summary>
			public IEnumerable<int?> CardId { get; set; }
			/// <summary>
			/// Like the other requests, this one holds a Success callback for its typed response
			/// and an Error handler next to its parameters.
			/// </summary>
			public System.Action<SetUnitCardCharacterResponse> Success { get; set; }
			public RpcoderErrorHandler Error { get; set; }
		}
	}
}
