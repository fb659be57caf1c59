/*
 * Converts parsed JSON trees into typed RPC response objects and turns those objects back into
 * text, using a pair of static extension methods for most response types. Each Create overload
 * takes a JsonData node and a typed dummy argument whose value is never read and whose only job is
 * to select the overload. It returns null for a null or non-object node. Otherwise it reads
 * snake_case keys through GetValueOrDefault and fills the matching properties in one object
 * initializer, with explicit casts for scalars, further Create overloads for nested objects and
 * lists, and JsonMapper for a few primitive lists. The methods keep no shared state, so they can
 * be called in any order.
 */
namespace FennoRo.RPC
{
    public static partial class JsonExtensions
    {
        /// <summary>
        /// The dummy parameter is never read; only its static type chooses this overload, which is
        /// why every nested call below passes a typed null such as (QueueBattle)null. The two flags
        /// are kept as ints rather than bools, so {"can_dispatch_flg":1,"can_reinforce_flg":0}
        /// yields CanDispatchFlg 1 and CanReinforceFlg 0, and any comparison against them must use
        /// integers.
        /// </summary>
        public static GetUnitTroopStatusResponse Create(this LitJson.Solleren.JsonData jsonData, 
            GetUnitTroopStatusResponse dummy)
        {
            // The null test runs first, so IsObject is never read on a null reference. An array,
            // string, number or boolean node also fails IsObject and produces null instead of a
            // half-filled response.
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            // Object initializer assignments run in textual order. If a cast or nested Create
            // throws partway through, the exception propagates and no partially built response
            // escapes. Because of this, reordering or adding entries changes only which failure
            // surfaces first.
            return new GetUnitTroopStatusResponse
            {
                UnitTroopStatus = jsonData.GetValueOrDefault("unit_troop_status").Create((System.Collections.Generic.List<UnitTroopStatus>)null),
                CanDispatchFlg = (int)jsonData.GetValueOrDefault("can_dispatch_flg"),
                CanReinforceFlg = (int)jsonData.GetValueOrDefault("can_reinforce_flg"),
                TroopAllianceMemberMessage = (string)jsonData.GetValueOrDefault("troop_alliance_member_message")
            };
        }

        /// <summary>
        /// The text comes from the response type's own ToString, not from a serializer in this
        /// class. A null item yields the four-character string null, matching JSON's null literal,
        /// so callers that log or embed the result never receive a null reference.
        /// </summary>
        public static string ToJson(this CancelQueueBattleResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// The "queue" key is parsed as a QueueBattle here. The same key name maps to QueueTroop,
        /// QueueFacility, QueueTerritory or a DelayQueue list in other responses, so the typed null
        /// argument, not the key, decides which parser runs.
        /// </summary>
        public static CancelQueueBattleResponse Create(this LitJson.Solleren.JsonData jsonData, CancelQueueBattleResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new CancelQueueBattleResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                Queue = jsonData.GetValueOrDefault("queue").Create((QueueBattle)null)
            };
        }

        public static string ToJson(this TrainTroopResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Mirrors the battle-queue cancel response in shape, with the queue read as a QueueTroop.
        /// Swapping the typed null would silently send the node to a different Create overload.
        /// </summary>
        public static TrainTroopResponse Create(this LitJson.Solleren.JsonData jsonData, TrainTroopResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new TrainTroopResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                Queue = jsonData.GetValueOrDefault("queue").Create((QueueTroop)null)
            };
        }

        public static string ToJson(this CancelTrainTroopResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Unlike the train response, the cancel response carries resource_status instead of a
        /// queue. The caller therefore receives the updated ResourceStatus rather than queue state.
        /// </summary>
        public static CancelTrainTroopResponse Create(this LitJson.Solleren.JsonData jsonData, CancelTrainTroopResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new CancelTrainTroopResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                ResourceStatus = jsonData.GetValueOrDefault("resource_status").Create((ResourceStatus)null)
            };
        }

