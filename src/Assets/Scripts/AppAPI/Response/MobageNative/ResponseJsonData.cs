/*
 * Converts between LitJson JsonData trees and C# values. The primitive and sequence helpers turn
 * values into JsonData nodes or JSON text, and a family of Create overloads builds response
 * objects from a parsed JSON object. Each Create(JsonData, X) checks that the node is an object
 * and reads each field by key through GetValueOrDefault. It casts primitive values with JsonData's
 * explicit conversions and hands nested objects and lists to the generic Create<T>, which finds
 * the matching overload by reflection. Dispatch is by exact parameter type, so the static type of
 * the dummy argument, e.g. (List<GameWorld>)null, picks the overload. The partial class is split
 * into one region per type, and the last group of regions declares a private static decorator
 * delegate field for each entity type.
 */
using LitJson.Solleren;
using System;
using System.Collections.Generic;
using System.Linq;
namespace FennoRo.RPC
{
	#region primitives
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Relies on the implicit int-to-JsonData conversion, so the result is an integer-typed
		/// JsonData. The double, string and bool ToJsonData overloads below follow the same pattern
		/// with their own implicit conversions.
		/// </summary>
		public static JsonData ToJsonData(this int item)
		{
			return item;
		}
		
		/// <summary>
		/// Writes the number with Int32.ToString, so 42 gives 42 and -7 gives -7, ready to place
		/// unquoted in JSON text.
		/// </summary>
		public static string ToJson(this int item)
		{
			return item.ToString();
		}
		
		/// <summary>
		/// A null nullable gives the JSON literal null. A present value goes to the int overload,
		/// so 5 gives 5.
		/// </summary>
		public static string ToJson(this int? item)
		{
			return item != null ? item.Value.ToJson() : "null";
		}
		
		public static JsonData ToJsonData(this double item)
		{
			return item;
		}
		
		/// <summary>
		/// The text comes from Double.ToString, and no quotes are added around it.
		/// </summary>
		public static string ToJson(this double item)
		{
			return item.ToString();
		}
		
		/// <summary>
		/// Same null handling as the int? overload: null gives the literal null, and a present
		/// value goes to ToJson(double).
		/// </summary>
		public static string ToJson(this double? item)
		{
			return item != null ? item.Value.ToJson() : "null";
		}
				
		/// <summary>
		/// The implicit string conversion wraps the text in a string-typed JsonData.
		/// </summary>
		public static JsonData ToJsonData(this string item)
		{
			return item;
		}
		
		/// <summary>
		/// Wraps the text in double quotes, so abc becomes "abc" including the quote marks. A null
		/// string gives the unquoted literal null.
		/// </summary>
		public static string ToJson(this string item)
		{
			return item == null ? "null" : "\"" + item + "\"";
		}
		
		/// <summary>
		/// Yields a boolean-typed JsonData through the implicit bool conversion.
		/// </summary>
		public static JsonData ToJsonData(this bool item)
		{
			return item;
		}
		
		/// <summary>
		/// Boolean.ToString gives True or False, and lowercasing turns these into the JSON literals
		/// true and false.
		/// </summary>
		public static string ToJson(this bool item)
		{
			return item.ToString().ToLower();
		}
		
		/// <summary>
		/// The three possible outputs are true, false and null.
		/// </summary>
		public static string ToJson(this bool? item)
		{
			return item != null ? item.Value.ToJson() : "null";
		}

		/// <summary>
		/// Builds a JSON array node from a sequence, running decorator on each element when one is
		/// given. The sequence is enumerated twice, once by Count() and once by foreach, so it must
		/// yield the same items both times. A null list makes Count() throw ArgumentNullException
		/// before anything is built.
		/// </summary>
		public static JsonData ToJsonData<T>(this IEnumerable<T> list,
		                                     Func<T, JsonData> decorator)
		{
			// A fresh JsonData has no JSON type yet; the first Add call turns it into an array.
			var results = new JsonData();
			var origCount = list.Count();
			// For a non-empty sequence, elements are added in enumeration order, so {3,1,2} stays
			// [3,1,2].
			if (origCount > 0) {
				foreach (var x in list) {
					if (decorator != null) {
						results.Add(decorator(x));
					}
					else {
						// Without a decorator, the raw element goes straight to JsonData.Add. This
						// means T must be a type that method can accept.
						results.Add(x);
					}
				}
			}
			else {
				// Adding a placeholder and then clearing it leaves a node already typed as an
				// array with zero entries. As a result, an empty sequence becomes an empty JSON
				// array rather than a JsonData with no type.
				results.Add(0);
				results.Clear();
			}

			return results;
		}

		/// <summary>
		/// Passes a null decorator, so every element takes the direct Add branch above.
		/// </summary>
		public static JsonData ToJsonData<T>(this IEnumerable<T> list)
		{
			return list.ToJsonData(null);
		}

		/// <summary>
		/// A lookup that tolerates null: it returns the child under key, or null when the node
		/// itself is null or the key is absent. The response builders pass this result straight
		/// into Create or a cast, so an absent key and a null parent reach them the same way.
		/// </summary>
		public static JsonData GetValueOrDefault(this JsonData jsonData, string key)
		{
			JsonData value;
			return jsonData != null && jsonData.TryGetValue(key, out value) ? value : null;
		}

