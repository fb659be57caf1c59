/*
 * Converts RPC data objects (league duels, duel reports, league results, login bonuses, login user
 * info, card lots, map tiles, master versions, match results) to and from
 * LitJson.Solleren.JsonData trees. Serializing parses each object's ToString text back into a
 * JsonData with JsonMapper.ToObject, and list overloads pass a per-item selector to a generic
 * ToJsonData<T> extension. Deserializing goes through Create overloads that C# picks by the static
 * type of an unused dummy argument, so callers pass a typed null. Each object reader looks up
 * fixed snake_case keys, and nested objects and arrays recurse into the matching Create overload.
 * Input of the wrong JSON kind yields null instead of an exception.
 */
using System.Collections.Generic;

namespace FennoRo.RPC
{
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Builds the JsonData by parsing the text from item.ToString(), so the result has exactly
		/// the keys that ToString writes. The item must be non-null because ToString is called on
		/// it directly.
		/// </summary>
		public static LitJson.Solleren.JsonData ToJsonData(this LeagueDuel item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		/// <summary>
		/// Passes each element through the single-item ToJsonData above, using the generic list
		/// helper to build the combined JsonData.
		/// </summary>
		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<LeagueDuel> list)
		{
			return list.ToJsonData<LeagueDuel>(x => x.ToJsonData());
		}

