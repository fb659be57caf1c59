/*
 * Converts between LitJson JsonData trees and the RPC response and model classes. Response classes
 * get a ToJson and a Create that fills a new instance from a JSON object, passing nested lists to
 * the list Create overloads. Model classes also get ToJsonData, which parses their ToString output
 * back into JsonData, and an IEnumerable overload that runs each element through a shared
 * selector-based helper. The dummy parameter is never read: passing a typed null such as
 * (List<AddSkill>)null only picks which Create overload the compiler binds. A top-level input that
 * is null or of the wrong JSON kind yields null instead of an instance.
 */
#pragma warning disable 0168 // warning cs0168: The variable 'hoge' is declared but never used
#pragma warning disable 0219 // warning cs0219: The variable 'hoge' is assigned but its value is never used
#pragma warning disable 1591 // warning cs1591: Missing XML comment for publicly visible type or member 'Foo'

namespace FennoRo.RPC
{
	using System.Collections.Generic;
	using LitJson.Solleren;

	/// <summary>JSON拡張メソッドのクラス</summary>
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Builds the response only from a JSON object; the single field is read with
		/// GetValueOrDefault and handed to the list overload, so the field's value depends on what
		/// that lookup returns for an absent key.
		/// </summary>
		public static GetResourceInfoResponse Create(this JsonData jsonData, GetResourceInfoResponse dummy)
		{
			// Short-circuit order matters: the null test must come first so IsObject is never read
			// on a null reference. A JSON array, string or number also returns null here.
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetResourceInfoResponse();

			// The cast on null has no runtime effect; it exists only so overload resolution
			// selects the List<ResourceInfo> converter.
			item.ResourceInfo = jsonData.GetValueOrDefault("resource_info").Create((List<ResourceInfo>)null);

			return item;
		}