        public static string ToJson(this GetCardCharacterResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Here "card" is read as a List&lt;CardCharacter&gt;. The union, draw and single-card
        /// responses read the same key as one CardCharacter, so the expected JSON shape (array
        /// versus object) depends on which response is being built.
        /// </summary>
        public static GetCardCharacterResponse Create(this LitJson.Solleren.JsonData jsonData, GetCardCharacterResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetCardCharacterResponse
            {
                Card = jsonData.GetValueOrDefault("card").Create((System.Collections.Generic.List<CardCharacter>)null)
            };
        }

        public static string ToJson(this SellCardCharacterResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Two nested values are read: user_point as a UserPoint and resource as a ResourceSet.
        /// ResourceSet is a different type from the ResourceStatus that cancel and build responses
        /// read from resource_status, even though both carry resource data.
        /// </summary>
        public static SellCardCharacterResponse Create(this LitJson.Solleren.JsonData jsonData, SellCardCharacterResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new SellCardCharacterResponse
            {
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null),
                Resource = jsonData.GetValueOrDefault("resource").Create((ResourceSet)null)
            };
        }

        public static string ToJson(this ProtectCardCharacterResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// No fields are read, yet the object check still applies. A null or non-object payload
        /// returns null, while any JSON object, even {}, yields a fresh empty response.
        /// </summary>
        public static ProtectCardCharacterResponse Create(this LitJson.Solleren.JsonData jsonData, ProtectCardCharacterResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new ProtectCardCharacterResponse();
        }

        public static string ToJson(this ReserveSkillStockResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// This response uses the plural key "cards" for its card list, unlike the "card" key of
        /// the card listing and unit responses. Both are parsed as List&lt;CardCharacter&gt;.
        /// </summary>
        public static ReserveSkillStockResponse Create(this LitJson.Solleren.JsonData jsonData, ReserveSkillStockResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new ReserveSkillStockResponse
            {
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null),
                Cards = jsonData.GetValueOrDefault("cards").Create((System.Collections.Generic.List<CardCharacter>)null)
            };
        }

        public static string ToJson(this UnionAddSkillStockResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Reads only the plural "cards" list. The other skill-stock responses also return
        /// user_point, but this one does not.
        /// </summary>
        public static UnionAddSkillStockResponse Create(this LitJson.Solleren.JsonData jsonData, UnionAddSkillStockResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new UnionAddSkillStockResponse
            {
                Cards = jsonData.GetValueOrDefault("cards").Create((System.Collections.Generic.List<CardCharacter>)null)
            };
        }

        public static string ToJson(this GetSkillStockResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// The skill_stock array is passed whole to the List&lt;SkillStock&gt; overload.
        /// Element-level parsing happens there, not here.
        /// </summary>
        public static GetSkillStockResponse Create(this LitJson.Solleren.JsonData jsonData, GetSkillStockResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetSkillStockResponse
            {
                SkillStock = jsonData.GetValueOrDefault("skill_stock").Create((System.Collections.Generic.List<SkillStock>)null)
            };
        }

        public static string ToJson(this CheckSkillStockResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Combines the three kinds of field handled in this class: a nested Skill object, a string
        /// warning message, and an int stock quantity. Here "skill" is a single Skill, while the
        /// odds response reads the same key as a List&lt;AddSkill&gt;.
        /// </summary>
        public static CheckSkillStockResponse Create(this LitJson.Solleren.JsonData jsonData, CheckSkillStockResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new CheckSkillStockResponse
            {
                Skill = jsonData.GetValueOrDefault("skill").Create((Skill)null),
                WarningMessage = (string)jsonData.GetValueOrDefault("warning_message"),
                StockQuantity = (int)jsonData.GetValueOrDefault("stock_quantity")
            };
        }

        public static string ToJson(this DeleteSkillResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Builds an empty response for any JSON object. Null marks only a null or non-object
        /// payload.
        /// </summary>
        public static DeleteSkillResponse Create(this LitJson.Solleren.JsonData jsonData, DeleteSkillResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new DeleteSkillResponse();
        }

        public static string ToJson(this BuildFacilityResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Fills the widest queue-style response: the action type, the facility queue, resource
        /// status and user points. These come from four independent keys, and each nested node goes
        /// to its own overload.
        /// </summary>
        public static BuildFacilityResponse Create(this LitJson.Solleren.JsonData jsonData, BuildFacilityResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new BuildFacilityResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                Queue = jsonData.GetValueOrDefault("queue").Create((QueueFacility)null),
                ResourceStatus = jsonData.GetValueOrDefault("resource_status").Create((ResourceStatus)null),
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null)
            };
        }

        public static string ToJson(this RemoveFacilityResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Uses the same QueueFacility parser as the build response. Remove and build results
        /// therefore have identical queue shapes.
        /// </summary>
        public static RemoveFacilityResponse Create(this LitJson.Solleren.JsonData jsonData, RemoveFacilityResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new RemoveFacilityResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                Queue = jsonData.GetValueOrDefault("queue").Create((QueueFacility)null)
            };
        }

        public static string ToJson(this CancelQueueFacilityResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Like the other cancel responses, this returns action_type plus resource_status instead
        /// of a queue.
        /// </summary>
        public static CancelQueueFacilityResponse Create(this LitJson.Solleren.JsonData jsonData, CancelQueueFacilityResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new CancelQueueFacilityResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                ResourceStatus = jsonData.GetValueOrDefault("resource_status").Create((ResourceStatus)null)
            };
        }

        public static string ToJson(this ReturnTroopsNowResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Returns the affected Unit together with user points. Both are nested objects parsed by
        /// their own overloads.
        /// </summary>
        public static ReturnTroopsNowResponse Create(this LitJson.Solleren.JsonData jsonData, ReturnTroopsNowResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new ReturnTroopsNowResponse
            {
                Unit = jsonData.GetValueOrDefault("unit").Create((Unit)null),
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null)
            };
        }

        public static string ToJson(this FinishConstructionNowResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// The whole login_user_info object is parsed into a LoginUserInfo. The same field appears
        /// in the synchronize and purchase responses.
        /// </summary>
        public static FinishConstructionNowResponse Create(this LitJson.Solleren.JsonData jsonData, FinishConstructionNowResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new FinishConstructionNowResponse
            {
                LoginUserInfo = jsonData.GetValueOrDefault("login_user_info").Create((LoginUserInfo)null)
            };
        }

        public static string ToJson(this CheckNewInfoResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Aggregates five nested values in one response. dungeon_queues is read as
        /// List&lt;QueueBattle&gt;, the same element type used by the dungeon listing and
        /// time-reduction responses.
        /// </summary>
        public static CheckNewInfoResponse Create(this LitJson.Solleren.JsonData jsonData, CheckNewInfoResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new CheckNewInfoResponse
            {
                Notification = jsonData.GetValueOrDefault("notification").Create((NewInfoNotification)null),
                ResourceStatus = jsonData.GetValueOrDefault("resource_status").Create((ResourceStatus)null),
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null),
                AllianceConquerInfo = jsonData.GetValueOrDefault("alliance_conquer_info").Create((AllianceConquerCounts)null),
                DungeonQueues = jsonData.GetValueOrDefault("dungeon_queues").Create((System.Collections.Generic.List<QueueBattle>)null)
            };
        }

        public static string ToJson(this CheckOneLineMessageResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static CheckOneLineMessageResponse Create(this LitJson.Solleren.JsonData jsonData, CheckOneLineMessageResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new CheckOneLineMessageResponse
            {
                MessageIdS = (int?)jsonData.GetValueOrDefault("message_id_s"),
                ReloadTime = (int)jsonData.GetValueOrDefault("reload_time")
            };
        }

        public static string ToJson(this GetOneLineMessagesResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// messages goes to the OneLineMessage list overload. reload_time is cast to a non-nullable
        /// int, as in the check response.
        /// </summary>
        public static GetOneLineMessagesResponse Create(this LitJson.Solleren.JsonData jsonData, GetOneLineMessagesResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetOneLineMessagesResponse
            {
                Messages = jsonData.GetValueOrDefault("messages").Create((System.Collections.Generic.List<OneLineMessage>)null),
                ReloadTime = (int)jsonData.GetValueOrDefault("reload_time")
            };
        }

        public static string ToJson(this GetUserPrefsResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static GetUserPrefsResponse Create(this LitJson.Solleren.JsonData jsonData, GetUserPrefsResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetUserPrefsResponse
            {
                Data = (string)jsonData.GetValueOrDefault("data")
            };
        }

        public static string ToJson(this SetUserPrefsResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Builds an empty response for any JSON object. There is no echo of the saved preferences
        /// to read.
        /// </summary>
        public static SetUserPrefsResponse Create(this LitJson.Solleren.JsonData jsonData, SetUserPrefsResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new SetUserPrefsResponse();
        }

        public static string ToJson(this GetMapResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// map_tile is passed whole to the List&lt;MapTile&gt; overload. The response holds nothing
        /// else.
        /// </summary>
        public static GetMapResponse Create(this LitJson.Solleren.JsonData jsonData, GetMapResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetMapResponse
            {
                MapTile = jsonData.GetValueOrDefault("map_tile").Create((System.Collections.Generic.List<MapTile>)null)
            };
        }

        public static string ToJson(this GetMapOutlineResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// map_tile_info_id is stored as a string, not a number. Numeric IDs sent by the server
        /// must still pass the string cast.
        /// </summary>
        public static GetMapOutlineResponse Create(this LitJson.Solleren.JsonData jsonData, GetMapOutlineResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetMapOutlineResponse
            {
                MapTileInfoId = (string)jsonData.GetValueOrDefault("map_tile_info_id")
            };
        }

        public static string ToJson(this SetBookmarkMapResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Here bookmark_map is read as one BookmarkMap object. The get response below reads the
        /// identical key as a list.
        /// </summary>
        public static SetBookmarkMapResponse Create(this LitJson.Solleren.JsonData jsonData, SetBookmarkMapResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new SetBookmarkMapResponse
            {
                BookmarkMap = jsonData.GetValueOrDefault("bookmark_map").Create((BookmarkMap)null)
            };
        }

        public static string ToJson(this GetBookmarkMapResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// The same bookmark_map key is read as a List&lt;BookmarkMap&gt;. The expected JSON is an
        /// array here and an object in the set response.
        /// </summary>
        public static GetBookmarkMapResponse Create(this LitJson.Solleren.JsonData jsonData, GetBookmarkMapResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetBookmarkMapResponse
            {
                BookmarkMap = jsonData.GetValueOrDefault("bookmark_map").Create((System.Collections.Generic.List<BookmarkMap>)null)
            };
        }

        public static string ToJson(this DeleteBookmarkMapResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Only the deleted bookmark's id comes back, cast to int.
        /// </summary>
        public static DeleteBookmarkMapResponse Create(this LitJson.Solleren.JsonData jsonData, DeleteBookmarkMapResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new DeleteBookmarkMapResponse
            {
                BookmarkMapId = (int)jsonData.GetValueOrDefault("bookmark_map_id")
            };
        }

        public static string ToJson(this GetDelayQueueResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// In this response "queue" holds a List&lt;DelayQueue&gt; rather than a single queue
        /// object. ReloadTime is int? here, unlike the int reload_time of the one-line message
        /// responses.
        /// </summary>
        public static GetDelayQueueResponse Create(this LitJson.Solleren.JsonData jsonData, GetDelayQueueResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetDelayQueueResponse
            {
                Queue = jsonData.GetValueOrDefault("queue").Create((System.Collections.Generic.List<DelayQueue>)null),
                ReloadTime = (int?)jsonData.GetValueOrDefault("reload_time")
            };
        }

        public static string ToJson(this UnionLevelUpResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// The card is a single CardCharacter. ResultType and AllianceLevel are ints, HelpMessage
        /// is a string, and resource is a ResourceSet. Apart from alliance_level, the keys match
        /// the add-skill response.
        /// </summary>
        public static UnionLevelUpResponse Create(this LitJson.Solleren.JsonData jsonData, UnionLevelUpResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new UnionLevelUpResponse
            {
                Card = jsonData.GetValueOrDefault("card").Create((CardCharacter)null),
                ResultType = (int)jsonData.GetValueOrDefault("result_type"),
                HelpMessage = (string)jsonData.GetValueOrDefault("help_message"),
                AllianceLevel = (int)jsonData.GetValueOrDefault("alliance_level"),
                Resource = jsonData.GetValueOrDefault("resource").Create((ResourceSet)null)
            };
        }

        public static string ToJson(this UnionAddSkillResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Same keys as the level-up response minus alliance_level. The two can share caller-side
        /// handling of card, result type, help message and resources.
        /// </summary>
        public static UnionAddSkillResponse Create(this LitJson.Solleren.JsonData jsonData, UnionAddSkillResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new UnionAddSkillResponse
            {
                Card = jsonData.GetValueOrDefault("card").Create((CardCharacter)null),
                ResultType = (int)jsonData.GetValueOrDefault("result_type"),
                HelpMessage = (string)jsonData.GetValueOrDefault("help_message"),
                Resource = jsonData.GetValueOrDefault("resource").Create((ResourceSet)null)
            };
        }

        public static string ToJson(this GetOddsAddSkillResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// skill is read as a List&lt;AddSkill&gt;. The same key means a single Skill in the stock
        /// check response.
        /// </summary>
        public static GetOddsAddSkillResponse Create(this LitJson.Solleren.JsonData jsonData, GetOddsAddSkillResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetOddsAddSkillResponse
            {
                Skill = jsonData.GetValueOrDefault("skill").Create((System.Collections.Generic.List<AddSkill>)null)
            };
        }

        public static string ToJson(this SetUnitCardCharacterResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Returns the unit's cards as a list under the singular key "card".
        /// </summary>
        public static SetUnitCardCharacterResponse Create(this LitJson.Solleren.JsonData jsonData, SetUnitCardCharacterResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new SetUnitCardCharacterResponse
            {
                Card = jsonData.GetValueOrDefault("card").Create((System.Collections.Generic.List<CardCharacter>)null)
            };
        }

        public static string ToJson(this TerritoryToVillageResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// One of four territory responses with identical shape: action_type plus a QueueTerritory
        /// under "queue". Level-up, remove and village-to-territory follow the same pattern.
        /// </summary>
        public static TerritoryToVillageResponse Create(this LitJson.Solleren.JsonData jsonData, TerritoryToVillageResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new TerritoryToVillageResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                Queue = jsonData.GetValueOrDefault("queue").Create((QueueTerritory)null)
            };
        }

        public static string ToJson(this LevelUpTerritoryResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Same action_type and QueueTerritory pairing as the other territory actions.
        /// </summary>
        public static LevelUpTerritoryResponse Create(this LitJson.Solleren.JsonData jsonData, LevelUpTerritoryResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new LevelUpTerritoryResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                Queue = jsonData.GetValueOrDefault("queue").Create((QueueTerritory)null)
            };
        }

        public static string ToJson(this RemoveTerritoryResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Same action_type and QueueTerritory pairing as the other territory actions.
        /// </summary>
        public static RemoveTerritoryResponse Create(this LitJson.Solleren.JsonData jsonData, RemoveTerritoryResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new RemoveTerritoryResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                Queue = jsonData.GetValueOrDefault("queue").Create((QueueTerritory)null)
            };
        }

        public static string ToJson(this VillageToTerritoryResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Same action_type and QueueTerritory pairing as the other territory actions.
        /// </summary>
        public static VillageToTerritoryResponse Create(this LitJson.Solleren.JsonData jsonData, VillageToTerritoryResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new VillageToTerritoryResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                Queue = jsonData.GetValueOrDefault("queue").Create((QueueTerritory)null)
            };
        }

        public static string ToJson(this CancelQueueTerritoryResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Like the facility and troop cancels, this returns resource_status instead of a queue.
        /// </summary>
        public static CancelQueueTerritoryResponse Create(this LitJson.Solleren.JsonData jsonData, CancelQueueTerritoryResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new CancelQueueTerritoryResponse
            {
                ActionType = (int)jsonData.GetValueOrDefault("action_type"),
                ResourceStatus = jsonData.GetValueOrDefault("resource_status").Create((ResourceStatus)null)
            };
        }

        public static string ToJson(this GetDungeonResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Reads three lists, two ints and a string. HuntingUnitNum and HuntingUnitMaxNum come from
        /// separate keys, and nothing here checks one against the other.
        /// </summary>
        public static GetDungeonResponse Create(this LitJson.Solleren.JsonData jsonData, GetDungeonResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetDungeonResponse
            {
                Dungeon = jsonData.GetValueOrDefault("dungeon").Create((System.Collections.Generic.List<Dungeon>)null),
                HuntingUnitMaxNum = (int)jsonData.GetValueOrDefault("hunting_unit_max_num"),
                HuntingUnitNum = (int)jsonData.GetValueOrDefault("hunting_unit_num"),
                Message = (string)jsonData.GetValueOrDefault("message"),
                Results = jsonData.GetValueOrDefault("results").Create((System.Collections.Generic.List<DungeonReport>)null),
                DungeonQueues = jsonData.GetValueOrDefault("dungeon_queues").Create((System.Collections.Generic.List<QueueBattle>)null)
            };
        }

        public static string ToJson(this SeeDungeonReportResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Builds an empty response for any JSON object, with no report fields read.
        /// </summary>
        public static SeeDungeonReportResponse Create(this LitJson.Solleren.JsonData jsonData, SeeDungeonReportResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new SeeDungeonReportResponse();
        }

        public static string ToJson(this HuntDungeonResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Uses the singular key dungeon_queue and a single QueueBattle. The listing and
        /// time-reduction responses use the plural dungeon_queues list.
        /// </summary>
        public static HuntDungeonResponse Create(this LitJson.Solleren.JsonData jsonData, HuntDungeonResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new HuntDungeonResponse
            {
                DungeonQueue = jsonData.GetValueOrDefault("dungeon_queue").Create((QueueBattle)null)
            };
        }

        public static string ToJson(this ReduceTimeDungeonHuntResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Returns the refreshed dungeon queue list together with user points.
        /// </summary>
        public static ReduceTimeDungeonHuntResponse Create(this LitJson.Solleren.JsonData jsonData, ReduceTimeDungeonHuntResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new ReduceTimeDungeonHuntResponse
            {
                DungeonQueues = jsonData.GetValueOrDefault("dungeon_queues").Create((System.Collections.Generic.List<QueueBattle>)null),
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null)
            };
        }

        public static string ToJson(this GetDuelResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static GetDuelResponse Create(this LitJson.Solleren.JsonData jsonData, GetDuelResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            // The largest response here, with twenty properties. card_id and notification_message
            // skip GetValueOrDefault: when the key exists, its subtree is serialized back to JSON
            // text and re-read by JsonMapper, so [3,7] becomes a two-element List<int?>; when the
            // key is absent, the property stays null. The time fields are kept as unparsed
            // strings, and RewardGrade and MaxRarity are int? while the other numbers are int.
            return new GetDuelResponse
            {
                Grade = (int)jsonData.GetValueOrDefault("grade"),
                Point = (int)jsonData.GetValueOrDefault("point"),
                Rank = (int)jsonData.GetValueOrDefault("rank"),
                RewardGrade = (int?)jsonData.GetValueOrDefault("reward_grade"),
                Reward = jsonData.GetValueOrDefault("reward").Create((System.Collections.Generic.List<RewardItem>)null),
                Message = (string)jsonData.GetValueOrDefault("message"),
                RecordWin = (int)jsonData.GetValueOrDefault("record_win"),
                RecordLose = (int)jsonData.GetValueOrDefault("record_lose"),
                NextDuelTime = (string)jsonData.GetValueOrDefault("next_duel_time"),
                CardId = (jsonData.ContainsKey("card_id") ? LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int?>>(jsonData["card_id"].ToJson()) : null),
                CanEntry = (bool)jsonData.GetValueOrDefault("can_entry"),
                LeagueDuelVisible = (bool)jsonData.GetValueOrDefault("league_duel_visible"),
                LeagueDuel = jsonData.GetValueOrDefault("league_duel").Create((LeagueDuel)null),
                PermitDissolveTime = (string)jsonData.GetValueOrDefault("permit_dissolve_time"),
                LimitDissolveTime = (string)jsonData.GetValueOrDefault("limit_dissolve_time"),
                MaxCost = (int)jsonData.GetValueOrDefault("max_cost"),
                MaxRarity = (int?)jsonData.GetValueOrDefault("max_rarity"),
                NotificationMessage = (jsonData.ContainsKey("notification_message") ? LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<string>>(jsonData["notification_message"].ToJson()) : null),
                DuelReport = jsonData.GetValueOrDefault("duel_report").Create((System.Collections.Generic.List<DuelReport>)null),
                IsLimitedtimeDuelNoticePageConfirmed = (bool)jsonData.GetValueOrDefault("is_limitedtime_duel_notice_page_confirmed")
            };
        }

        public static string ToJson(this RegisterDuelResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static RegisterDuelResponse Create(this LitJson.Solleren.JsonData jsonData, RegisterDuelResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            // registered is read with a bool cast, so the value must be a JSON boolean to convert.
            return new RegisterDuelResponse
            {
                Message = (string)jsonData.GetValueOrDefault("message"),
                Registered = (bool)jsonData.GetValueOrDefault("registered")
            };
        }

        public static string ToJson(this DissolveDuelResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Builds an empty response for any JSON object, with no fields read.
        /// </summary>
        public static DissolveDuelResponse Create(this LitJson.Solleren.JsonData jsonData, DissolveDuelResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new DissolveDuelResponse();
        }

        public static string ToJson(this AcquireRewardResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Builds an empty response for any JSON object, with no fields read.
        /// </summary>
        public static AcquireRewardResponse Create(this LitJson.Solleren.JsonData jsonData, AcquireRewardResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new AcquireRewardResponse();
        }

        public static string ToJson(this SaveReceiptResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static SaveReceiptResponse Create(this LitJson.Solleren.JsonData jsonData, SaveReceiptResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            // save_state is an int, and the completed user and world names are plain strings.
            return new SaveReceiptResponse
            {
                SaveState = (int)jsonData.GetValueOrDefault("save_state"),
                CompletedUserName = (string)jsonData.GetValueOrDefault("completed_user_name"),
                CompletedWorldName = (string)jsonData.GetValueOrDefault("completed_world_name")
            };
        }

        public static string ToJson(this ChargeCPResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Returns only the updated user points.
        /// </summary>
        public static ChargeCPResponse Create(this LitJson.Solleren.JsonData jsonData, ChargeCPResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new ChargeCPResponse
            {
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null)
            };
        }

        public static string ToJson(this TransferOfferRewardResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Same single user_point field as the charge response.
        /// </summary>
        public static TransferOfferRewardResponse Create(this LitJson.Solleren.JsonData jsonData, TransferOfferRewardResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new TransferOfferRewardResponse
            {
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null)
            };
        }

        public static string ToJson(this PurchaseUpDeckCostResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Reads a message string plus the full LoginUserInfo. The charge-item purchase response
        /// reads exactly the same two keys.
        /// </summary>
        public static PurchaseUpDeckCostResponse Create(this LitJson.Solleren.JsonData jsonData, PurchaseUpDeckCostResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new PurchaseUpDeckCostResponse
            {
                Message = (string)jsonData.GetValueOrDefault("message"),
                LoginUserInfo = jsonData.GetValueOrDefault("login_user_info").Create((LoginUserInfo)null)
            };
        }

        public static string ToJson(this PurchaseChargeItemResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Same two keys and parsers as the deck-cost purchase response.
        /// </summary>
        public static PurchaseChargeItemResponse Create(this LitJson.Solleren.JsonData jsonData, PurchaseChargeItemResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new PurchaseChargeItemResponse
            {
                Message = (string)jsonData.GetValueOrDefault("message"),
                LoginUserInfo = jsonData.GetValueOrDefault("login_user_info").Create((LoginUserInfo)null)
            };
        }

        public static string ToJson(this ChargeCpForGooglePlayResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static ChargeCpForGooglePlayResponse Create(this LitJson.Solleren.JsonData jsonData, ChargeCpForGooglePlayResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            // signed_data uses the ContainsKey and JsonMapper round trip to build a List<string>,
            // so an absent key leaves SignedData null without any conversion attempt. is_charge is
            // cast to bool.
            return new ChargeCpForGooglePlayResponse
            {
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null),
                SignedData = (jsonData.ContainsKey("signed_data") ? LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<string>>(jsonData["signed_data"].ToJson()) : null),
                IsCharge = (bool)jsonData.GetValueOrDefault("is_charge")
            };
        }

        public static string ToJson(this DrawLotResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static DrawLotResponse Create(this LitJson.Solleren.JsonData jsonData, DrawLotResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            // The drawn card is a single CardCharacter, read alongside the updated user points.
            return new DrawLotResponse
            {
                UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null),
                Card = jsonData.GetValueOrDefault("card").Create((CardCharacter)null)
            };
        }

        public static string ToJson(this GetPushNotificationSettingResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// push_notification is passed whole to the List&lt;PushNotification&gt; overload.
        /// </summary>
        public static GetPushNotificationSettingResponse Create(this LitJson.Solleren.JsonData jsonData, GetPushNotificationSettingResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new GetPushNotificationSettingResponse
            {
                PushNotification = jsonData.GetValueOrDefault("push_notification").Create((System.Collections.Generic.List<PushNotification>)null)
            };
        }

        public static string ToJson(this SetPushNotificationSettingResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Builds an empty response for any JSON object, with no fields read.
        /// </summary>
        public static SetPushNotificationSettingResponse Create(this LitJson.Solleren.JsonData jsonData, SetPushNotificationSettingResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new SetPushNotificationSettingResponse();
        }

        public static string ToJson(this SynchronizeResponse item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Returns only the refreshed LoginUserInfo.
        /// </summary>
        public static SynchronizeResponse Create(this LitJson.Solleren.JsonData jsonData, SynchronizeResponse dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            return new SynchronizeResponse
            {
                LoginUserInfo = jsonData.GetValueOrDefault("login_user_info").Create((LoginUserInfo)null)
            };
        }

        /// <summary>
        /// Follows the same null-guarded ToString pattern as every other ToJson overload in this
        /// class.
        /// </summary>
        public static string ToJson(this GetResourceInfoResponse item)
        {
            return item != null ? item.ToString() : "null";
        }
    }
}