		// Create<T> dispatches to the Create(JsonData, T) overload written for T.
		public static T Create<T>(this JsonData jsonData, T dummy)
		{
			// GetMethod with a type array needs an exact parameter match. The generic Create<T>
			// methods never match, because their second parameter is the open T and one of them
			// has only one parameter. Only a non-generic Create(JsonData, X) with X equal to T is
			// found; for example, T = UserPoint selects Create(JsonData, UserPoint).
			var create = typeof(JsonExtensions).GetMethod("Create", new[] { typeof(JsonData), typeof(T) });
			// The target is null because the overloads are static. If no overload matched, create
			// is null and this line throws NullReferenceException. An exception raised inside the
			// chosen overload arrives wrapped in TargetInvocationException.
			return (T)create.Invoke(null, new object[] { jsonData, dummy });
		}

		public static T Create<T>(this JsonData jsonData)
		{
			// default(T) is null for reference types and only serves to fix T for the dispatcher,
			// e.g. node.Create<ForceLoginResponse>().
			return jsonData.Create(default(T));
		}

		/// <summary>
		/// Formats the elements of a flat sequence. Strings go through JsonData's own JSON writer,
		/// so they come out quoted. Other values use ToString, with True and False lowercased.
		/// Example: {"a", true, 3} gives ["a",true,3].
		/// </summary>
		public static string ToJson<T>(this IEnumerable<T> list)
		{
			return list.ToJson(x => {
				var s = x as string;
				// Strings are caught by the cast before the True/False check, so the string "True"
				// stays quoted rather than turning into the literal true.
				if (s != null) return s.ToJsonData().ToJson();
				var str = x.ToString();
				// Only the exact texts True and False are remapped, which covers boxed bool
				// elements. Any other ToString text, numbers included, is written unquoted as it
				// is.
				if (str == "True") return "true";
				if (str == "False") return "false";
				return str;
			});
		}

		/// <summary>
		/// Handles nested arrays: each inner array is formatted recursively through the flat
		/// overload, so {{1,2},{3}} gives [[1,2],[3]].
		/// </summary>
		public static string ToJson<T>(this IEnumerable<T[]> list)
		{
			return list.ToJson(x => x.ToJson());
		}

		/// <summary>
		/// Handles three levels: each T[][] element recurses into the T[] overload above. For
		/// example, a single element {{1},{2,3}} gives [[[1],[2,3]]].
		/// </summary>
		public static string ToJson<T>(this IEnumerable<T[][]> list)
		{
			return list.ToJson(x => x.ToJson());
		}