		/// <summary>
		/// A null response serializes to the four-character token null, matching JSON's literal;
		/// any other instance is serialized by its own ToString.
		/// </summary>
		public static string ToJson(this GetCardCharacterMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetCardCharacterMasterResponse Create(this JsonData jsonData, GetCardCharacterMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetCardCharacterMasterResponse();

			// Same pattern as the other master responses: the whole payload is one array under a
			// single snake_case key.
			item.CardCharacterMst = jsonData.GetValueOrDefault("card_character_mst").Create((List<CardCharacterMaster>)null);

			return item;
		}

		public static string ToJson(this GetCardAbilityMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetCardAbilityMasterResponse Create(this JsonData jsonData, GetCardAbilityMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetCardAbilityMasterResponse();

			// Resolves to the List<CardAbilityMaster> overload below. It returns null unless the
			// value is an array, so an absent or non-array key leaves CardAbilityMst null, not
			// empty.
			item.CardAbilityMst = jsonData.GetValueOrDefault("card_ability_mst").Create((List<CardAbilityMaster>)null);

			return item;
		}

		public static string ToJson(this GetFacilityMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetFacilityMasterResponse Create(this JsonData jsonData, GetFacilityMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetFacilityMasterResponse();

			item.FacilityMst = jsonData.GetValueOrDefault("facility_mst").Create((List<FacilityMaster>)null);

			return item;
		}

		public static string ToJson(this GetSkillMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetSkillMasterResponse Create(this JsonData jsonData, GetSkillMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetSkillMasterResponse();

			// The key string must match the server's field name exactly; a misspelt key silently
			// yields a null list rather than an error.
			item.SkillMst = jsonData.GetValueOrDefault("skill_mst").Create((List<SkillMaster>)null);

			return item;
		}

		public static string ToJson(this GetMapTileMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetMapTileMasterResponse Create(this JsonData jsonData, GetMapTileMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetMapTileMasterResponse();

			item.MapTileMst = jsonData.GetValueOrDefault("map_tile_mst").Create((List<MapTileMaster>)null);

			return item;
		}

		public static string ToJson(this GetChargeItemMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetChargeItemMasterResponse Create(this JsonData jsonData, GetChargeItemMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetChargeItemMasterResponse();

			item.ChargeItemMst = jsonData.GetValueOrDefault("charge_item_mst").Create((List<ChargeItemMaster>)null);

			return item;
		}

		public static string ToJson(this GetSmallMastersResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetSmallMastersResponse Create(this JsonData jsonData, GetSmallMastersResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetSmallMastersResponse();

			// Unlike its neighbours, this field is a single nested object, so it uses the object
			// overload for SmallMasters, not a list overload.
			item.SmallMasters = jsonData.GetValueOrDefault("small_masters").Create((SmallMasters)null);

			return item;
		}

		public static string ToJson(this GetCpProductMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetCpProductMasterResponse Create(this JsonData jsonData, GetCpProductMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetCpProductMasterResponse();

			// These three scalars use explicit casts straight from GetValueOrDefault, without
			// TryGetValue, so JsonData's conversion operators decide the outcome for a missing or
			// mismatched key.
			item.SollerenSmartictUnregistered = (bool?)jsonData.GetValueOrDefault("solleren_smartict_unregistered");

			// The list field sits between the scalar reads, but each read is independent of the
			// others, so their order does not matter.
			item.CpProductMst = jsonData.GetValueOrDefault("cp_product_mst").Create((List<CpProductMaster>)null);

			item.CampaignMessage = (string)jsonData.GetValueOrDefault("campaign_message");

			item.MaintenanceMessage = (string)jsonData.GetValueOrDefault("maintenance_message");

			return item;
		}

		public static string ToJson(this GetLotCardMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetLotCardMasterResponse Create(this JsonData jsonData, GetLotCardMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetLotCardMasterResponse();

			item.LotCardMst = jsonData.GetValueOrDefault("lot_card_mst").Create((List<LotCardMaster>)null);

			return item;
		}

		public static string ToJson(this GetUnitUnlockMasterResponse item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static GetUnitUnlockMasterResponse Create(this JsonData jsonData, GetUnitUnlockMasterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new GetUnitUnlockMasterResponse();

			item.UnitUnlockMaster = jsonData.GetValueOrDefault("unit_unlock_master").Create((List<UnitUnlockMaster>)null);

			return item;
		}

		public static string ToJson(this AddSkill item)
		{
			return item == null ? "null" : item.ToString();
		}

		/// <summary>
		/// Round-trips through text: ToString must emit JSON that JsonMapper.ToObject can parse.
		/// There is no null check here, so callers must pass a non-null item.
		/// </summary>
		public static JsonData ToJsonData(this AddSkill item)
		{
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<AddSkill> list)
		{
			// Delegates to a generic ToJsonData helper, supplying the per-item converter above as
			// the selector.
			return list.ToJsonData(x => x.ToJsonData());
		}

		public static AddSkill Create(this JsonData jsonData, AddSkill dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new AddSkill();

			// One out variable is reused by every TryGetValue below; each branch consumes it
			// before the next lookup overwrites it.
			JsonData value;
			// A key that is absent leaves the field at whatever value the AddSkill constructor
			// gave it; no exception is raised.
			if (jsonData.TryGetValue("skill_id", out value))
			{
				item.SkillId = (int)value;
			}

			if (jsonData.TryGetValue("probability", out value))
			{
				// LitJson stores a whole-number literal as an integer, so a JSON value of 5 fails
				// IsDouble and goes through the int cast, widening to 5.0. A value of 0.25 takes
				// the double branch.
				if (value != null && value.IsDouble)
				{
					item.Probability = (double)value;
				}
				else
				{
					item.Probability = (int)value;
				}
			}

			return item;
		}

		/// <summary>
		/// An empty JSON array gives an empty list, while a null or non-array input gives null, so
		/// callers can tell "no data" from "zero items".
		/// </summary>
		public static List<AddSkill> Create(this JsonData jsonData, List<AddSkill> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
			{
				return null;
			}

			var list = new List<AddSkill>();

			// Elements are visited by index, so the list keeps the array's order.
			for (var i = 0; i < jsonData.Count; i++)
			{
				// An element that is not a JSON object becomes a null entry instead of being
				// skipped, so list.Count always equals the array length.
				list.Add(((JsonData)jsonData[i]).Create((AddSkill)null));
			}

			return list;
		}

		public static string ToJson(this Alliance item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static JsonData ToJsonData(this Alliance item)
		{
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<Alliance> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		public static Alliance Create(this JsonData jsonData, Alliance dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new Alliance();

			JsonData value;
			if (jsonData.TryGetValue("alliance_id", out value))
			{
				// A present key is cast to int with no kind check, so the value is expected to be
				// numeric.
				item.AllianceId = (int)value;
			}

			if (jsonData.TryGetValue("alliance_name", out value))
			{
				item.AllianceName = (string)value;
			}

			return item;
		}

		public static List<Alliance> Create(this JsonData jsonData, List<Alliance> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
			{
				return null;
			}

			var list = new List<Alliance>();

			for (var i = 0; i < jsonData.Count; i++)
			{
				list.Add(((JsonData)jsonData[i]).Create((Alliance)null));
			}

			return list;
		}

		public static string ToJson(this AllianceConquerCounts item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static JsonData ToJsonData(this AllianceConquerCounts item)
		{
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<AllianceConquerCounts> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		public static AllianceConquerCounts Create(this JsonData jsonData, AllianceConquerCounts dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new AllianceConquerCounts();

			JsonData value;
			if (jsonData.TryGetValue("alliance_id", out value))
			{
				item.AllianceId = (int)value;
			}

			// Nullable counters follow a two-way rule: a present key is cast to int?, and an
			// absent key explicitly writes null. That explicit null overrides any constructor
			// default, so a missing count is always null after Create.
			if (jsonData.TryGetValue("conquered_npc_fort_count", out value))
			{
				item.ConqueredNpcFortCount = (int?)value;
			}
			else
			{
				item.ConqueredNpcFortCount = null;
			}

			if (jsonData.TryGetValue("conquered_npc_citadel_count", out value))
			{
				item.ConqueredNpcCitadelCount = (int?)value;
			}
			else
			{
				item.ConqueredNpcCitadelCount = null;
			}

			if (jsonData.TryGetValue("conquered_npc_castle_count", out value))
			{
				item.ConqueredNpcCastleCount = (int?)value;
			}
			else
			{
				item.ConqueredNpcCastleCount = null;
			}

			// The first_ variants follow the same present-or-null rule as the plain counts above.
			if (jsonData.TryGetValue("first_conquered_npc_fort_count", out value))
			{
				item.FirstConqueredNpcFortCount = (int?)value;
			}
			else
			{
				item.FirstConqueredNpcFortCount = null;
			}

			if (jsonData.TryGetValue("first_conquered_npc_citadel_count", out value))
			{
				item.FirstConqueredNpcCitadelCount = (int?)value;
			}
			else
			{
				item.FirstConqueredNpcCitadelCount = null;
			}

			if (jsonData.TryGetValue("first_conquered_npc_castle_count", out value))
			{
				item.FirstConqueredNpcCastleCount = (int?)value;
			}
			else
			{
				item.FirstConqueredNpcCastleCount = null;
			}

			if (jsonData.TryGetValue("conquered_others_fort_count", out value))
			{
				item.ConqueredOthersFortCount = (int?)value;
			}
			else
			{
				item.ConqueredOthersFortCount = null;
			}

			if (jsonData.TryGetValue("conquered_others_citadel_count", out value))
			{
				item.ConqueredOthersCitadelCount = (int?)value;
			}
			else
			{
				item.ConqueredOthersCitadelCount = null;
			}

			if (jsonData.TryGetValue("conquered_others_castle_count", out value))
			{
				item.ConqueredOthersCastleCount = (int?)value;
			}
			else
			{
				item.ConqueredOthersCastleCount = null;
			}

			return item;
		}

		public static List<AllianceConquerCounts> Create(this JsonData jsonData, List<AllianceConquerCounts> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
			{
				return null;
			}

			var list = new List<AllianceConquerCounts>();

			for (var i = 0; i < jsonData.Count; i++)
			{
				list.Add(((JsonData)jsonData[i]).Create((AllianceConquerCounts)null));
			}

			return list;
		}

		public static string ToJson(this BookmarkMap item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static JsonData ToJsonData(this BookmarkMap item)
		{
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<BookmarkMap> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		public static BookmarkMap Create(this JsonData jsonData, BookmarkMap dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new BookmarkMap();

			JsonData value;
			// Map coordinates and the id are plain ints, so these keys are not reset when absent,
			// unlike the nullable fields elsewhere.
			if (jsonData.TryGetValue("bookmark_map_id", out value))
			{
				item.BookmarkMapId = (int)value;
			}

			if (jsonData.TryGetValue("bookmark_map_name", out value))
			{
				item.BookmarkMapName = (string)value;
			}

			if (jsonData.TryGetValue("map_x", out value))
			{
				item.MapX = (int)value;
			}

			if (jsonData.TryGetValue("map_y", out value))
			{
				item.MapY = (int)value;
			}

			return item;
		}

		public static List<BookmarkMap> Create(this JsonData jsonData, List<BookmarkMap> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
			{
				return null;
			}

			var list = new List<BookmarkMap>();

			for (var i = 0; i < jsonData.Count; i++)
			{
				list.Add(((JsonData)jsonData[i]).Create((BookmarkMap)null));
			}

			return list;
		}

		public static string ToJson(this CampaignInfo item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static JsonData ToJsonData(this CampaignInfo item)
		{
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<CampaignInfo> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		public static CampaignInfo Create(this JsonData jsonData, CampaignInfo dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new CampaignInfo();

			JsonData value;
			// The date stays as the raw string from the payload; no parsing or time-zone handling
			// happens here.
			if (jsonData.TryGetValue("update_date", out value))
			{
				item.UpdateDate = (string)value;
			}

			return item;
		}

		public static List<CampaignInfo> Create(this JsonData jsonData, List<CampaignInfo> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
			{
				return null;
			}

			var list = new List<CampaignInfo>();

			for (var i = 0; i < jsonData.Count; i++)
			{
				list.Add(((JsonData)jsonData[i]).Create((CampaignInfo)null));
			}

			return list;
		}

		public static string ToJson(this CardAbilityMaster item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static JsonData ToJsonData(this CardAbilityMaster item)
		{
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<CardAbilityMaster> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		public static CardAbilityMaster Create(this JsonData jsonData, CardAbilityMaster dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new CardAbilityMaster();

			JsonData value;
			// Required-looking fields (ids, names, rank) keep their default when missing; only the
			// nullable fields below are reset to null.
			if (jsonData.TryGetValue("ability_id", out value))
			{
				item.AbilityId = (int)value;
			}

			if (jsonData.TryGetValue("ability_name", out value))
			{
				item.AbilityName = (string)value;
			}

			if (jsonData.TryGetValue("ability_rank", out value))
			{
				item.AbilityRank = (int)value;
			}

			if (jsonData.TryGetValue("ability_comment", out value))
			{
				item.AbilityComment = (string)value;
			}

			if (jsonData.TryGetValue("status_key", out value))
			{
				item.StatusKey = (int?)value;
			}
			else
			{
				item.StatusKey = null;
			}

			if (jsonData.TryGetValue("status_value", out value))
			{
				// Integer JSON is converted first to int? and then widened to double?, so 3
				// becomes 3.0, while 1.5 is read directly through the double branch.
				if (value != null && value.IsDouble)
				{
					item.StatusValue = (double?)value;
				}
				else
				{
					item.StatusValue = (double?)(int?)value;
				}
			}
			else
			{
				// When the key is absent, StatusValue becomes null, distinct from a present value
				// of 0.
				item.StatusValue = null;
			}

			return item;
		}

		public static List<CardAbilityMaster> Create(this JsonData jsonData, List<CardAbilityMaster> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
			{
				return null;
			}

			var list = new List<CardAbilityMaster>();

			for (var i = 0; i < jsonData.Count; i++)
			{
				list.Add(((JsonData)jsonData[i]).Create((CardAbilityMaster)null));
			}

			return list;
		}

		public static string ToJson(this CardAndHp item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static JsonData ToJsonData(this CardAndHp item)
		{
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<CardAndHp> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		public static CardAndHp Create(this JsonData jsonData, CardAndHp dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new CardAndHp();

			JsonData value;
			if (jsonData.TryGetValue("card_number", out value))
			{
				// Card number, max HP and current HP are all cast to int without range checks;
				// nothing here enforces that hp stays within max_hp.
				item.CardNumber = (int)value;
			}

			if (jsonData.TryGetValue("max_hp", out value))
			{
				item.MaxHp = (int)value;
			}

			if (jsonData.TryGetValue("hp", out value))
			{
				item.Hp = (int)value;
			}

			return item;
		}

		public static List<CardAndHp> Create(this JsonData jsonData, List<CardAndHp> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
			{
				return null;
			}

			var list = new List<CardAndHp>();

			for (var i = 0; i < jsonData.Count; i++)
			{
				list.Add(((JsonData)jsonData[i]).Create((CardAndHp)null));
			}

			return list;
		}

		public static string ToJson(this CardCharacter item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static JsonData ToJsonData(this CardCharacter item)
		{
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<CardCharacter> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		public static CardCharacter Create(this JsonData jsonData, CardCharacter dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
			{
				return null;
			}

			var item = new CardCharacter();

			JsonData value;
			if (jsonData.TryGetValue("card_number", out value))
			{
				item.CardNumber = (int)value;
			}

			if (jsonData.TryGetValue("card_id", out value))
			{
				item.CardId = (int)value;
			}

			if (jsonData.TryGetValue("morale", out value))
			{
				item.Morale = (int)value;
			}

			if (jsonData.TryGetValue("union_count", out value))
			{
				item.UnionCount = (int)value;
			}

			if (jsonData.TryGetValue("regist_duel", out value))
			{
				// The bool cast expects a JSON boolean; no conversion from 0 or 1 is made here.
				item.RegistDuel = (bool)value;
			}

			if (jsonData.TryGetValue("status", out value))
			{
				// Arrays of numbers are handled by re-serializing the subtree with ToJson and
				// mapping the text into a typed list. For example, [1, 2.5] becomes a List<double>
				// holding 1.0 and 2.5. An absent status key leaves Status untouched, whereas
				// bonus_status below is reset to null.
				if (value != null)
				{
					item.Status = LitJson.Solleren.JsonMapper.ToObject<List<double>>(value.ToJson());
				}
			}

			if (jsonData.TryGetValue("bonus_status", out value))
			{
				if (value != null)
				{
					// List<double?> lets individual entries be null, so an array element that is
					// JSON null maps to a null entry instead of a number.
					item.BonusStatus = LitJson.Solleren.JsonMapper.ToObject<List<double?>>(value.ToJson());
				}
			}
			else
			{
				item.BonusStatus = null;
			}

			if (jsonData.TryGetValue("limit_break_level", out value))
			{
				item.LimitBreakLevel = (int?)value;
			}
			else
			{
				item.LimitBreakLevel = null;
			}

			if (jsonData.TryGetValue("element_resistance", out value))
			{
				if (value != null)
				{
					// Resistances use List<int?>, so each entry may be null; the same
					// re-serialize-then-map step as status is used.
					item.ElementResistance = LitJson.Solleren.JsonMapper.ToObject<List<int?>>(value.ToJson());
				}
			}
			else
			{
				item.ElementResistance = null;
			}

			if (jsonData.TryGetValue("state_resistance", out value))
			{
				if (value != null)
				{
					item.StateResistance = LitJson.Solleren.JsonMapper.ToObject<List<int?>>(value.ToJson());
				}
			}
			else
			{
				item.StateResistance = null;
			}

			if (jsonData.TryGetValue("ability_id", out value))
			{
				// ability_id is a plain int here, although the ability master reads its own
				// ability_id the same way.
				item.AbilityId = (int)value;
			}

			if (jsonData.TryGetValue("troop_count", out value))
			{
				item.TroopCount = (int)value;
			}

			// Recovery timestamps are copied as strings; computing recovery from them is left to
			// other code.
			if (jsonData.TryGetValue("last_recovery_hp_date", out value))
			{
				item.LastRecoveryHpDate = (string)value;
			}

			if (jsonData.TryGetValue("full_recovery_hp_date", out value))
			{
				item.FullRecoveryHpDate = (string)value;
			}

			if (jsonData.TryGetValue("last_recovery_morale_date", out value))
			{
				item.LastRecoveryMoraleDate = (string)value;
			}

			if (jsonData.TryGetValue("full_recovery_morale_date", out value))
			{
				item.FullRecoveryMoraleDate = (string)value;
			}

			if (jsonData.TryGetValue("protect_flg", out value))
			{
				item.ProtectFlg = (bool)value;
			}

			if (jsonData.TryGetValue("skill", out value))
			{
				// Nested skills go to the List<Skill> overload via a typed null, the same dispatch
				// used for the response lists.
				item.Skill = value.Create((List<Skill>)null);
			}

			return item;
		}

		public static List<CardCharacter> Create(this JsonData jsonData, List<CardCharacter> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
			{
				return null;
			}

			var list = new List<CardCharacter>();

			for (var i = 0; i < jsonData.Count; i++)
			{
				// Each array element is converted through the single-object overload above, so all
				// of its per-field rules apply to every card.
				list.Add(((JsonData)jsonData[i]).Create((CardCharacter)null));
			}

			return list;
		}

		public static string ToJson(this CardCharacterMaster item)
		{
			// As with the other ToJson methods, a null reference yields the literal null, and any
			// other instance uses its ToString.
			return item == null ? "null" : item.ToString();
		}

		public static JsonData ToJsonData(this CardCharacterMaster item)
		{
			// ToString output must be valid JSON for this parse to succeed.
			return JsonMapper.ToObject(item.ToString());
		}

		public static JsonData ToJsonData(this IEnumerable<CardCharacterMaster> list)
		{
			// Shares the generic list helper used by every other IEnumerable overload in this
			// class.
			return list.ToJsonData(x => x.ToJsonData());
		}
	}
}