		/// <summary>
		/// The dummy parameter is never read and serves only to pick this overload, as in
		/// jsonData.Create((LeagueDuel)null). Keys that are missing from the input leave the
		/// matching property at whatever the LeagueDuel constructor sets.
		/// </summary>
		public static LeagueDuel Create(this LitJson.Solleren.JsonData jsonData, LeagueDuel dummy)
		{
			// Returns null, without throwing, for a null node and for arrays, strings, numbers and
			// other non-object nodes, so a nested field of the wrong kind turns into a null
			// property.
			if (jsonData == null || !jsonData.IsObject)
				return null;

			// Each braced block below scopes its own tmp variable, which lets every field repeat
			// the same lookup-then-assign pattern with no name clash.
			var dto = new LeagueDuel();
			{
				// An int field is assigned only when its key exists, and the explicit
				// JsonData-to-int conversion operator does the conversion, so the stored JSON
				// value must be of a kind that operator accepts.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("league_id", out tmp)) 
				dto.LeagueId = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("league_title", out tmp)) 
				dto.LeagueTitle = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("league_period", out tmp)) 
				dto.LeaguePeriod = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("team_name", out tmp)) 
				dto.TeamName = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("next_duel_time", out tmp)) 
				dto.NextDuelTime = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("record_win", out tmp)) 
				dto.RecordWin = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("record_lose", out tmp)) 
				dto.RecordLose = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("remain_match_count", out tmp)) 
				dto.RemainMatchCount = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("team_rank", out tmp)) 
				dto.TeamRank = (int)tmp;
			}
			{
				// Recurses into the List<TeamMember> overload. Since Create is an extension method
				// that checks for null, a null tmp produces a null list and not a
				// NullReferenceException.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("team_members", out tmp)) 
				dto.TeamMembers = tmp.Create((List<TeamMember>)null);
			
			}
			{
				// Unlike the fields above, the else branch sets null explicitly, so a missing
				// league_reward gives null even if the constructor has set a default.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("league_reward", out tmp)) 
					dto.LeagueReward = tmp.Create((RewardItem)null);

				else
					dto.LeagueReward = null;
			}
			return dto;
		}

		/// <summary>
		/// Array counterpart of the object reader: null or non-array input returns null, and an
		/// empty JSON array returns an empty list, not null.
		/// </summary>
		public static List<LeagueDuel> Create(this LitJson.Solleren.JsonData jsonData, List<LeagueDuel> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<LeagueDuel> list = new List<LeagueDuel>();
			for(int i =0; i<jsonData.Count; i++)
			{
				// Elements keep their positions; an element that is not a JSON object becomes a
				// null entry, so [{...}, 5] gives a two-item list whose second item is null.
				list.Add(jsonData[i].Create((LeagueDuel)null));
			}
			return list;
		}

		/// <summary>
		/// A null item returns the four-character JSON literal null instead of throwing; any other
		/// item returns its ToString text unchanged.
		/// </summary>
		public static string ToJson(this LeagueDuelReport item)
		{
			return item == null ? "null" : item.ToString();
		}

		/// <summary>
		/// Same parse-from-ToString approach as the other single-item ToJsonData overloads, and it
		/// also needs a non-null item.
		/// </summary>
		public static LitJson.Solleren.JsonData ToJsonData(this LeagueDuelReport item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<LeagueDuelReport> list)
		{
			return list.ToJsonData<LeagueDuelReport>(x => x.ToJsonData());
		}

		/// <summary>
		/// Reads a duel report. Plain string and int fields stay at constructor defaults when their
		/// keys are missing, while league_results and league_reward become null in that case.
		/// </summary>
		public static LeagueDuelReport Create(this LitJson.Solleren.JsonData jsonData, LeagueDuelReport dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new LeagueDuelReport();
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("league_title", out tmp)) 
				dto.LeagueTitle = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("round_number", out tmp)) 
				dto.RoundNumber = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("own_team_name", out tmp)) 
				dto.OwnTeamName = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("opponent_team_name", out tmp)) 
				dto.OpponentTeamName = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("win_count", out tmp)) 
				dto.WinCount = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("lose_count", out tmp)) 
				dto.LoseCount = (int)tmp;
			}
			{
				// Nested array reader; a node that is not an array leaves MatchResults null, since
				// the list overload returns null for it.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("match_results", out tmp)) 
				dto.MatchResults = tmp.Create((List<MatchResult>)null);
			
			}
			{
				// The explicit else gives an absent league_results a null list, not an empty one,
				// so callers must check for null before they iterate.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("league_results", out tmp)) 
					dto.LeagueResults = tmp.Create((List<LeagueResult>)null);

				else
					dto.LeagueResults = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("league_reward", out tmp)) 
					dto.LeagueReward = tmp.Create((RewardItem)null);

				else
					dto.LeagueReward = null;
			}
			return dto;
		}

		public static List<LeagueDuelReport> Create(this LitJson.Solleren.JsonData jsonData, List<LeagueDuelReport> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<LeagueDuelReport> list = new List<LeagueDuelReport>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((LeagueDuelReport)null));
			}
			return list;
		}

		/// <summary>
		/// Null-safe text form for LeagueResult, the type of each element in a report's
		/// league_results array.
		/// </summary>
		public static string ToJson(this LeagueResult item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static LitJson.Solleren.JsonData ToJsonData(this LeagueResult item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<LeagueResult> list)
		{
			return list.ToJsonData<LeagueResult>(x => x.ToJsonData());
		}

		/// <summary>
		/// Smallest reader in this group, with two fields; the typed-null dummy chooses this
		/// overload when the report reader recurses into league_results.
		/// </summary>
		public static LeagueResult Create(this LitJson.Solleren.JsonData jsonData, LeagueResult dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new LeagueResult();
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("opponent_team_name", out tmp)) 
				dto.OpponentTeamName = (string)tmp;
			}
			{
				// The JsonData-to-bool conversion sets IsWin only when is_win is present;
				// otherwise it keeps its constructor value.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("is_win", out tmp)) 
				dto.IsWin = (bool)tmp;
			}
			return dto;
		}

		/// <summary>
		/// Used by the report reader for league_results; each element is read with the single
		/// LeagueResult overload, so non-object elements become null entries.
		/// </summary>
		public static List<LeagueResult> Create(this LitJson.Solleren.JsonData jsonData, List<LeagueResult> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<LeagueResult> list = new List<LeagueResult>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((LeagueResult)null));
			}
			return list;
		}

		/// <summary>
		/// Same null handling as the other ToJson overloads: "null" for a null item, otherwise
		/// ToString.
		/// </summary>
		public static string ToJson(this LoginBonus item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static LitJson.Solleren.JsonData ToJsonData(this LoginBonus item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<LoginBonus> list)
		{
			return list.ToJsonData<LoginBonus>(x => x.ToJsonData());
		}

		/// <summary>
		/// Reads a login bonus. Only period is forced to null when absent; bonus_type, message,
		/// day_count and items keep constructor values.
		/// </summary>
		public static LoginBonus Create(this LitJson.Solleren.JsonData jsonData, LoginBonus dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new LoginBonus();
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("bonus_type", out tmp)) 
				dto.BonusType = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("message", out tmp)) 
				dto.Message = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("day_count", out tmp)) 
				dto.DayCount = (int)tmp;
			}
			{
				// The explicit null in the else branch lets callers treat a null Period as a bonus
				// without a period.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("period", out tmp)) 
					dto.Period = (string)tmp;

				else
					dto.Period = null;
			}
			{
				// Items come from the List<LoginBonusItem> overload further down, which returns
				// null when items is not a JSON array.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("items", out tmp)) 
				dto.Items = tmp.Create((List<LoginBonusItem>)null);
			
			}
			return dto;
		}

		public static List<LoginBonus> Create(this LitJson.Solleren.JsonData jsonData, List<LoginBonus> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<LoginBonus> list = new List<LoginBonus>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((LoginBonus)null));
			}
			return list;
		}

		public static string ToJson(this LoginBonusItem item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static LitJson.Solleren.JsonData ToJsonData(this LoginBonusItem item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<LoginBonusItem> list)
		{
			return list.ToJsonData<LoginBonusItem>(x => x.ToJsonData());
		}

		/// <summary>
		/// Flat reader with three fields; missing keys keep constructor defaults and nothing is
		/// forced to null.
		/// </summary>
		public static LoginBonusItem Create(this LitJson.Solleren.JsonData jsonData, LoginBonusItem dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new LoginBonusItem();
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("item_name", out tmp)) 
				dto.ItemName = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("item_count", out tmp)) 
				dto.ItemCount = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("image_id", out tmp)) 
				dto.ImageId = (int)tmp;
			}
			return dto;
		}

		/// <summary>
		/// Element reader for the items list of a login bonus; an empty array gives an empty list.
		/// </summary>
		public static List<LoginBonusItem> Create(this LitJson.Solleren.JsonData jsonData, List<LoginBonusItem> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<LoginBonusItem> list = new List<LoginBonusItem>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((LoginBonusItem)null));
			}
			return list;
		}

		/// <summary>
		/// Returns the literal "null" for a missing user info, so it can be embedded in larger JSON
		/// text.
		/// </summary>
		public static string ToJson(this LoginUserInfo item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static LitJson.Solleren.JsonData ToJsonData(this LoginUserInfo item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<LoginUserInfo> list)
		{
			return list.ToJsonData<LoginUserInfo>(x => x.ToJsonData());
		}

		/// <summary>
		/// Largest reader here. It fills session, time, points, nested user, alliance, village,
		/// card and unit data, queues and configuration numbers from a single login response
		/// object. Fields with an explicit else branch become null when absent; the rest keep
		/// constructor values.
		/// </summary>
		public static LoginUserInfo Create(this LitJson.Solleren.JsonData jsonData, LoginUserInfo dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new LoginUserInfo();
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("session_id", out tmp)) 
				dto.SessionId = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("server_time", out tmp)) 
				dto.ServerTime = (string)tmp;
			}
			{
				// Nested objects such as user_point are read with their own Create overloads,
				// chosen by the typed-null dummy.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("user_point", out tmp)) 
				dto.UserPoint = tmp.Create((UserPoint)null);
			
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("resource_status", out tmp)) 
				dto.ResourceStatus = tmp.Create((ResourceStatus)null);
			
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("simple_user", out tmp)) 
				dto.SimpleUser = tmp.Create((SimpleUser)null);
			
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("alliance", out tmp)) 
				dto.Alliance = tmp.Create((Alliance)null);
			
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("village", out tmp)) 
				dto.Village = tmp.Create((List<Village>)null);
			
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("card", out tmp)) 
				dto.Card = tmp.Create((List<CardCharacter>)null);
			
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("unit", out tmp)) 
				dto.Unit = tmp.Create((List<Unit>)null);
			
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("max_card_num", out tmp)) 
				dto.MaxCardNum = (int)tmp;
			}
			{
				// Absence gives a null CastleFallEndDate. The string is stored exactly as received
				// and is not parsed as a date here.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("castle_fall_end_date", out tmp)) 
					dto.CastleFallEndDate = (string)tmp;

				else
					dto.CastleFallEndDate = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("is_tutorial", out tmp)) 
				dto.IsTutorial = (bool)tmp;
			}
			{
				// quest and key_quest share the Quest reader, told apart only by the key they are
				// read from.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("quest", out tmp)) 
					dto.Quest = tmp.Create((Quest)null);

				else
					dto.Quest = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("key_quest", out tmp)) 
					dto.KeyQuest = tmp.Create((Quest)null);

				else
					dto.KeyQuest = null;
			}
			{
				// Each queue list is forced to null when its key is missing, so an absent queue
				// and an empty JSON array ([] gives an empty list) stay distinguishable.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("queue_battle", out tmp)) 
					dto.QueueBattle = tmp.Create((List<QueueBattle>)null);

				else
					dto.QueueBattle = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("queue_facility", out tmp)) 
					dto.QueueFacility = tmp.Create((List<QueueFacility>)null);

				else
					dto.QueueFacility = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("queue_territory", out tmp)) 
					dto.QueueTerritory = tmp.Create((List<QueueTerritory>)null);

				else
					dto.QueueTerritory = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("queue_troop", out tmp)) 
					dto.QueueTroop = tmp.Create((List<QueueTroop>)null);

				else
					dto.QueueTroop = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("alliance_level", out tmp)) 
				dto.AllianceLevel = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("union_probability_charge", out tmp)) 
				dto.UnionProbabilityCharge = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("union_skill_cost", out tmp)) 
				dto.UnionSkillCost = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("delete_skill_cost", out tmp)) 
				dto.DeleteSkillCost = (int)tmp;
			}
			{
				// The extra tmp != null test keeps tmp.ToJson() from being called on a null node.
				// The node is written back to JSON text and then mapped by JsonMapper into a
				// List<double>.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("reduce_time_required_train_element", out tmp) && tmp != null) 
				dto.ReduceTimeRequiredTrainElement = LitJson.Solleren.JsonMapper.ToObject<List<double>>(tmp.ToJson());
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("troop_effect_ratio", out tmp)) 
				dto.TroopEffectRatio = tmp.Create((TroopEffectRatio)null);
			
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("login_bonus", out tmp)) 
					dto.LoginBonus = tmp.Create((LoginBonus)null);

				else
					dto.LoginBonus = null;
			}
			{
				// The number can arrive as a double or an integer, so the kind is tested before
				// choosing a conversion.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("required_hp_ratio_for_deck", out tmp)) 
				{if(tmp != null && tmp.IsDouble){
						// A double such as 0.75 is stored unchanged.
						dto.RequiredHpRatioForDeck = (double)tmp;
					}else{
						// An integer JSON value such as 1 goes through the int conversion and is
						// then widened implicitly to the double 1.0 on assignment.
						dto.RequiredHpRatioForDeck = (int)tmp;
					}
				}
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("tile_version", out tmp)) 
				dto.TileVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("is_sold_cp", out tmp)) 
				dto.IsSoldCp = (bool)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("charge_status", out tmp)) 
					dto.ChargeStatus = tmp.Create((List<ChargeStatus>)null);

				else
					dto.ChargeStatus = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("addcost_status", out tmp)) 
					dto.AddcostStatus = tmp.Create((List<ChargeStatus>)null);

				else
					dto.AddcostStatus = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("notification", out tmp)) 
				dto.Notification = tmp.Create((NewInfoNotification)null);
			
			}
			{
				// The nullable int conversion is used when the key exists; absence gives null, so
				// a missing message_id_s can be told apart from 0.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("message_id_s", out tmp)) 
					dto.MessageIdS = (int?)tmp;

				else
					dto.MessageIdS = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("message_reload_time", out tmp)) 
				dto.MessageReloadTime = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("dispatch_cancellation_limit_time", out tmp)) 
				dto.DispatchCancellationLimitTime = (int)tmp;
			}
			{
				// Same nullable pattern as message_id_s: a missing travel_time_ratio_of_troops
				// gives null, not 0.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("travel_time_ratio_of_troops", out tmp)) 
					dto.TravelTimeRatioOfTroops = (int?)tmp;

				else
					dto.TravelTimeRatioOfTroops = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("beginner_protected_date", out tmp)) 
					dto.BeginnerProtectedDate = (string)tmp;

				else
					dto.BeginnerProtectedDate = null;
			}
			{
				// A missing limitedtime_duel_status gives null, kept apart from any numeric status
				// value.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("limitedtime_duel_status", out tmp)) 
					dto.LimitedtimeDuelStatus = (int?)tmp;

				else
					dto.LimitedtimeDuelStatus = null;
			}
			return dto;
		}

		/// <summary>
		/// Array form of the login user reader, with the same rules: null for non-arrays, null
		/// entries for non-object elements.
		/// </summary>
		public static List<LoginUserInfo> Create(this LitJson.Solleren.JsonData jsonData, List<LoginUserInfo> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<LoginUserInfo> list = new List<LoginUserInfo>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((LoginUserInfo)null));
			}
			return list;
		}

		/// <summary>
		/// Null-safe text form of a card lot master entry.
		/// </summary>
		public static string ToJson(this LotCardMaster item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static LitJson.Solleren.JsonData ToJsonData(this LotCardMaster item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<LotCardMaster> list)
		{
			return list.ToJsonData<LotCardMaster>(x => x.ToJsonData());
		}

		/// <summary>
		/// Reads a card lot entry: hightlight is a nullable bool that becomes null when absent, and
		/// card_number is read as an int.
		/// </summary>
		public static LotCardMaster Create(this LitJson.Solleren.JsonData jsonData, LotCardMaster dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new LotCardMaster();
			{
				// The key is spelled hightlight, matching the property name, so input using
				// another spelling leaves Hightlight null.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("hightlight", out tmp)) 
					dto.Hightlight = (bool?)tmp;

				else
					dto.Hightlight = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("card_number", out tmp)) 
				dto.CardNumber = (int)tmp;
			}
			return dto;
		}

		public static List<LotCardMaster> Create(this LitJson.Solleren.JsonData jsonData, List<LotCardMaster> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<LotCardMaster> list = new List<LotCardMaster>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((LotCardMaster)null));
			}
			return list;
		}

		/// <summary>
		/// Null-safe text form of a map tile.
		/// </summary>
		public static string ToJson(this MapTile item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static LitJson.Solleren.JsonData ToJsonData(this MapTile item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<MapTile> list)
		{
			return list.ToJsonData<MapTile>(x => x.ToJsonData());
		}

		/// <summary>
		/// Reads a map tile's x/y coordinates, pattern id, an optional relation type and an
		/// optional village summary.
		/// </summary>
		public static MapTile Create(this LitJson.Solleren.JsonData jsonData, MapTile dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new MapTile();
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("map_tile_x", out tmp)) 
				dto.MapTileX = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("map_tile_y", out tmp)) 
				dto.MapTileY = (int)tmp;
			}
			{
				// RelationType is nullable, so a tile without relation_type gets null, not a
				// numeric default.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("relation_type", out tmp)) 
					dto.RelationType = (int?)tmp;

				else
					dto.RelationType = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("panel_pattern_id", out tmp)) 
				dto.PanelPatternId = (int)tmp;
			}
			{
				// Recurses into the SimpleVillage reader; a tile without a village key gets a null
				// Village.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("village", out tmp)) 
					dto.Village = tmp.Create((SimpleVillage)null);

				else
					dto.Village = null;
			}
			return dto;
		}

		public static List<MapTile> Create(this LitJson.Solleren.JsonData jsonData, List<MapTile> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<MapTile> list = new List<MapTile>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((MapTile)null));
			}
			return list;
		}

		/// <summary>
		/// Null-safe text form of a map tile master entry.
		/// </summary>
		public static string ToJson(this MapTileMaster item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static LitJson.Solleren.JsonData ToJsonData(this MapTileMaster item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<MapTileMaster> list)
		{
			return list.ToJsonData<MapTileMaster>(x => x.ToJsonData());
		}

		/// <summary>
		/// Reads static tile data. The three per-period yields, material panels and enemy card
		/// number are optional and become null when absent; ids and panel counts are ints.
		/// </summary>
		public static MapTileMaster Create(this LitJson.Solleren.JsonData jsonData, MapTileMaster dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new MapTileMaster();
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("map_tile_info_id", out tmp)) 
				dto.MapTileInfoId = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("panel_pattern_id", out tmp)) 
				dto.PanelPatternId = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("panel_count", out tmp)) 
				dto.PanelCount = (int)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("expand_panel_count", out tmp)) 
				dto.ExpandPanelCount = (int)tmp;
			}
			{
				// hour_money, hour_mana and day_crystal use the same nullable pattern, so a tile
				// with no yield of one kind gets null instead of 0.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("hour_money", out tmp)) 
					dto.HourMoney = (int?)tmp;

				else
					dto.HourMoney = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("hour_mana", out tmp)) 
					dto.HourMana = (int?)tmp;

				else
					dto.HourMana = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("day_crystal", out tmp)) 
					dto.DayCrystal = (int?)tmp;

				else
					dto.DayCrystal = null;
			}
			{
				// Material panels come from the List<MaterialPanel> overload; absence gives null,
				// not an empty list.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("material_panel", out tmp)) 
					dto.MaterialPanel = tmp.Create((List<MaterialPanel>)null);

				else
					dto.MaterialPanel = null;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("enemy_card_number", out tmp)) 
					dto.EnemyCardNumber = (int?)tmp;

				else
					dto.EnemyCardNumber = null;
			}
			return dto;
		}

		public static List<MapTileMaster> Create(this LitJson.Solleren.JsonData jsonData, List<MapTileMaster> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<MapTileMaster> list = new List<MapTileMaster>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((MapTileMaster)null));
			}
			return list;
		}

		/// <summary>
		/// Null-safe text form of the master version record.
		/// </summary>
		public static string ToJson(this MasterVersion item)
		{
			return item == null ? "null" : item.ToString();
		}

		public static LitJson.Solleren.JsonData ToJsonData(this MasterVersion item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<MasterVersion> list)
		{
			return list.ToJsonData<MasterVersion>(x => x.ToJsonData());
		}

		/// <summary>
		/// Reads one version string per master data set; missing keys leave the matching property
		/// at its constructor value.
		/// </summary>
		public static MasterVersion Create(this LitJson.Solleren.JsonData jsonData, MasterVersion dummy)
		{
			if (jsonData == null || !jsonData.IsObject)
				return null;

			var dto = new MasterVersion();
			{
				// Version values are kept as the received strings, with no numeric parsing or
				// comparison in this method.
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("card_version", out tmp)) 
				dto.CardVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("card_ability_version", out tmp)) 
				dto.CardAbilityVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("lot_card_version", out tmp)) 
				dto.LotCardVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("facility_version", out tmp)) 
				dto.FacilityVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("map_tile_version", out tmp)) 
				dto.MapTileVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("skill_version", out tmp)) 
				dto.SkillVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("charge_item_version", out tmp)) 
				dto.ChargeItemVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("unit_unlock_version", out tmp)) 
				dto.UnitUnlockVersion = (string)tmp;
			}
			{
				LitJson.Solleren.JsonData tmp; if(jsonData.TryGetValue("small_masters_version", out tmp)) 
				dto.SmallMastersVersion = (string)tmp;
			}
			return dto;
		}

		/// <summary>
		/// Array form of the master version reader, following the same null and element rules as
		/// the other list readers.
		/// </summary>
		public static List<MasterVersion> Create(this LitJson.Solleren.JsonData jsonData, List<MasterVersion> dummy)
		{
			if (jsonData == null || !jsonData.IsArray)
				return null;

			List<MasterVersion> list = new List<MasterVersion>();
			for(int i =0; i<jsonData.Count; i++)
			{
				list.Add(jsonData[i].Create((MasterVersion)null));
			}
			return list;
		}

		/// <summary>
		/// Returns "null" for a null match result, otherwise its ToString text.
		/// </summary>
		public static string ToJson(this MatchResult item)
		{
			return item == null ? "null" : item.ToString();
		}

		/// <summary>
		/// Parses the ToString text into a JsonData; like the other ToJsonData overloads it needs a
		/// non-null item.
		/// </summary>
		public static LitJson.Solleren.JsonData ToJsonData(this MatchResult item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}

		/// <summary>
		/// Converts a sequence of match results by running each through the single-item ToJsonData
		/// overload via the generic list helper.
		/// </summary>
		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<MatchResult> list)
		{
			return list.ToJsonData<MatchResult>(x => x.ToJsonData());
		}
	}
}
