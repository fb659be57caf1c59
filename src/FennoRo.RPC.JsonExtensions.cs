/*
 * Converts game RPC data types to and from LitJson JsonData trees. For each type, a Create
 * overload reads a JSON object into a new instance, and a second Create overload maps a JSON array
 * to a List by calling the single-item overload once per element. In the other direction, ToJson
 * returns the instance's ToString text, and ToJsonData parses that same text back into a JsonData
 * tree with JsonMapper.ToObject. Types that contain other types (Quest, QueueBattle,
 * RecommendedAlliance) build those members by calling the matching Create overload. The methods
 * keep no shared state, so they can be called in any order.
 */
using LitJson.Solleren;
using System;
using System.Collections.Generic;


namespace FennoRo.RPC
{
    public static partial class JsonExtensions
    {
        /// <summary>
        /// Builds a MatchResult from a JSON object. The dummy argument is never read; it only picks
        /// this overload, which is why callers pass a null cast to the target type. Keys missing
        /// from the object leave the matching property as the constructor set it, and keys not
        /// listed here are ignored.
        /// </summary>
        public static global::FennoRo.RPC.MatchResult Create(this JsonData jsonData, global::FennoRo.RPC.MatchResult dummy)
        {
            // A JSON array, string, number or null JsonData gives a null result instead of an
            // exception, so callers must check for null before using the result.
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            // A new instance is made only after the object check passes, so a rejected input never
            // returns a partly filled object.
            var ret = new global::FennoRo.RPC.MatchResult();
            
            // One buffer is shared by every lookup below. Each TryGetValue overwrites it, and each
            // value is converted at once, so no lookup can see a value left over from an earlier
            // key.
            JsonData buff;
            if (jsonData.TryGetValue("own_team_member", out buff))
            {
                ret.OwnTeamMember = (string)buff;
            }
            if (jsonData.TryGetValue("opponent_team_member", out buff))
            {
                ret.OpponentTeamMember = (string)buff;
            }
            // The explicit bool cast is not guarded by a type check here. If "is_win" holds
            // another JSON type, the JsonData conversion operator decides what happens.
            if (jsonData.TryGetValue("is_win", out buff))
            {
                ret.IsWin = (bool)buff;
            }
            
            // For example, {"own_team_member":"a","is_win":true} gives OwnTeamMember "a" and IsWin
            // true, while OpponentTeamMember keeps its constructor value.
            return ret;
        }
        