		/// <summary>
		/// Core string builder shared by the overloads above. A null list gives null, and a null
		/// element gives null without calling decorator. The remaining strings are joined with
		/// commas inside brackets, so an empty list gives [] and {"x","y"} gives [x,y] before any
		/// quoting the decorator adds.
		/// </summary>
		public static string ToJson<T>(this IEnumerable<T> list,
		                               Func<T, string> decorator)
		{
			if (list == null)
				return "null";

			return "[" + string.Join(",",
			                         list.Select(x => x != null ? decorator(x) : "null").ToArray() )
						+ "]";
		}
	}
	#endregion
	
	#region solleren objects

	#region GetForceLoginWorldResponse
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Response serialization uses the type's own ToString, and a null response gives the
		/// literal null. Every ToJson in the response regions below has this form.
		/// </summary>
		public static string ToJson(this GetForceLoginWorldResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Builds the response from a parsed object node. Non-object input (null, an array, a
		/// number or a string) returns null instead of throwing. That is also what lets the nested
		/// overloads turn a missing key into a null member.
		/// </summary>
		public static GetForceLoginWorldResponse Create(this JsonData jsonData, GetForceLoginWorldResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			// The game_world member is produced by Create<T> with T = List<GameWorld>, which
			// reflection routes to the overload declared for that list type. An absent key passes
			// a null node to that overload.
			var item = new GetForceLoginWorldResponse();

			// game_world
			item.GameWorld = jsonData.GetValueOrDefault("game_world").Create((List<GameWorld>)null);
			return item;
		}
	}
	
	#endregion
	
	#region GetForceLoginUserResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetForceLoginUserResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Same shape as the world response above, except that the list under the user key is built
		/// as List&lt;SimpleUser&gt;.
		/// </summary>
		public static GetForceLoginUserResponse Create(this JsonData jsonData, GetForceLoginUserResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetForceLoginUserResponse();

			// user
			item.User = jsonData.GetValueOrDefault("user").Create((List<SimpleUser>)null);
			return item;
		}
	}
	
	#endregion
	
	#region ForceLoginResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this ForceLoginResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		public static ForceLoginResponse Create(this JsonData jsonData, ForceLoginResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			// Both nested members are dispatched by their dummy types, LoginUserInfo and
			// CampaignInfo. Each key is read independently, so a missing key affects only its own
			// member.
			var item = new ForceLoginResponse();

			// login_user_info
			item.LoginUserInfo = jsonData.GetValueOrDefault("login_user_info").Create((LoginUserInfo)null);
			// campaign_info
			item.CampaignInfo = jsonData.GetValueOrDefault("campaign_info").Create((CampaignInfo)null);
			return item;
		}
	}
	
	#endregion
	
	#region UserLoginGameOAuthResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this UserLoginGameOAuthResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		public static UserLoginGameOAuthResponse Create(this JsonData jsonData, UserLoginGameOAuthResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			// The four primitive fields use JsonData's explicit conversions to String and Boolean.
			// Those conversion operators decide how a value of another JSON type, or a null node
			// from a missing key, is handled.
			var item = new UserLoginGameOAuthResponse();

			// login_token
			item.LoginToken = (String)jsonData.GetValueOrDefault("login_token");
			// agreement_flg
			item.AgreementFlg = (Boolean)jsonData.GetValueOrDefault("agreement_flg");
			// is_activated
			item.IsActivated = (Boolean)jsonData.GetValueOrDefault("is_activated");
			// first_owner_id
			item.FirstOwnerId = (String)jsonData.GetValueOrDefault("first_owner_id");
			return item;
		}
	}
	
	#endregion
	
	#region UserLoginGameOAuthDenaResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this UserLoginGameOAuthDenaResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// A narrower variant of the OAuth response above: only the login token and agreement flag
		/// are read, and any other keys in the object are ignored.
		/// </summary>
		public static UserLoginGameOAuthDenaResponse Create(this JsonData jsonData, UserLoginGameOAuthDenaResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new UserLoginGameOAuthDenaResponse();

			// login_token
			item.LoginToken = (String)jsonData.GetValueOrDefault("login_token");
			// agreement_flg
			item.AgreementFlg = (Boolean)jsonData.GetValueOrDefault("agreement_flg");
			return item;
		}
	}
	
	#endregion
	
	#region GetOAuthTokenMobageNativeResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetOAuthTokenMobageNativeResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Reads a single string under oauth_token; every other key is ignored.
		/// </summary>
		public static GetOAuthTokenMobageNativeResponse Create(this JsonData jsonData, GetOAuthTokenMobageNativeResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetOAuthTokenMobageNativeResponse();

			// oauth_token
			item.OauthToken = (String)jsonData.GetValueOrDefault("oauth_token");
			return item;
		}
	}
	
	#endregion
	
	#region AuthorizeMobageNativeResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this AuthorizeMobageNativeResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Reads only login_token, through the explicit JsonData-to-String conversion.
		/// </summary>
		public static AuthorizeMobageNativeResponse Create(this JsonData jsonData, AuthorizeMobageNativeResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new AuthorizeMobageNativeResponse();

			// login_token
			item.LoginToken = (String)jsonData.GetValueOrDefault("login_token");
			return item;
		}
	}
	
	#endregion
	
	#region CreateTransactionMobageNativeResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this CreateTransactionMobageNativeResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Reads only transaction_id as a string.
		/// </summary>
		public static CreateTransactionMobageNativeResponse Create(this JsonData jsonData, CreateTransactionMobageNativeResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new CreateTransactionMobageNativeResponse();

			// transaction_id
			item.TransactionId = (String)jsonData.GetValueOrDefault("transaction_id");
			return item;
		}
	}
	
	#endregion
	
	#region ChargeCpMobageNativeResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this ChargeCpMobageNativeResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// The nested user_point object is dispatched to the UserPoint overload; when the key is
		/// absent, that overload receives a null node.
		/// </summary>
		public static ChargeCpMobageNativeResponse Create(this JsonData jsonData, ChargeCpMobageNativeResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new ChargeCpMobageNativeResponse();

			// user_point
			item.UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null);
			return item;
		}
	}
	
	#endregion
	
	#region SendInviteMobageNativeResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this SendInviteMobageNativeResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Three integer counts, each read through the explicit JsonData-to-Int32 conversion. The
		/// keys are read in this order, and each one does not depend on the others.
		/// </summary>
		public static SendInviteMobageNativeResponse Create(this JsonData jsonData, SendInviteMobageNativeResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new SendInviteMobageNativeResponse();

			// invite_cnt
			item.InviteCnt = (Int32)jsonData.GetValueOrDefault("invite_cnt");
			// already_cnt
			item.AlreadyCnt = (Int32)jsonData.GetValueOrDefault("already_cnt");
			// present_cnt
			item.PresentCnt = (Int32)jsonData.GetValueOrDefault("present_cnt");
			return item;
		}
	}
	
	#endregion
	
	#region GetBeforeExaminationMobageNativeResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetBeforeExaminationMobageNativeResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Two boolean flags, read with the same explicit Boolean conversion as the login
		/// responses.
		/// </summary>
		public static GetBeforeExaminationMobageNativeResponse Create(this JsonData jsonData, GetBeforeExaminationMobageNativeResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetBeforeExaminationMobageNativeResponse();

			// is_ios_sandbox_mode
			item.IsIosSandboxMode = (Boolean)jsonData.GetValueOrDefault("is_ios_sandbox_mode");
			// is_before_examination
			item.IsBeforeExamination = (Boolean)jsonData.GetValueOrDefault("is_before_examination");
			return item;
		}
	}
	
	#endregion
	
	#region UpdateLoginInfoMobageNativeResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this UpdateLoginInfoMobageNativeResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Reads only new_login_token as a string.
		/// </summary>
		public static UpdateLoginInfoMobageNativeResponse Create(this JsonData jsonData, UpdateLoginInfoMobageNativeResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new UpdateLoginInfoMobageNativeResponse();

			// new_login_token
			item.NewLoginToken = (String)jsonData.GetValueOrDefault("new_login_token");
			return item;
		}
	}
	
	#endregion
	
	#region ChargeCpMyCardResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this ChargeCpMyCardResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Reads the same user_point member as the Mobage charge response above, through the same
		/// UserPoint overload.
		/// </summary>
		public static ChargeCpMyCardResponse Create(this JsonData jsonData, ChargeCpMyCardResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new ChargeCpMyCardResponse();

			// user_point
			item.UserPoint = jsonData.GetValueOrDefault("user_point").Create((UserPoint)null);
			return item;
		}
	}
	
	#endregion
	
	#region GetInfoMyCardBillingResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetInfoMyCardBillingResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Reads only result as a string.
		/// </summary>
		public static GetInfoMyCardBillingResponse Create(this JsonData jsonData, GetInfoMyCardBillingResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetInfoMyCardBillingResponse();

			// result
			item.Result = (String)jsonData.GetValueOrDefault("result");
			return item;
		}
	}
	
	#endregion
	
	#region ChargeCpMyCardBillingResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this ChargeCpMyCardBillingResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Reads only auth_code as a string.
		/// </summary>
		public static ChargeCpMyCardBillingResponse Create(this JsonData jsonData, ChargeCpMyCardBillingResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new ChargeCpMyCardBillingResponse();

			// auth_code
			item.AuthCode = (String)jsonData.GetValueOrDefault("auth_code");
			return item;
		}
	}
	
	#endregion
	
	#region ChargeCpMyCardWalletResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this ChargeCpMyCardWalletResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Combines an integer status with two strings. Each key is read independently, so the
		/// order of the three assignments does not matter.
		/// </summary>
		public static ChargeCpMyCardWalletResponse Create(this JsonData jsonData, ChargeCpMyCardWalletResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new ChargeCpMyCardWalletResponse();

			// status
			item.Status = (Int32)jsonData.GetValueOrDefault("status");
			// auth_code
			item.AuthCode = (String)jsonData.GetValueOrDefault("auth_code");
			// mycard_login_url
			item.MycardLoginUrl = (String)jsonData.GetValueOrDefault("mycard_login_url");
			return item;
		}
	}
	
	#endregion
	
	#region GetNoticeUpdateDateResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetNoticeUpdateDateResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// update_date is kept as a plain string; no date parsing happens here.
		/// </summary>
		public static GetNoticeUpdateDateResponse Create(this JsonData jsonData, GetNoticeUpdateDateResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetNoticeUpdateDateResponse();

			// update_date
			item.UpdateDate = (string)jsonData.GetValueOrDefault("update_date");
			return item;
		}
	}
	
	#endregion
	
	#region GetRecommendedAllianceResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetRecommendedAllianceResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Combines a list member built through reflective dispatch
		/// (List&lt;RecommendedAlliance&gt;) with a plain warning string.
		/// </summary>
		public static GetRecommendedAllianceResponse Create(this JsonData jsonData, GetRecommendedAllianceResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetRecommendedAllianceResponse();

			// recommended_alliance
			item.RecommendedAlliance = jsonData.GetValueOrDefault("recommended_alliance").Create((List<RecommendedAlliance>)null);
			// warning_text
			item.WarningText = (String)jsonData.GetValueOrDefault("warning_text");
			return item;
		}
	}
	
	#endregion
	
	#region RequestJoinAllianceResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this RequestJoinAllianceResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// No members are read. Any JSON object, even an empty one, yields a fresh instance with
		/// its fields at their defaults, while non-object input still yields null.
		/// </summary>
		public static RequestJoinAllianceResponse Create(this JsonData jsonData, RequestJoinAllianceResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new RequestJoinAllianceResponse();

			return item;
		}
	}
	
	#endregion
	
	#region GetGameWorldResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetGameWorldResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Same pattern as the forced-login world response: one List&lt;GameWorld&gt; member under
		/// game_world.
		/// </summary>
		public static GetGameWorldResponse Create(this JsonData jsonData, GetGameWorldResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetGameWorldResponse();

			// game_world
			item.GameWorld = jsonData.GetValueOrDefault("game_world").Create((List<GameWorld>)null);
			return item;
		}
	}
	
	#endregion
	
	#region UserLoginWorldResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this UserLoginWorldResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Reads a boolean flag alongside the same two nested members that the forced-login
		/// response reads.
		/// </summary>
		public static UserLoginWorldResponse Create(this JsonData jsonData, UserLoginWorldResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new UserLoginWorldResponse();

			// is_history_mode
			item.IsHistoryMode = (Boolean)jsonData.GetValueOrDefault("is_history_mode");
			// login_user_info
			item.LoginUserInfo = jsonData.GetValueOrDefault("login_user_info").Create((LoginUserInfo)null);
			// campaign_info
			item.CampaignInfo = jsonData.GetValueOrDefault("campaign_info").Create((CampaignInfo)null);
			return item;
		}
	}
	
	#endregion
	
	#region GetInitialCardResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetInitialCardResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// card_comment takes a different route from the other fields. The child node is written
		/// back to JSON text with JsonData.ToJson and parsed again by JsonMapper.ToObject into
		/// List&lt;string&gt;. ContainsKey guards the indexer, so an absent key gives null instead
		/// of an indexer error.
		/// </summary>
		public static GetInitialCardResponse Create(this JsonData jsonData, GetInitialCardResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			// The card list goes through reflective dispatch with T = List<CardCharacterMaster>,
			// like the other list members.
			var item = new GetInitialCardResponse();

			// card
			item.Card = jsonData.GetValueOrDefault("card").Create((List<CardCharacterMaster>)null);
			// card_comment
			item.CardComment = jsonData.ContainsKey("card_comment") ? JsonMapper.ToObject<List<string>>(jsonData["card_comment"].ToJson()) : null;
			return item;
		}
	}
	
	#endregion
	
	#region GetDirectionInfoResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetDirectionInfoResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Four independent boolean flags, one per diagonal key, each through the explicit Boolean
		/// conversion.
		/// </summary>
		public static GetDirectionInfoResponse Create(this JsonData jsonData, GetDirectionInfoResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetDirectionInfoResponse();

			// northeast
			item.Northeast = (Boolean)jsonData.GetValueOrDefault("northeast");
			// northwest
			item.Northwest = (Boolean)jsonData.GetValueOrDefault("northwest");
			// southeast
			item.Southeast = (Boolean)jsonData.GetValueOrDefault("southeast");
			// southwest
			item.Southwest = (Boolean)jsonData.GetValueOrDefault("southwest");
			return item;
		}
	}
	
	#endregion
	
	#region UserRegistResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this UserRegistResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Same pair of nested members as the forced-login and takeover registration responses.
		/// </summary>
		public static UserRegistResponse Create(this JsonData jsonData, UserRegistResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new UserRegistResponse();

			// login_user_info
			item.LoginUserInfo = jsonData.GetValueOrDefault("login_user_info").Create((LoginUserInfo)null);
			// campaign_info
			item.CampaignInfo = jsonData.GetValueOrDefault("campaign_info").Create((CampaignInfo)null);
			return item;
		}
	}
	
	#endregion
	
	#region GetTakingOverWorldResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetTakingOverWorldResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Combines two list members built through reflective dispatch with two integer counts. The
		/// list types List&lt;TakingOverWorldInfo&gt; and List&lt;TakingOverWorldItem&gt; choose
		/// their overloads.
		/// </summary>
		public static GetTakingOverWorldResponse Create(this JsonData jsonData, GetTakingOverWorldResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetTakingOverWorldResponse();

			// taking_over_world
			item.TakingOverWorld = jsonData.GetValueOrDefault("taking_over_world").Create((List<TakingOverWorldInfo>)null);
			// cp
			item.Cp = (Int32)jsonData.GetValueOrDefault("cp");
			// taking_over_items
			item.TakingOverItems = jsonData.GetValueOrDefault("taking_over_items").Create((List<TakingOverWorldItem>)null);
			// taking_over_card_num
			item.TakingOverCardNum = (Int32)jsonData.GetValueOrDefault("taking_over_card_num");
			return item;
		}
	}
	
	#endregion
	
	#region GetSubWorldCardCharacterResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this GetSubWorldCardCharacterResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// One list member, with List&lt;CardCharacter&gt; as the dispatch type. This differs from
		/// the CardCharacterMaster list in the initial-card response.
		/// </summary>
		public static GetSubWorldCardCharacterResponse Create(this JsonData jsonData, GetSubWorldCardCharacterResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new GetSubWorldCardCharacterResponse();

			// card
			item.Card = jsonData.GetValueOrDefault("card").Create((List<CardCharacter>)null);
			return item;
		}
	}
	
	#endregion
	
	#region TakeOverUserRegistResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this TakeOverUserRegistResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// Same two nested members as the registration response above.
		/// </summary>
		public static TakeOverUserRegistResponse Create(this JsonData jsonData, TakeOverUserRegistResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new TakeOverUserRegistResponse();

			// login_user_info
			item.LoginUserInfo = jsonData.GetValueOrDefault("login_user_info").Create((LoginUserInfo)null);
			// campaign_info
			item.CampaignInfo = jsonData.GetValueOrDefault("campaign_info").Create((CampaignInfo)null);
			return item;
		}
	}
	
	#endregion
	
	#region DispatchUnitResponse
	public static partial class JsonExtensions
	{
		public static string ToJson(this DispatchUnitResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
		
		/// <summary>
		/// An integer action_type plus a nested queue object, which is dispatched to the
		/// QueueBattle overload.
		/// </summary>
		public static DispatchUnitResponse Create(this JsonData jsonData, DispatchUnitResponse dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				return null;
			}
			var item = new DispatchUnitResponse();

			// action_type
			item.ActionType = (Int32)jsonData.GetValueOrDefault("action_type");
			// queue
			item.Queue = jsonData.GetValueOrDefault("queue").Create((QueueBattle)null);
			return item;
		}
	}
	
	#endregion
	
	#region GetUnitTroopStatusResponse
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Only serialization is defined for this response in this region. The output is its
		/// ToString text, or null for a null response.
		/// </summary>
		public static string ToJson(this GetUnitTroopStatusResponse item)
		{
			return item != null ? item.ToString() : "null";
		}
	}
	#endregion
	#endregion
	
	#region master entities

	#region AddSkill
	public static partial class JsonExtensions
	{
		/// <summary>
		/// A private static decorator slot whose Func&lt;AddSkill, JsonData&gt; shape matches the
		/// decorator parameter of ToJsonData&lt;T&gt;. With no initializer it holds null until
		/// assigned. If it were passed while still null, ToJsonData would take the direct Add
		/// branch for each element. Each field below repeats this pattern for one entity type.
		/// </summary>
		static Func<AddSkill, JsonData> dec_AddSkill;
	}
	#endregion
	
	#region Alliance
	public static partial class JsonExtensions
	{
		static Func<Alliance, JsonData> dec_Alliance;
	}
	#endregion
	
	#region AllianceConquerCounts
	public static partial class JsonExtensions
	{
		static Func<AllianceConquerCounts, JsonData> dec_AllianceConquerCounts;
	}
	#endregion
	
	#region BookmarkMap
	public static partial class JsonExtensions
	{
		static Func<BookmarkMap, JsonData> dec_BookmarkMap;
	}
	#endregion
	
	#region CampaignInfo
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for CampaignInfo, the nested type that the login and registration responses
		/// dispatch under campaign_info.
		/// </summary>
		static Func<CampaignInfo, JsonData> dec_CampaignInfo;
	}
	#endregion
	
	#region CardAbilityMaster
	public static partial class JsonExtensions
	{
		static Func<CardAbilityMaster, JsonData> dec_CardAbilityMaster;
	}
	#endregion
	
	#region CardAndHp
	public static partial class JsonExtensions
	{
		static Func<CardAndHp, JsonData> dec_CardAndHp;
	}
	#endregion
	
	#region CardCharacter
	public static partial class JsonExtensions
	{
		static Func<CardCharacter, JsonData> dec_CardCharacter;
	}
	#endregion
	
	#region CardCharacterMaster
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for CardCharacterMaster, the element type of the card list in the initial-card
		/// response.
		/// </summary>
		static Func<CardCharacterMaster, JsonData> dec_CardCharacterMaster;
	}
	#endregion
	
	#region CardRarityMaster
	public static partial class JsonExtensions
	{
		static Func<CardRarityMaster, JsonData> dec_CardRarityMaster;
	}
	#endregion
	
	#region ChargeItemMaster
	public static partial class JsonExtensions
	{
		static Func<ChargeItemMaster, JsonData> dec_ChargeItemMaster;
	}
	#endregion
	
	#region ChargeStatus
	public static partial class JsonExtensions
	{
		static Func<ChargeStatus, JsonData> dec_ChargeStatus;
	}
	#endregion
	
	#region CombatPowerRankMaster
	public static partial class JsonExtensions
	{
		static Func<CombatPowerRankMaster, JsonData> dec_CombatPowerRankMaster;
	}
	#endregion
	
	#region CpProductMaster
	public static partial class JsonExtensions
	{
		static Func<CpProductMaster, JsonData> dec_CpProductMaster;
	}
	#endregion
	
	#region DelayQueue
	public static partial class JsonExtensions
	{
		static Func<DelayQueue, JsonData> dec_DelayQueue;
	}
	#endregion
	
	#region DependenceFacilityMaster
	public static partial class JsonExtensions
	{
		static Func<DependenceFacilityMaster, JsonData> dec_DependenceFacilityMaster;
	}
	#endregion
	
	#region DependenceFacilityMasterGroup
	public static partial class JsonExtensions
	{
		static Func<DependenceFacilityMasterGroup, JsonData> dec_DependenceFacilityMasterGroup;
	}
	#endregion
	
	#region DuelReport
	public static partial class JsonExtensions
	{
		static Func<DuelReport, JsonData> dec_DuelReport;
	}
	#endregion
	
	#region DuelUser
	public static partial class JsonExtensions
	{
		static Func<DuelUser, JsonData> dec_DuelUser;
	}
	#endregion
	
	#region Dungeon
	public static partial class JsonExtensions
	{
		static Func<Dungeon, JsonData> dec_Dungeon;
	}
	#endregion
	
	#region DungeonCharacterGrowInfo
	public static partial class JsonExtensions
	{
		static Func<DungeonCharacterGrowInfo, JsonData> dec_DungeonCharacterGrowInfo;
	}
	#endregion
	
	#region DungeonReport
	public static partial class JsonExtensions
	{
		static Func<DungeonReport, JsonData> dec_DungeonReport;
	}
	#endregion
	
	#region ElementCompatibility
	public static partial class JsonExtensions
	{
		static Func<ElementCompatibility, JsonData> dec_ElementCompatibility;
	}
	#endregion
	
	#region Expression
	public static partial class JsonExtensions
	{
		static Func<Expression, JsonData> dec_Expression;
	}
	#endregion
	
	#region ExpressionParameter
	public static partial class JsonExtensions
	{
		static Func<ExpressionParameter, JsonData> dec_ExpressionParameter;
	}
	#endregion
	
	#region Facility
	public static partial class JsonExtensions
	{
		static Func<Facility, JsonData> dec_Facility;
	}
	#endregion
	
	#region FacilityLevelMaster
	public static partial class JsonExtensions
	{
		static Func<FacilityLevelMaster, JsonData> dec_FacilityLevelMaster;
	}
	#endregion
	
	#region FacilityMaster
	public static partial class JsonExtensions
	{
		static Func<FacilityMaster, JsonData> dec_FacilityMaster;
	}
	#endregion
	
	#region Fame
	public static partial class JsonExtensions
	{
		static Func<Fame, JsonData> dec_Fame;
	}
	#endregion
	
	#region GameWorld
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for GameWorld, the element type of the game_world lists read by the two world
		/// responses.
		/// </summary>
		static Func<GameWorld, JsonData> dec_GameWorld;
	}
	#endregion
	
	#region HuntDetail
	public static partial class JsonExtensions
	{
		static Func<HuntDetail, JsonData> dec_HuntDetail;
	}
	#endregion
	
	#region KeyQuest
	public static partial class JsonExtensions
	{
		static Func<KeyQuest, JsonData> dec_KeyQuest;
	}
	#endregion
	
	#region LeagueDuel
	public static partial class JsonExtensions
	{
		static Func<LeagueDuel, JsonData> dec_LeagueDuel;
	}
	#endregion
	
	#region LeagueDuelReport
	public static partial class JsonExtensions
	{
		static Func<LeagueDuelReport, JsonData> dec_LeagueDuelReport;
	}
	#endregion
	
	#region LeagueResult
	public static partial class JsonExtensions
	{
		static Func<LeagueResult, JsonData> dec_LeagueResult;
	}
	#endregion
	
	#region LoginBonus
	public static partial class JsonExtensions
	{
		static Func<LoginBonus, JsonData> dec_LoginBonus;
	}
	#endregion
	
	#region LoginBonusItem
	public static partial class JsonExtensions
	{
		static Func<LoginBonusItem, JsonData> dec_LoginBonusItem;
	}
	#endregion
	
	#region LoginUserInfo
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for LoginUserInfo, the nested type built by several login and registration
		/// responses.
		/// </summary>
		static Func<LoginUserInfo, JsonData> dec_LoginUserInfo;
	}
	#endregion
	
	#region LotCardMaster
	public static partial class JsonExtensions
	{
		static Func<LotCardMaster, JsonData> dec_LotCardMaster;
	}
	#endregion
	
	#region MapTile
	public static partial class JsonExtensions
	{
		static Func<MapTile, JsonData> dec_MapTile;
	}
	#endregion
	
	#region MapTileMaster
	public static partial class JsonExtensions
	{
		static Func<MapTileMaster, JsonData> dec_MapTileMaster;
	}
	#endregion
	
	#region MasterVersion
	public static partial class JsonExtensions
	{
		static Func<MasterVersion, JsonData> dec_MasterVersion;
	}
	#endregion
	
	#region MatchResult
	public static partial class JsonExtensions
	{
		static Func<MatchResult, JsonData> dec_MatchResult;
	}
	#endregion
	
	#region MaterialPanel
	public static partial class JsonExtensions
	{
		static Func<MaterialPanel, JsonData> dec_MaterialPanel;
	}
	#endregion
	
	#region NewInfoNotification
	public static partial class JsonExtensions
	{
		static Func<NewInfoNotification, JsonData> dec_NewInfoNotification;
	}
	#endregion
	
	#region OneLineMessage
	public static partial class JsonExtensions
	{
		static Func<OneLineMessage, JsonData> dec_OneLineMessage;
	}
	#endregion
	
	#region Position
	public static partial class JsonExtensions
	{
		static Func<Position, JsonData> dec_Position;
	}
	#endregion
	
	#region PushNotification
	public static partial class JsonExtensions
	{
		static Func<PushNotification, JsonData> dec_PushNotification;
	}
	#endregion
	
	#region Quest
	public static partial class JsonExtensions
	{
		static Func<Quest, JsonData> dec_Quest;
	}
	#endregion
	
	#region QueueBattle
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for QueueBattle, the type of the queue member of the dispatch response.
		/// </summary>
		static Func<QueueBattle, JsonData> dec_QueueBattle;
	}
	#endregion
	
	#region QueueFacility
	public static partial class JsonExtensions
	{
		static Func<QueueFacility, JsonData> dec_QueueFacility;
	}
	#endregion
	
	#region QueueTerritory
	public static partial class JsonExtensions
	{
		static Func<QueueTerritory, JsonData> dec_QueueTerritory;
	}
	#endregion
	
	#region QueueTroop
	public static partial class JsonExtensions
	{
		static Func<QueueTroop, JsonData> dec_QueueTroop;
	}
	#endregion
	
	#region RecommendedAlliance
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for RecommendedAlliance, the element type of the recommended alliance list.
		/// </summary>
		static Func<RecommendedAlliance, JsonData> dec_RecommendedAlliance;
	}
	#endregion
	
	#region ReduceTimeDungeonHuntMaster
	public static partial class JsonExtensions
	{
		static Func<ReduceTimeDungeonHuntMaster, JsonData> dec_ReduceTimeDungeonHuntMaster;
	}
	#endregion
	
	#region ResourceInfo
	public static partial class JsonExtensions
	{
		static Func<ResourceInfo, JsonData> dec_ResourceInfo;
	}
	#endregion
	
	#region ResourceSet
	public static partial class JsonExtensions
	{
		static Func<ResourceSet, JsonData> dec_ResourceSet;
	}
	#endregion
	
	#region ResourceStatus
	public static partial class JsonExtensions
	{
		static Func<ResourceStatus, JsonData> dec_ResourceStatus;
	}
	#endregion
	
	#region RewardItem
	public static partial class JsonExtensions
	{
		static Func<RewardItem, JsonData> dec_RewardItem;
	}
	#endregion
	
	#region SimpleUser
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for SimpleUser, the element type of the user list in the forced-login user
		/// response.
		/// </summary>
		static Func<SimpleUser, JsonData> dec_SimpleUser;
	}
	#endregion
	
	#region SimpleVillage
	public static partial class JsonExtensions
	{
		static Func<SimpleVillage, JsonData> dec_SimpleVillage;
	}
	#endregion
	
	#region Skill
	public static partial class JsonExtensions
	{
		static Func<Skill, JsonData> dec_Skill;
	}
	#endregion
	
	#region SkillMaster
	public static partial class JsonExtensions
	{
		static Func<SkillMaster, JsonData> dec_SkillMaster;
	}
	#endregion
	
	#region SkillStock
	public static partial class JsonExtensions
	{
		static Func<SkillStock, JsonData> dec_SkillStock;
	}
	#endregion
	
	#region SmallMasters
	public static partial class JsonExtensions
	{
		static Func<SmallMasters, JsonData> dec_SmallMasters;
	}
	#endregion
	
	#region TakingOverSubWorldCards
	public static partial class JsonExtensions
	{
		static Func<TakingOverSubWorldCards, JsonData> dec_TakingOverSubWorldCards;
	}
	#endregion
	
	#region TakingOverWorldInfo
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for TakingOverWorldInfo, one of the two list element types in the takeover world
		/// response.
		/// </summary>
		static Func<TakingOverWorldInfo, JsonData> dec_TakingOverWorldInfo;
	}
	#endregion
	
	#region TakingOverWorldItem
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for TakingOverWorldItem, the other list element type in the takeover world
		/// response.
		/// </summary>
		static Func<TakingOverWorldItem, JsonData> dec_TakingOverWorldItem;
	}
	#endregion
	
	#region TeamMember
	public static partial class JsonExtensions
	{
		static Func<TeamMember, JsonData> dec_TeamMember;
	}
	#endregion
	
	#region TerritoryLevelMaster
	public static partial class JsonExtensions
	{
		static Func<TerritoryLevelMaster, JsonData> dec_TerritoryLevelMaster;
	}
	#endregion
	
	#region TroopEffectRatio
	public static partial class JsonExtensions
	{
		static Func<TroopEffectRatio, JsonData> dec_TroopEffectRatio;
	}
	#endregion
	
	#region UnionCostMaster
	public static partial class JsonExtensions
	{
		static Func<UnionCostMaster, JsonData> dec_UnionCostMaster;
	}
	#endregion
	
	#region Unit
	public static partial class JsonExtensions
	{
		static Func<Unit, JsonData> dec_Unit;
	}
	#endregion
	
	#region UnitTroopStatus
	public static partial class JsonExtensions
	{
		static Func<UnitTroopStatus, JsonData> dec_UnitTroopStatus;
	}
	#endregion
	
	#region UnitUnlockMaster
	public static partial class JsonExtensions
	{
		static Func<UnitUnlockMaster, JsonData> dec_UnitUnlockMaster;
	}
	#endregion
	
	#region UserPoint
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Slot for UserPoint, the nested type that both charge responses read under user_point.
		/// </summary>
		static Func<UserPoint, JsonData> dec_UserPoint;
	}
	#endregion
	
	#region Village
	public static partial class JsonExtensions
	{
		/// <summary>
		/// Last slot in the group. Like the others it has default private access, so only code
		/// inside the JsonExtensions partial class can read or assign it.
		/// </summary>
		static Func<Village, JsonData> dec_Village;
	}
	#endregion
	
	#endregion
}
