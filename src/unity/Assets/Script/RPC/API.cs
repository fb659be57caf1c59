/*
 * Builds request coroutines for server endpoints. Each full method fills a JsonData argument
 * object, steps PostTextFromWww and yields its items back so that a calling coroutine waits on the
 * transfer, then routes the result. The transfer reports through two callbacks that write captured
 * locals. A non-null errorText goes to the error handler; anything else, including a null text, is
 * handed to ParseResponse, which builds the typed response and passes it on to success. Short
 * overloads forward with null for the error handler, cancel hook and progress callback. Every
 * method shares BaseUrl, ErrorHandler, DefaultErrorMessage and TIMEOUT with the rest of the
 * partial class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson.Solleren;
using UnityEngine;

namespace FennoRo.RPC
{
	public partial class API : APIInterface, IResponseRaiser
	{
		/// <summary>
		/// Sends village_id to the construction charge endpoint. Because this is an iterator
		/// method, none of the body runs until the returned IEnumerator is stepped, for example by
		/// a coroutine runner.
		/// </summary>
		public IEnumerator FinishConstructionNow(int villageId, Action<FinishConstructionNowResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/facility/charge.php";
			// Keys set on args are the fields handed to PostTextFromWww. Here only village_id is
			// needed, so villageId 7 gives a single field village_id = 7.
			var args = new JsonData();
			args["village_id"] = villageId;
			// Both locals start null, so after the loop a null errorText means the failure
			// callback never wrote to it. The lambdas below capture these locals and set them
			// while the loop is being stepped.
			string text = null;
			string errorText = null;
			// Each item is yielded unchanged, so the outer coroutine suspends exactly as
			// PostTextFromWww asks. throwIfCancelRequested and reportProgress are passed straight
			// through. Any exception raised while stepping ends this iterator before either branch
			// below runs.
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			// The fallback is picked only after the transfer, so ErrorHandler is read at
			// completion time, not when the call was made. With a null argument, the class-wide
			// handler serves the failure branch and is also the handler given to ParseResponse.
			if (error == null)
				error = ErrorHandler;
			// Every transport failure is reported with the TIMEOUT code, whatever errorText says,
			// and with a null third argument. Debug builds append a newline, the full URL, the
			// argument JSON, another newline and errorText to DefaultErrorMessage. Release builds
			// append an empty string, so only the default message remains. success is wrapped in a
			// lambda that ParseResponse invokes; the failure branch never calls it.
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<FinishConstructionNowResponse>("FinishConstructionNow", text, jsonData => FinishConstructionNowResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Polls the new-info endpoint with only a success callback. Failures reach ErrorHandler,
		/// because the full method replaces the null handler.
		/// </summary>
		public IEnumerator CheckNewInfo(Action<CheckNewInfoResponse> success)
		{
			// Returns the full method's iterator without stepping it. No request starts until the
			// caller runs the enumerator.
			return this.CheckNewInfo(success, null, null, null);
		}

		/// <summary>
		/// Adds no keys to args, so this endpoint gets no parameters from the client, only the
		/// request itself.
		/// </summary>
		public IEnumerator CheckNewInfo(Action<CheckNewInfoResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/info/check_new.php";
			var args = new JsonData();
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			// Same failure routing as every other method. In debug builds, the path
			// "/info/check_new.php" in the message shows which endpoint failed.
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<CheckNewInfoResponse>("CheckNewInfo", text, jsonData => CheckNewInfoResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Forwards the optional messageIdC unchanged, with no handlers attached.
		/// </summary>
		public IEnumerator CheckOneLineMessage(int? messageIdC, Action<CheckOneLineMessageResponse> success)
		{
			return this.CheckOneLineMessage(messageIdC, success, null, null, null);
		}

		public IEnumerator CheckOneLineMessage(int? messageIdC, Action<CheckOneLineMessageResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/info/check_oneline.php";
			var args = new JsonData();
			// A null id leaves message_id_c out of the arguments entirely, rather than sending a
			// JSON null. An id of 0 is not null and is sent as 0.
			if (messageIdC != null)
				args["message_id_c"] = messageIdC.Value;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<CheckOneLineMessageResponse>("CheckOneLineMessage", text, jsonData => CheckOneLineMessageResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the alliance message request. It returns the full iterator unstarted.
		/// </summary>
		public IEnumerator GetOneLineMessages(int? latestMessageId, int messageCount, Action<GetOneLineMessagesResponse> success)
		{
			return this.GetOneLineMessages(latestMessageId, messageCount, success, null, null, null);
		}

		/// <summary>
		/// Posts to the alliance messages endpoint with an optional starting id and a required
		/// count.
		/// </summary>
		public IEnumerator GetOneLineMessages(int? latestMessageId, int messageCount, Action<GetOneLineMessagesResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/alliance/get_messages.php";
			var args = new JsonData();
			// The id is omitted when null. For example, (null, 20) sends only message_count 20,
			// while (15, 20) sends latest_message_id 15 and message_count 20.
			if (latestMessageId != null)
				args["latest_message_id"] = latestMessageId.Value;
			// messageCount is always sent, and nothing here checks its range, so 0 or a negative
			// count reaches the server as given.
			args["message_count"] = messageCount;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<GetOneLineMessagesResponse>("GetOneLineMessages", text, jsonData => GetOneLineMessagesResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form that fetches stored user preferences with default handling.
		/// </summary>
		public IEnumerator GetUserPrefs(Action<GetUserPrefsResponse> success)
		{
			return this.GetUserPrefs(success, null, null, null);
		}

		/// <summary>
		/// Sends no arguments; the preference data comes back inside GetUserPrefsResponse, built by
		/// ParseResponse.
		/// </summary>
		public IEnumerator GetUserPrefs(Action<GetUserPrefsResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/client/get_user_prefs.php";
			var args = new JsonData();
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<GetUserPrefsResponse>("GetUserPrefs", text, jsonData => GetUserPrefsResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Forwards the preference payload and the optional partial flag unchanged.
		/// </summary>
		public IEnumerator SetUserPrefs(string data, bool? partialUpdate, Action<SetUserPrefsResponse> success)
		{
			return this.SetUserPrefs(data, partialUpdate, success, null, null, null);
		}

		/// <summary>
		/// Writes user preferences. data is passed through as a string, so the caller controls its
		/// format.
		/// </summary>
		public IEnumerator SetUserPrefs(string data, bool? partialUpdate, Action<SetUserPrefsResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/client/set_user_prefs.php";
			var args = new JsonData();
			// data is always set, even when null; only partialUpdate is treated as optional.
			args["data"] = data;
			// Only a null partialUpdate is omitted. false is sent as an explicit false, so the
			// server can tell no value from false.
			if (partialUpdate != null)
				args["partial_update"] = partialUpdate.Value;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<SetUserPrefsResponse>("SetUserPrefs", text, jsonData => SetUserPrefsResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the map request. sideLength may be null.
		/// </summary>
		public IEnumerator GetMap(int mapX, int mapY, int? sideLength, Action<GetMapResponse> success)
		{
			return this.GetMap(mapX, mapY, sideLength, success, null, null, null);
		}

		/// <summary>
		/// Requests map data around a coordinate. The two coordinates are required and the side
		/// length is optional.
		/// </summary>
		public IEnumerator GetMap(int mapX, int mapY, int? sideLength, Action<GetMapResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/map/map.php";
			var args = new JsonData();
			args["map_x"] = mapX;
			args["map_y"] = mapY;
			// GetMap(10, 20, null) sends only map_x 10 and map_y 20. GetMap(10, 20, 5) also sends
			// side_length 5. No bounds or sign check is done on any of the three.
			if (sideLength != null)
				args["side_length"] = sideLength.Value;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<GetMapResponse>("GetMap", text, jsonData => GetMapResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the tile outline request. ix and iy are forwarded as given.
		/// </summary>
		public IEnumerator GetMapOutline(int ix, int iy, Action<GetMapOutlineResponse> success)
		{
			return this.GetMapOutline(ix, iy, success, null, null, null);
		}

		/// <summary>
		/// Both indices are required ints and are sent under the keys ix and iy, with no range
		/// check.
		/// </summary>
		public IEnumerator GetMapOutline(int ix, int iy, Action<GetMapOutlineResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/map/tile_outline.php";
			var args = new JsonData();
			args["ix"] = ix;
			args["iy"] = iy;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<GetMapOutlineResponse>("GetMapOutline", text, jsonData => GetMapOutlineResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the bookmark write. Name and id may each be null.
		/// </summary>
		public IEnumerator SetBookmarkMap(int mapX, int mapY, string bookmarkMapName, int? bookmarkMapId, Action<SetBookmarkMapResponse> success)
		{
			return this.SetBookmarkMap(mapX, mapY, bookmarkMapName, bookmarkMapId, success, null, null, null);
		}

		/// <summary>
		/// Saves a map bookmark. The coordinates are always sent; the name and the id are added
		/// only when present.
		/// </summary>
		public IEnumerator SetBookmarkMap(int mapX, int mapY, string bookmarkMapName, int? bookmarkMapId, Action<SetBookmarkMapResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/map/set_bookmark.php";
			var args = new JsonData();
			args["map_x"] = mapX;
			args["map_y"] = mapY;
			// A null name is omitted, but an empty string is still sent as a field. Each optional
			// field is checked on its own, so any mix of name and id may be present.
			if (bookmarkMapName != null)
				args["bookmark_map_name"] = bookmarkMapName;
			if (bookmarkMapId != null)
				args["bookmark_map_id"] = bookmarkMapId.Value;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<SetBookmarkMapResponse>("SetBookmarkMap", text, jsonData => SetBookmarkMapResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the bookmark read. A null id is forwarded as null.
		/// </summary>
		public IEnumerator GetBookmarkMap(int? bookmarkMapId, Action<GetBookmarkMapResponse> success)
		{
			return this.GetBookmarkMap(bookmarkMapId, success, null, null, null);
		}

		/// <summary>
		/// Reads bookmarks. A null bookmarkMapId sends no arguments at all, while a value sends
		/// just bookmark_map_id.
		/// </summary>
		public IEnumerator GetBookmarkMap(int? bookmarkMapId, Action<GetBookmarkMapResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/map/get_bookmark.php";
			var args = new JsonData();
			if (bookmarkMapId != null)
				args["bookmark_map_id"] = bookmarkMapId.Value;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<GetBookmarkMapResponse>("GetBookmarkMap", text, jsonData => GetBookmarkMapResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the bookmark delete. It needs a concrete id.
		/// </summary>
		public IEnumerator DeleteBookmarkMap(int bookmarkMapId, Action<DeleteBookmarkMapResponse> success)
		{
			return this.DeleteBookmarkMap(bookmarkMapId, success, null, null, null);
		}

		/// <summary>
		/// Unlike the read and write calls, the id here is a plain int, so bookmark_map_id is
		/// always present in the request.
		/// </summary>
		public IEnumerator DeleteBookmarkMap(int bookmarkMapId, Action<DeleteBookmarkMapResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/map/delete_bookmark.php";
			var args = new JsonData();
			args["bookmark_map_id"] = bookmarkMapId;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<DeleteBookmarkMapResponse>("DeleteBookmarkMap", text, jsonData => DeleteBookmarkMapResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the delay queue request. Either sequence may be null.
		/// </summary>
		public IEnumerator GetDelayQueue(IEnumerable<int?> cityQueueId, IEnumerable<int?> battleQueueId, Action<GetDelayQueueResponse> success)
		{
			return this.GetDelayQueue(cityQueueId, battleQueueId, success, null, null, null);
		}

		/// <summary>
		/// Sends two optional lists of queue ids, each converted with ToJsonData.
		/// </summary>
		public IEnumerator GetDelayQueue(IEnumerable<int?> cityQueueId, IEnumerable<int?> battleQueueId, Action<GetDelayQueueResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/queue/delay_queue.php";
			var args = new JsonData();
			// Each list is added only when the sequence itself is non-null. An empty but non-null
			// sequence is still converted and sent, and null elements inside it are passed to
			// ToJsonData as they are.
			if (cityQueueId != null)
				args["city_queue_id"] = cityQueueId.ToJsonData(null);
			if (battleQueueId != null)
				args["battle_queue_id"] = battleQueueId.ToJsonData(null);
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<GetDelayQueueResponse>("GetDelayQueue", text, jsonData => GetDelayQueueResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the level-up union. All arguments are forwarded unchanged.
		/// </summary>
		public IEnumerator UnionLevelUp(int baseCardId, IEnumerable<int> materialCardId, bool chargeFlg, Action<UnionLevelUpResponse> success)
		{
			return this.UnionLevelUp(baseCardId, materialCardId, chargeFlg, success, null, null, null);
		}

		/// <summary>
		/// Sends one base card, a sequence of material cards and a charge flag to the level-up
		/// endpoint.
		/// </summary>
		public IEnumerator UnionLevelUp(int baseCardId, IEnumerable<int> materialCardId, bool chargeFlg, Action<UnionLevelUpResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/union/levelup.php";
			var args = new JsonData();
			args["base_card_id"] = baseCardId;
			// Unlike the queue ids in GetDelayQueue, materialCardId has no null guard here; it is
			// always converted and sent. chargeFlg is a plain bool and is always sent too.
			args["material_card_id"] = materialCardId.ToJsonData(null);
			args["charge_flg"] = chargeFlg;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<UnionLevelUpResponse>("UnionLevelUp", text, jsonData => UnionLevelUpResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the skill union. It returns the full iterator unstarted.
		/// </summary>
		public IEnumerator UnionAddSkill(int skillId, int baseCardId, int materialCardId, bool chargeFlg, Action<UnionAddSkillResponse> success)
		{
			return this.UnionAddSkill(skillId, baseCardId, materialCardId, chargeFlg, success, null, null, null);
		}

		/// <summary>
		/// Takes a single material card id as an int, unlike UnionLevelUp's sequence. All four
		/// fields are required and always sent.
		/// </summary>
		public IEnumerator UnionAddSkill(int skillId, int baseCardId, int materialCardId, bool chargeFlg, Action<UnionAddSkillResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/union/add_skill.php";
			var args = new JsonData();
			args["skill_id"] = skillId;
			args["base_card_id"] = baseCardId;
			args["material_card_id"] = materialCardId;
			args["charge_flg"] = chargeFlg;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<UnionAddSkillResponse>("UnionAddSkill", text, jsonData => UnionAddSkillResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Short form of the odds query. It forwards the two card ids.
		/// </summary>
		public IEnumerator GetOddsAddSkill(int baseCardId, int materialCardId, Action<GetOddsAddSkillResponse> success)
		{
			return this.GetOddsAddSkill(baseCardId, materialCardId, success, null, null, null);
		}

		/// <summary>
		/// Sends the same two card ids as UnionAddSkill but no skill id or charge flag, and returns
		/// the result through GetOddsAddSkillResponse.
		/// </summary>
		public IEnumerator GetOddsAddSkill(int baseCardId, int materialCardId, Action<GetOddsAddSkillResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			string path = "/union/odds_add_skill.php";
			var args = new JsonData();
			args["base_card_id"] = baseCardId;
			args["material_card_id"] = materialCardId;
			string text = null;
			string errorText = null;
			foreach (object x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, (x => text = x), (x => errorText = x)))
			yield return x;
			if (error == null)
				error = ErrorHandler;
			if (errorText != null)
				error(TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + (BaseUrl + path) + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
			else
				ParseResponse<GetOddsAddSkillResponse>("GetOddsAddSkill", text, jsonData => GetOddsAddSkillResponse.Parse(jsonData), x => success(x), error);
		}

		/// <summary>
		/// Forwards villageId, unitId and the cardId sequence unchanged, with null for the error
		/// handler, cancel hook and progress callback. Like the other short forms, it returns the
		/// full method's iterator without stepping it.
		/// </summary>
		public IEnumerator SetUnitCardCharacter(int villageId, int unitId, IEnumerable<int?> cardId, Action<SetUnitCardCharacterResponse> success)
		{
			return this.SetUnitCardCharacter(villageId, unitId, cardId, success, null, null, null);
		}
	}
}