        /// <summary>
        /// Maps a JSON array to a List of MatchResult. The dummy list is never read and only
        /// selects the overload. Only IsArray input is accepted, so a single object passed here
        /// gives null and is not wrapped in a one-item list.
        /// </summary>
        public static List<global::FennoRo.RPC.MatchResult> Create(this JsonData jsonData, List<global::FennoRo.RPC.MatchResult> dummy)
        {
            // A null result here means the array itself was missing or of the wrong type. An empty
            // JSON array instead gives an empty list.
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.MatchResult>();
            // Elements are read by index from 0 to Count-1, so the output has the same order and
            // length as the array.
            for (int i = 0; i < jsonData.Count; i++)
            {
                // A non-object element becomes a null entry and is not skipped, so indexes stay
                // aligned with the JSON. For example, [{"is_win":true}, 5] gives a list of two
                // items, the second of which is null.
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.MatchResult)null));
            }
            return ret;
        }
        
        
        /// <summary>
        /// A null item yields the literal text null, so a missing value still writes as valid JSON.
        /// Any other item is written as whatever its ToString returns.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.MaterialPanel item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Round-trips through text: the item's ToString output is parsed by JsonMapper.ToObject.
        /// The item must not be null, and its ToString must produce JSON text that the parser
        /// accepts.
        /// </summary>
        public static JsonData ToJsonData(this global::FennoRo.RPC.MaterialPanel item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        /// <summary>
        /// Converts each element with the single-item ToJsonData above. The per-item conversion is
        /// passed to the ToJsonData(list, selector) helper as a lambda, and that helper builds the
        /// resulting JsonData.
        /// </summary>
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.MaterialPanel> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads only panel_id and facility_id. Both are cast straight to int, and if either key is
        /// absent, that property keeps the value the new instance started with.
        /// </summary>
        public static global::FennoRo.RPC.MaterialPanel Create(this JsonData jsonData, global::FennoRo.RPC.MaterialPanel dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.MaterialPanel();
            
            JsonData buff;
            // A present key whose value is not an integer reaches the int conversion operator
            // unchecked, so any failure comes from that cast and not from the null/IsObject guard
            // above.
            if (jsonData.TryGetValue("panel_id", out buff))
            {
                ret.PanelId = (int)buff;
            }
            if (jsonData.TryGetValue("facility_id", out buff))
            {
                ret.FacilityId = (int)buff;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Builds a list in array order, putting null where an element is not an object. Returns
        /// null for anything that is not a JSON array.
        /// </summary>
        public static List<global::FennoRo.RPC.MaterialPanel> Create(this JsonData jsonData, List<global::FennoRo.RPC.MaterialPanel> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.MaterialPanel>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.MaterialPanel)null));
            }
            return ret;
        }
        /// <summary>
        /// The null check makes this method usable on optional members. A null notification writes
        /// as null instead of throwing.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.NewInfoNotification item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Needs a non-null item, because ToString is called with no guard. The result is a fresh
        /// tree parsed from text, so editing it does not change the item.
        /// </summary>
        public static JsonData ToJsonData(this global::FennoRo.RPC.NewInfoNotification item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.NewInfoNotification> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Fills three bool flags and four int counters from whichever keys are present. For
        /// example, {"mail":3,"enemy_me":true} sets Mail to 3 and EnemyMe to true; Report,
        /// ReloadTime, Presents and the other two flags keep their constructor values.
        /// </summary>
        public static global::FennoRo.RPC.NewInfoNotification Create(this JsonData jsonData, global::FennoRo.RPC.NewInfoNotification dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.NewInfoNotification();
            
            JsonData buff;
            // The three enemy_* flags are separate keys, each read on its own, so any subset of
            // them can appear in the payload.
            if (jsonData.TryGetValue("enemy_me", out buff))
            {
                ret.EnemyMe = (bool)buff;
            }
            if (jsonData.TryGetValue("enemy_leader", out buff))
            {
                ret.EnemyLeader = (bool)buff;
            }
            if (jsonData.TryGetValue("enemy_executive", out buff))
            {
                ret.EnemyExecutive = (bool)buff;
            }
            // The counters use plain int casts with no nullable fallback. A missing key and a key
            // holding 0 therefore can both leave the same number, and the two cases cannot be told
            // apart afterwards.
            if (jsonData.TryGetValue("mail", out buff))
            {
                ret.Mail = (int)buff;
            }
            if (jsonData.TryGetValue("report", out buff))
            {
                ret.Report = (int)buff;
            }
            if (jsonData.TryGetValue("reload_time", out buff))
            {
                ret.ReloadTime = (int)buff;
            }
            if (jsonData.TryGetValue("presents", out buff))
            {
                ret.Presents = (int)buff;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Same array handling as the other list overloads: a null entry for each non-object
        /// element, and null when the input is not an array.
        /// </summary>
        public static List<global::FennoRo.RPC.NewInfoNotification> Create(this JsonData jsonData, List<global::FennoRo.RPC.NewInfoNotification> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.NewInfoNotification>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.NewInfoNotification)null));
            }
            return ret;
        }
        /// <summary>
        /// Writes the literal null for a null message. Otherwise it returns whatever text the
        /// message's ToString produces.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.OneLineMessage item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// Parses the message's own text form back into a tree, so the keys in the result are
        /// whatever that text contains.
        /// </summary>
        public static JsonData ToJsonData(this global::FennoRo.RPC.OneLineMessage item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.OneLineMessage> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Mixes required-style fields with optional ones. author_id and body_html are set to null
        /// explicitly when absent. message_id, title, date and body_text are left untouched when
        /// absent.
        /// </summary>
        public static global::FennoRo.RPC.OneLineMessage Create(this JsonData jsonData, global::FennoRo.RPC.OneLineMessage dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.OneLineMessage();
            
            JsonData buff;
            // message_id is cast to a non-nullable int, unlike author_id below, so this field has
            // no explicit missing-value form.
            if (jsonData.TryGetValue("message_id", out buff))
            {
                ret.MessageId = (int)buff;
            }
            // The nullable cast lets author_id carry no value. The else branch covers a missing
            // key by storing null.
            if (jsonData.TryGetValue("author_id", out buff))
            {
                ret.AuthorId = (int?)buff;
            }
            else
            {
                // Because of this explicit assignment, a missing author_id always reads as null,
                // whatever the constructor might set.
                ret.AuthorId = null;
            }
            // title, date and body_text have no else branch. A missing key here leaves the
            // constructor's value in place and does not store null.
            if (jsonData.TryGetValue("title", out buff))
            {
                ret.Title = (string)buff;
            }
            if (jsonData.TryGetValue("date", out buff))
            {
                ret.Date = (string)buff;
            }
            if (jsonData.TryGetValue("body_text", out buff))
            {
                ret.BodyText = (string)buff;
            }
            // body_html is optional, like author_id. For {"message_id":1,"body_text":"hi"},
            // BodyText becomes "hi" and BodyHtml becomes null.
            if (jsonData.TryGetValue("body_html", out buff))
            {
                ret.BodyHtml = (string)buff;
            }
            else
            {
                ret.BodyHtml = null;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Turns an array of message objects into a list of the same length. Elements that are not
        /// objects become null entries.
        /// </summary>
        public static List<global::FennoRo.RPC.OneLineMessage> Create(this JsonData jsonData, List<global::FennoRo.RPC.OneLineMessage> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.OneLineMessage>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.OneLineMessage)null));
            }
            return ret;
        }
        /// <summary>
        /// Writes the literal null for a missing position, so the output stays valid JSON.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.Position item)
        {
            return item != null ? item.ToString() : "null";
        }

        /// <summary>
        /// The position must not be null. Its ToString text is parsed again with
        /// JsonMapper.ToObject to give the tree.
        /// </summary>
        public static JsonData ToJsonData(this global::FennoRo.RPC.Position item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.Position> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads the x and y keys into X and Y. For example, {"x":4,"y":-2} gives X 4 and Y -2, and
        /// {"x":4} leaves Y as the constructor set it.
        /// </summary>
        public static global::FennoRo.RPC.Position Create(this JsonData jsonData, global::FennoRo.RPC.Position dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.Position();
            
            JsonData buff;
            // Coordinates go through plain int casts, so fractional or out-of-range numbers are
            // handled entirely by the JsonData conversion.
            if (jsonData.TryGetValue("x", out buff))
            {
                ret.X = (int)buff;
            }
            if (jsonData.TryGetValue("y", out buff))
            {
                ret.Y = (int)buff;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Maps an array of coordinate objects in order. For [{"x":1,"y":2},null] the second
        /// element fails the object check, so the list holds one Position and then null.
        /// </summary>
        public static List<global::FennoRo.RPC.Position> Create(this JsonData jsonData, List<global::FennoRo.RPC.Position> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.Position>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.Position)null));
            }
            return ret;
        }
        /// <summary>
        /// A null notification gives the literal null. Any other notification gives its ToString
        /// text.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.PushNotification item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.PushNotification item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.PushNotification> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads the id, name and notify keys. Absent keys leave the matching property unchanged,
        /// because none of the three has an else branch.
        /// </summary>
        public static global::FennoRo.RPC.PushNotification Create(this JsonData jsonData, global::FennoRo.RPC.PushNotification dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.PushNotification();
            
            JsonData buff;
            // The id is a non-nullable int. Its absence cannot be told apart from the
            // constructor's starting value.
            if (jsonData.TryGetValue("id", out buff))
            {
                ret.Id = (int)buff;
            }
            if (jsonData.TryGetValue("name", out buff))
            {
                ret.Name = (string)buff;
            }
            if (jsonData.TryGetValue("notify", out buff))
            {
                ret.Notify = (bool)buff;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Accepts only a JSON array. Each element goes through the single-item Create, and
        /// non-object elements become null entries.
        /// </summary>
        public static List<global::FennoRo.RPC.PushNotification> Create(this JsonData jsonData, List<global::FennoRo.RPC.PushNotification> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.PushNotification>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.PushNotification)null));
            }
            return ret;
        }
        /// <summary>
        /// Writes null for a missing quest and the quest's ToString text otherwise.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.Quest item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.Quest item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.Quest> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads flat fields and a nested KeyQuest. asset, navigate_scene_name and key_quest are
        /// stored as null when absent. quest_id and is_complete keep the constructor's values when
        /// absent.
        /// </summary>
        public static global::FennoRo.RPC.Quest Create(this JsonData jsonData, global::FennoRo.RPC.Quest dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.Quest();
            
            JsonData buff;
            if (jsonData.TryGetValue("quest_id", out buff))
            {
                ret.QuestId = (int)buff;
            }
            if (jsonData.TryGetValue("is_complete", out buff))
            {
                ret.IsComplete = (bool)buff;
            }
            // The else branches in this method make sure these reference fields read as null, not
            // stale or default text, when the server leaves them out.
            if (jsonData.TryGetValue("asset", out buff))
            {
                ret.Asset = (string)buff;
            }
            else
            {
                ret.Asset = null;
            }
            if (jsonData.TryGetValue("navigate_scene_name", out buff))
            {
                ret.NavigateSceneName = (string)buff;
            }
            else
            {
                ret.NavigateSceneName = null;
            }
            // The nested object is built by the KeyQuest overload of Create, which receives the
            // value under the key. What a non-object value turns into is up to that overload.
            if (jsonData.TryGetValue("key_quest", out buff))
            {
                ret.KeyQuest = buff.Create((global::FennoRo.RPC.KeyQuest)null);
            }
            else
            {
                // A missing key_quest is stored as null here, so callers must null-check KeyQuest
                // before reading from it.
                ret.KeyQuest = null;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Builds the quest list in array order. Each element gets the same optional-field handling
        /// as the single-quest Create.
        /// </summary>
        public static List<global::FennoRo.RPC.Quest> Create(this JsonData jsonData, List<global::FennoRo.RPC.Quest> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.Quest>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.Quest)null));
            }
            return ret;
        }
        /// <summary>
        /// Gives the literal null for a null queue entry. Otherwise it returns the entry's ToString
        /// text.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.QueueBattle item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.QueueBattle item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.QueueBattle> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// The largest reader in this set: ten int or string fields with no fallback, plus four
        /// optional members that are stored as null when missing. Two of these are nested
        /// SimpleUser objects built by that type's Create overload.
        /// </summary>
        public static global::FennoRo.RPC.QueueBattle Create(this JsonData jsonData, global::FennoRo.RPC.QueueBattle dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.QueueBattle();
            
            JsonData buff;
            // queue_id, create_date, reserve_date, operation_kind_id and village_id are read the
            // same way by all four Queue* readers here, so a change to one of these keys affects
            // all four.
            if (jsonData.TryGetValue("queue_id", out buff))
            {
                ret.QueueId = (int)buff;
            }
            if (jsonData.TryGetValue("create_date", out buff))
            {
                ret.CreateDate = (string)buff;
            }
            if (jsonData.TryGetValue("reserve_date", out buff))
            {
                ret.ReserveDate = (string)buff;
            }
            if (jsonData.TryGetValue("operation_kind_id", out buff))
            {
                ret.OperationKindId = (int)buff;
            }
            if (jsonData.TryGetValue("village_id", out buff))
            {
                ret.VillageId = (int)buff;
            }
            if (jsonData.TryGetValue("from_x", out buff))
            {
                ret.FromX = (int)buff;
            }
            if (jsonData.TryGetValue("from_y", out buff))
            {
                ret.FromY = (int)buff;
            }
            if (jsonData.TryGetValue("target_x", out buff))
            {
                ret.TargetX = (int)buff;
            }
            if (jsonData.TryGetValue("target_y", out buff))
            {
                ret.TargetY = (int)buff;
            }
            if (jsonData.TryGetValue("unit_id", out buff))
            {
                ret.UnitId = (int)buff;
            }
            // reload_time is nullable here, but a plain int in NewInfoNotification. The missing
            // case is turned into null explicitly.
            if (jsonData.TryGetValue("reload_time", out buff))
            {
                ret.ReloadTime = (int?)buff;
            }
            else
            {
                ret.ReloadTime = null;
            }
            // For example, {"queue_id":7,"dispatch_user":{}} builds DispatchUser through the
            // SimpleUser overload and sets TargetUser to null. The ten unguarded fields keep their
            // constructor values.
            if (jsonData.TryGetValue("dispatch_user", out buff))
            {
                ret.DispatchUser = buff.Create((global::FennoRo.RPC.SimpleUser)null);
            }
            else
            {
                ret.DispatchUser = null;
            }
            // target_user is handled on its own, so a payload may carry either user, both, or
            // neither.
            if (jsonData.TryGetValue("target_user", out buff))
            {
                ret.TargetUser = buff.Create((global::FennoRo.RPC.SimpleUser)null);
            }
            else
            {
                ret.TargetUser = null;
            }
            // dungeon_name is the last optional field. As with the users, its absence gives null
            // and not an empty string.
            if (jsonData.TryGetValue("dungeon_name", out buff))
            {
                ret.DungeonName = (string)buff;
            }
            else
            {
                ret.DungeonName = null;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Maps an array of queue entries. A non-object element becomes null, so the list keeps its
        /// positions.
        /// </summary>
        public static List<global::FennoRo.RPC.QueueBattle> Create(this JsonData jsonData, List<global::FennoRo.RPC.QueueBattle> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.QueueBattle>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.QueueBattle)null));
            }
            return ret;
        }
        /// <summary>
        /// Gives the literal null for a missing facility queue entry and the entry's text form
        /// otherwise.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.QueueFacility item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.QueueFacility item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.QueueFacility> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Shares the five common queue keys with the other Queue* readers, adds panel_id, and
        /// treats reload_time as the only optional field.
        /// </summary>
        public static global::FennoRo.RPC.QueueFacility Create(this JsonData jsonData, global::FennoRo.RPC.QueueFacility dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.QueueFacility();
            
            JsonData buff;
            // A missing queue_id leaves QueueId at its constructor value. Nothing here marks the
            // entry as incomplete.
            if (jsonData.TryGetValue("queue_id", out buff))
            {
                ret.QueueId = (int)buff;
            }
            if (jsonData.TryGetValue("create_date", out buff))
            {
                ret.CreateDate = (string)buff;
            }
            if (jsonData.TryGetValue("reserve_date", out buff))
            {
                ret.ReserveDate = (string)buff;
            }
            if (jsonData.TryGetValue("operation_kind_id", out buff))
            {
                ret.OperationKindId = (int)buff;
            }
            if (jsonData.TryGetValue("village_id", out buff))
            {
                ret.VillageId = (int)buff;
            }
            if (jsonData.TryGetValue("panel_id", out buff))
            {
                ret.PanelId = (int)buff;
            }
            // For example, {"queue_id":2,"panel_id":9} gives QueueId 2, PanelId 9 and ReloadTime
            // null.
            if (jsonData.TryGetValue("reload_time", out buff))
            {
                ret.ReloadTime = (int?)buff;
            }
            else
            {
                ret.ReloadTime = null;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Same array handling as the other list readers: null for input that is not an array, and
        /// a null entry for each non-object element.
        /// </summary>
        public static List<global::FennoRo.RPC.QueueFacility> Create(this JsonData jsonData, List<global::FennoRo.RPC.QueueFacility> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.QueueFacility>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.QueueFacility)null));
            }
            return ret;
        }
        /// <summary>
        /// Writes null for a missing territory queue entry. Otherwise it writes the entry's
        /// ToString text.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.QueueTerritory item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.QueueTerritory item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.QueueTerritory> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Adds the map tile coordinates to the common queue keys. return_fame and reload_time are
        /// the two nullable fields, and each is stored as null when absent.
        /// </summary>
        public static global::FennoRo.RPC.QueueTerritory Create(this JsonData jsonData, global::FennoRo.RPC.QueueTerritory dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.QueueTerritory();
            
            JsonData buff;
            if (jsonData.TryGetValue("queue_id", out buff))
            {
                ret.QueueId = (int)buff;
            }
            if (jsonData.TryGetValue("create_date", out buff))
            {
                ret.CreateDate = (string)buff;
            }
            if (jsonData.TryGetValue("reserve_date", out buff))
            {
                ret.ReserveDate = (string)buff;
            }
            if (jsonData.TryGetValue("operation_kind_id", out buff))
            {
                ret.OperationKindId = (int)buff;
            }
            if (jsonData.TryGetValue("village_id", out buff))
            {
                ret.VillageId = (int)buff;
            }
            // The tile coordinates use plain int casts, so absent values leave them as the
            // constructor set them, not null.
            if (jsonData.TryGetValue("map_tile_x", out buff))
            {
                ret.MapTileX = (int)buff;
            }
            if (jsonData.TryGetValue("map_tile_y", out buff))
            {
                ret.MapTileY = (int)buff;
            }
            // The nullable cast keeps a missing return_fame separate from a value of 0. For
            // {"return_fame":0}, ReturnFame is 0; without the key it is null.
            if (jsonData.TryGetValue("return_fame", out buff))
            {
                ret.ReturnFame = (int?)buff;
            }
            else
            {
                ret.ReturnFame = null;
            }
            if (jsonData.TryGetValue("reload_time", out buff))
            {
                ret.ReloadTime = (int?)buff;
            }
            else
            {
                ret.ReloadTime = null;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Reads each territory entry in order. Elements that are not objects are added as null.
        /// </summary>
        public static List<global::FennoRo.RPC.QueueTerritory> Create(this JsonData jsonData, List<global::FennoRo.RPC.QueueTerritory> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.QueueTerritory>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.QueueTerritory)null));
            }
            return ret;
        }
        /// <summary>
        /// Gives the literal null for a null troop queue entry. Any other entry gives its ToString
        /// text.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.QueueTroop item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.QueueTroop item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.QueueTroop> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads the common queue keys plus card_id and troop_count. As in the other Queue*
        /// readers, only reload_time falls back to null.
        /// </summary>
        public static global::FennoRo.RPC.QueueTroop Create(this JsonData jsonData, global::FennoRo.RPC.QueueTroop dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.QueueTroop();
            
            JsonData buff;
            if (jsonData.TryGetValue("queue_id", out buff))
            {
                ret.QueueId = (int)buff;
            }
            if (jsonData.TryGetValue("create_date", out buff))
            {
                ret.CreateDate = (string)buff;
            }
            if (jsonData.TryGetValue("reserve_date", out buff))
            {
                ret.ReserveDate = (string)buff;
            }
            if (jsonData.TryGetValue("operation_kind_id", out buff))
            {
                ret.OperationKindId = (int)buff;
            }
            // card_id and troop_count are plain ints. A missing troop_count does not become 0
            // here; it keeps the constructor's value.
            if (jsonData.TryGetValue("card_id", out buff))
            {
                ret.CardId = (int)buff;
            }
            if (jsonData.TryGetValue("troop_count", out buff))
            {
                ret.TroopCount = (int)buff;
            }
            // The same explicit nullable pattern as the other queue readers. A missing reload_time
            // always ends up as null.
            if (jsonData.TryGetValue("reload_time", out buff))
            {
                ret.ReloadTime = (int?)buff;
            }
            else
            {
                ret.ReloadTime = null;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Builds the troop queue list. Non-object elements give null entries at the same index.
        /// </summary>
        public static List<global::FennoRo.RPC.QueueTroop> Create(this JsonData jsonData, List<global::FennoRo.RPC.QueueTroop> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.QueueTroop>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.QueueTroop)null));
            }
            return ret;
        }
        /// <summary>
        /// Gives null for a missing recommendation and the recommendation's ToString text
        /// otherwise.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.RecommendedAlliance item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.RecommendedAlliance item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.RecommendedAlliance> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads a nested Alliance plus member counts and a description. None of these has an else
        /// branch, so absent keys leave the constructor's values in place, including for Alliance.
        /// </summary>
        public static global::FennoRo.RPC.RecommendedAlliance Create(this JsonData jsonData, global::FennoRo.RPC.RecommendedAlliance dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.RecommendedAlliance();
            
            JsonData buff;
            // The alliance object is built by the Alliance overload of Create, so its keys are
            // read there and not in this method.
            if (jsonData.TryGetValue("alliance", out buff))
            {
                ret.Alliance = buff.Create((global::FennoRo.RPC.Alliance)null);
            }
            // member and max_member are read separately. Nothing here checks that member is no
            // larger than max_member.
            if (jsonData.TryGetValue("member", out buff))
            {
                ret.Member = (int)buff;
            }
            if (jsonData.TryGetValue("max_member", out buff))
            {
                ret.MaxMember = (int)buff;
            }
            if (jsonData.TryGetValue("description", out buff))
            {
                ret.Description = (string)buff;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Turns an array of recommendation objects into a list, with null entries for elements
        /// that are not objects.
        /// </summary>
        public static List<global::FennoRo.RPC.RecommendedAlliance> Create(this JsonData jsonData, List<global::FennoRo.RPC.RecommendedAlliance> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.RecommendedAlliance>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.RecommendedAlliance)null));
            }
            return ret;
        }
        /// <summary>
        /// Writes null for a missing settings object and the object's ToString text otherwise.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.ReduceTimeDungeonHuntMaster item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.ReduceTimeDungeonHuntMaster item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.ReduceTimeDungeonHuntMaster> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads four int settings. Each is cast as it stands, and no range or unit conversion is
        /// applied to these values here.
        /// </summary>
        public static global::FennoRo.RPC.ReduceTimeDungeonHuntMaster Create(this JsonData jsonData, global::FennoRo.RPC.ReduceTimeDungeonHuntMaster dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.ReduceTimeDungeonHuntMaster();
            
            JsonData buff;
            // The rate for oneself and the rate for alliance members come from separate keys and
            // can differ. A missing key leaves that rate as the constructor set it.
            if (jsonData.TryGetValue("reduce_rate_for_oneself", out buff))
            {
                ret.ReduceRateForOneself = (int)buff;
            }
            if (jsonData.TryGetValue("reduce_rate_for_alliance_member", out buff))
            {
                ret.ReduceRateForAllianceMember = (int)buff;
            }
            if (jsonData.TryGetValue("reduce_limit_time", out buff))
            {
                ret.ReduceLimitTime = (int)buff;
            }
            if (jsonData.TryGetValue("reduce_warning_time", out buff))
            {
                ret.ReduceWarningTime = (int)buff;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Maps an array of these settings objects in order. Non-object elements become null
        /// entries.
        /// </summary>
        public static List<global::FennoRo.RPC.ReduceTimeDungeonHuntMaster> Create(this JsonData jsonData, List<global::FennoRo.RPC.ReduceTimeDungeonHuntMaster> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.ReduceTimeDungeonHuntMaster>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.ReduceTimeDungeonHuntMaster)null));
            }
            return ret;
        }
        /// <summary>
        /// Gives the literal null for missing resource info. Otherwise it returns the info's
        /// ToString text.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.ResourceInfo item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.ResourceInfo item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.ResourceInfo> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads the version and url strings only. Neither value is checked or parsed here; both
        /// are stored exactly as the JSON holds them.
        /// </summary>
        public static global::FennoRo.RPC.ResourceInfo Create(this JsonData jsonData, global::FennoRo.RPC.ResourceInfo dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.ResourceInfo();
            
            JsonData buff;
            // Missing keys leave Version and Url at their constructor values, not null, because
            // this method has no else branch.
            if (jsonData.TryGetValue("version", out buff))
            {
                ret.Version = (string)buff;
            }
            if (jsonData.TryGetValue("url", out buff))
            {
                ret.Url = (string)buff;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Builds a list of resource info entries in array order, adding null for elements that are
        /// not objects.
        /// </summary>
        public static List<global::FennoRo.RPC.ResourceInfo> Create(this JsonData jsonData, List<global::FennoRo.RPC.ResourceInfo> dummy)
        {
            if (jsonData == null || !jsonData.IsArray)
            {
                return null;
            }
            var ret = new List<global::FennoRo.RPC.ResourceInfo>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                ret.Add(jsonData[i].Create((global::FennoRo.RPC.ResourceInfo)null));
            }
            return ret;
        }
        /// <summary>
        /// Writes null for a missing resource set and its ToString text otherwise.
        /// </summary>
        public static string ToJson(this global::FennoRo.RPC.ResourceSet item)
        {
            return item != null ? item.ToString() : "null";
        }

        public static JsonData ToJsonData(this global::FennoRo.RPC.ResourceSet item)
        {
            return (JsonMapper.ToObject(item.ToString()));
        }
        
        public static JsonData ToJsonData(this IEnumerable<global::FennoRo.RPC.ResourceSet> list)
        {
            return list.ToJsonData(x => x.ToJsonData());
        }
        
        /// <summary>
        /// Reads three int amounts. For example, {"money":100,"crystal":5} gives Money 100 and
        /// Crystal 5, and Mana keeps its constructor value.
        /// </summary>
        public static global::FennoRo.RPC.ResourceSet Create(this JsonData jsonData, global::FennoRo.RPC.ResourceSet dummy)
        {
            if (jsonData == null || !jsonData.IsObject)
            {
                return null;
            }
            
            var ret = new global::FennoRo.RPC.ResourceSet();
            
            JsonData buff;
            // Each amount is a plain int cast. Negative numbers pass through unchanged, because
            // nothing here checks the range.
            if (jsonData.TryGetValue("money", out buff))
            {
                ret.Money = (int)buff;
            }
            if (jsonData.TryGetValue("mana", out buff))
            {
                ret.Mana = (int)buff;
            }
            if (jsonData.TryGetValue("crystal", out buff))
            {
                ret.Crystal = (int)buff;
            }
            
            return ret;
        }
    }
}
