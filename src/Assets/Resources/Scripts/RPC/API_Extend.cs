/*
 * Wraps server endpoints as coroutine-style methods of the API partial class, mostly as overload
 * pairs: a short form that passes null for the error handler, cancellation hook and progress
 * callback, and a full form that does the work. The full form packs its arguments into a JsonData
 * object under snake_case keys and posts it to BaseUrl plus a fixed path through PostTextFromWww.
 * It then re-yields every item of that enumerator, so the caller's coroutine waits for the
 * transfer. The two callbacks capture either the response text or an error text into locals that
 * are read after the loop. A transport error goes to the error handler under the TIMEOUT code;
 * otherwise the text, the response type's Parse method and the success callback go to
 * ParseResponse.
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
		/// Convenience form: only the request values and the success callback are needed, and the
		/// full overload then resolves the missing error handler to ErrorHandler.
		/// </summary>
		public IEnumerator GetInfoMyCardBilling(string apiName, string apiParam, Action<GetInfoMyCardBillingResponse> success)
		{
		    // Returns the full overload's enumerator unchanged, so the caller must still iterate
		    // it (for example with StartCoroutine) before anything is sent.
		    return GetInfoMyCardBilling(
		        apiName, apiParam, success, null, null, null);
		}
			
		/// <summary>
		/// Full form, and the template every full overload here follows. Because the body is an
		/// iterator, none of it runs when the method is called; the request is built and posted
		/// only once the returned enumerator is first advanced.
		/// </summary>
		public IEnumerator GetInfoMyCardBilling(
		    string apiName, string apiParam,
		    Action<GetInfoMyCardBillingResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			// Appended to BaseUrl by plain string concatenation, so the path carries its own
			// leading slash and BaseUrl must not end with one.
			var path = "/mycard/mycard_getinfo_billing.php";
		    
			// Both keys are set unconditionally here, unlike the optional fields in later methods
			// that are left out when their argument is null.
			var args = new JsonData();
			args["api_name"] = apiName;
args["api_param"] = apiParam;
			
		    // Filled by the two callbacks given to PostTextFromWww and read only after the loop
		    // below has drained it, so they reflect the finished request.
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    // Re-yields each item so a coroutine running this method is suspended on the same
		    // steps as the transfer; the cancellation and progress hooks are handed to
		    // PostTextFromWww unchanged.
		    foreach (var item in w) yield return item;
		    
            // The default is chosen only after the request has finished, so it uses whatever
            // ErrorHandler holds at that moment rather than when the call started.
            if (error == null)
                error = ErrorHandler;
    
		    // A non-null error text takes priority: it is reported and ParseResponse is skipped,
		    // whatever text may also have been captured.
		    if (errorText != null)
		    {
		        // Every transport error is reported with the TIMEOUT code, whatever its real
		        // cause. Release builds show only DefaultErrorMessage; debug builds append the
		        // URL, the request JSON and the raw error text.
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    // Ends the enumerator so the parsing step below never runs after a transport
			    // failure.
			    yield break;
		    }

            // The string labels this call for ParseResponse; the raw text, this response type's
            // Parse method, the wrapped success callback and the resolved error handler go with
            // it, and what a malformed or failed response triggers is decided there.
            ParseResponse("GetInfoMyCardBilling", text, GetInfoMyCardBillingResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// All five values are strings, price included, so the amount is posted exactly as the
		/// caller formats it.
		/// </summary>
		public IEnumerator ChargeCpMyCardBilling(string userId, string worldId, string serviceId, string price, string itemId, Action<ChargeCpMyCardBillingResponse> success)
		{
		    return ChargeCpMyCardBilling(
		        userId, worldId, serviceId, price, itemId, success, null, null, null);
		}
			
		/// <summary>
		/// Same flow as GetInfoMyCardBilling; only the path, the five fields and the response type
		/// differ.
		/// </summary>
		public IEnumerator ChargeCpMyCardBilling(
		    string userId, string worldId, string serviceId, string price, string itemId,
		    Action<ChargeCpMyCardBillingResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/mycard/mycard_cpcharge_billing.php";
		    
			var args = new JsonData();
			// No field in this request has a null check, so every key is written whatever its
			// argument holds.
			args["user_id"] = userId;
args["world_id"] = worldId;
args["service_id"] = serviceId;
args["price"] = price;
args["item_id"] = itemId;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("ChargeCpMyCardBilling", text, ChargeCpMyCardBillingResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Unlike the billing charge, the user id here is an int, so it reaches the request as a
		/// JSON number rather than a string.
		/// </summary>
		public IEnumerator ChargeCpMyCardWallet(int userId, string worldId, string itemId, Action<ChargeCpMyCardWalletResponse> success)
		{
		    return ChargeCpMyCardWallet(
		        userId, worldId, itemId, success, null, null, null);
		}
			
		/// <summary>
		/// Same flow as the other full overloads, with three request fields.
		/// </summary>
		public IEnumerator ChargeCpMyCardWallet(
		    int userId, string worldId, string itemId,
		    Action<ChargeCpMyCardWalletResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/mycard/mycard_cpcharge_wallet.php";
		    
			var args = new JsonData();
			// userId is stored as a number while worldId and itemId stay strings, so the two
			// charge calls encode the same user id differently.
			args["user_id"] = userId;
args["world_id"] = worldId;
args["item_id"] = itemId;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("ChargeCpMyCardWallet", text, ChargeCpMyCardWalletResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Takes no request values; only the success callback is supplied.
		/// </summary>
		public IEnumerator GetNoticeUpdateDate(Action<GetNoticeUpdateDateResponse> success)
		{
		    return GetNoticeUpdateDate(
		        success, null, null, null);
		}
			
		/// <summary>
		/// Same flow as the other full overloads, but with nothing to put in the request body.
		/// </summary>
		public IEnumerator GetNoticeUpdateDate(
		    Action<GetNoticeUpdateDateResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/announce.php";
		    
			// The args object stays empty but is still posted, and in a debug build it is still
			// serialised into the error message.
			var args = new JsonData();
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("GetNoticeUpdateDate", text, GetNoticeUpdateDateResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// No request values are taken; the endpoint is chosen by its path alone.
		/// </summary>
		public IEnumerator GetRecommendedAlliance(Action<GetRecommendedAllianceResponse> success)
		{
		    return GetRecommendedAlliance(
		        success, null, null, null);
		}
			
		public IEnumerator GetRecommendedAlliance(
		    Action<GetRecommendedAllianceResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/alliance/recommendation.php";
		    
			// Empty request body, as with GetNoticeUpdateDate.
			var args = new JsonData();
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("GetRecommendedAlliance", text, GetRecommendedAllianceResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Forwards the alliance id with null for the three optional hooks.
		/// </summary>
		public IEnumerator RequestJoinAlliance(int allianceId, Action<RequestJoinAllianceResponse> success)
		{
		    return RequestJoinAlliance(
		        allianceId, success, null, null, null);
		}
			
		public IEnumerator RequestJoinAlliance(
		    int allianceId,
		    Action<RequestJoinAllianceResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/alliance/join.php";
		    
			var args = new JsonData();
			// allianceId is an int, so it goes out as a JSON number.
			args["alliance_id"] = allianceId;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        // Worked example for a join with allianceId 5 in a debug build: the message is
		        // DefaultErrorMessage, a newline, BaseUrl + "/alliance/join.php", a space,
		        // {"alliance_id":5}, a newline and the error text.
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("RequestJoinAlliance", text, RequestJoinAllianceResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// clientVersion may be null; the full overload then leaves its key out of the request.
		/// </summary>
		public IEnumerator GetGameWorld(string loginToken, string clientVersion, Action<GetGameWorldResponse> success)
		{
		    return GetGameWorld(
		        loginToken, clientVersion, success, null, null, null);
		}
			
		public IEnumerator GetGameWorld(
		    string loginToken, string clientVersion,
		    Action<GetGameWorldResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/game_world.php";
		    
			var args = new JsonData();
			args["login_token"] = loginToken;
// With clientVersion null the client_version key never appears in the posted JSON, instead of
// being sent with a null value; login_token is always written.
if (clientVersion != null)    args["client_version"] = clientVersion;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("GetGameWorld", text, GetGameWorldResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// canOffer is a nullable bool so the caller can leave it unset; worldId is an int and the
		/// other values are strings.
		/// </summary>
		public IEnumerator UserLoginWorld(string loginToken, int worldId, string deviceName, string deviceToken, bool? canOffer, Action<UserLoginWorldResponse> success)
		{
		    return UserLoginWorld(
		        loginToken, worldId, deviceName, deviceToken, canOffer, success, null, null, null);
		}
			
		/// <summary>
		/// The request mixes always-sent fields (token, world, device name) with two optional ones,
		/// deviceToken and canOffer.
		/// </summary>
		public IEnumerator UserLoginWorld(
		    string loginToken, int worldId, string deviceName, string deviceToken, bool? canOffer,
		    Action<UserLoginWorldResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/world_login.php";
		    
			var args = new JsonData();
			args["login_token"] = loginToken;
args["world_id"] = worldId;
args["device_name"] = deviceName;
// deviceToken is left out when null, while deviceName is always written.
if (deviceToken != null)    args["device_token"] = deviceToken;
// Written only when canOffer has a value, and then its bool is stored, so the request can carry
// true, false or no can_offer key at all.
if (canOffer != null)    args["can_offer"] = canOffer != null ? (JsonData) canOffer.Value : null;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("UserLoginWorld", text, UserLoginWorldResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Takes no request values; forwards with null for the optional hooks.
		/// </summary>
		public IEnumerator GetInitialCard(Action<GetInitialCardResponse> success)
		{
		    return GetInitialCard(
		        success, null, null, null);
		}
			
		public IEnumerator GetInitialCard(
		    Action<GetInitialCardResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/initial_card.php";
		    
			// Empty request body; the endpoint is selected by path alone.
			var args = new JsonData();
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("GetInitialCard", text, GetInitialCardResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Takes no request values; forwards with null for the optional hooks.
		/// </summary>
		public IEnumerator GetDirectionInfo(Action<GetDirectionInfoResponse> success)
		{
		    return GetDirectionInfo(
		        success, null, null, null);
		}
			
		public IEnumerator GetDirectionInfo(
		    Action<GetDirectionInfoResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/direction_info.php";
		    
			// Empty request body, like the other parameterless startup calls.
			var args = new JsonData();
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("GetDirectionInfo", text, GetDirectionInfoResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Registration takes eight request values; invitationCode and deviceToken are the only
		/// ones the full overload may leave out.
		/// </summary>
		public IEnumerator UserRegist(string invitationCode, string loginToken, string userName, int cardNumber, int worldId, int directionId, string deviceName, string deviceToken, Action<UserRegistResponse> success)
		{
		    return UserRegist(
		        invitationCode, loginToken, userName, cardNumber, worldId, directionId, deviceName, deviceToken, success, null, null, null);
		}
			
		public IEnumerator UserRegist(
		    string invitationCode, string loginToken, string userName, int cardNumber, int worldId, int directionId, string deviceName, string deviceToken,
		    Action<UserRegistResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/regist.php";
		    
			var args = new JsonData();
			// Left out when null, so a registration without an invitation code sends no
			// invitation_code key.
			if (invitationCode != null)    args["invitation_code"] = invitationCode;
args["login_token"] = loginToken;
args["user_name"] = userName;
// cardNumber, worldId and directionId are ints and go out as JSON numbers; the string fields are
// written as given.
args["card_number"] = cardNumber;
args["world_id"] = worldId;
args["direction_id"] = directionId;
args["device_name"] = deviceName;
// deviceToken is optional here as in UserLoginWorld; deviceName is always written.
if (deviceToken != null)    args["device_token"] = deviceToken;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("UserRegist", text, UserRegistResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Forwards the login token and world id with null for the three optional hooks.
		/// </summary>
		public IEnumerator GetTakingOverWorld(string loginToken, int worldId, Action<GetTakingOverWorldResponse> success)
		{
		    return GetTakingOverWorld(
		        loginToken, worldId, success, null, null, null);
		}
			
		public IEnumerator GetTakingOverWorld(
		    string loginToken, int worldId,
		    Action<GetTakingOverWorldResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/taking_over_world.php";
		    
			var args = new JsonData();
			// Both keys are always written; worldId is an int and goes out as a number.
			args["login_token"] = loginToken;
args["world_id"] = worldId;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("GetTakingOverWorld", text, GetTakingOverWorldResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Forwards the login token and sub-world id with null for the three optional hooks.
		/// </summary>
		public IEnumerator GetSubWorldCardCharacter(string loginToken, int subWorldId, Action<GetSubWorldCardCharacterResponse> success)
		{
		    return GetSubWorldCardCharacter(
		        loginToken, subWorldId, success, null, null, null);
		}
			
		public IEnumerator GetSubWorldCardCharacter(
		    string loginToken, int subWorldId,
		    Action<GetSubWorldCardCharacterResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/sub_world_card_character.php";
		    
			var args = new JsonData();
			args["login_token"] = loginToken;
// The key is sub_world_id, distinct from the world_id key used by the neighbouring startup calls.
args["sub_world_id"] = subWorldId;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("GetSubWorldCardCharacter", text, GetSubWorldCardCharacterResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// subWorldCards may be null; the full overload then sends no sub_world_cards key.
		/// </summary>
		public IEnumerator TakeOverUserRegist(string loginToken, string userName, int worldId, int selectWorldId, int directionId, string deviceName, string deviceToken, IEnumerable<string> subWorldCards, Action<TakeOverUserRegistResponse> success)
		{
		    return TakeOverUserRegist(
		        loginToken, userName, worldId, selectWorldId, directionId, deviceName, deviceToken, subWorldCards, success, null, null, null);
		}
			
		public IEnumerator TakeOverUserRegist(
		    string loginToken, string userName, int worldId, int selectWorldId, int directionId, string deviceName, string deviceToken, IEnumerable<string> subWorldCards,
		    Action<TakeOverUserRegistResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/startup/take_over_regist.php";
		    
			var args = new JsonData();
			args["login_token"] = loginToken;
args["user_name"] = userName;
// worldId and selectWorldId go out under separate keys, world_id and select_world_id, both as
// numbers.
args["world_id"] = worldId;
args["select_world_id"] = selectWorldId;
args["direction_id"] = directionId;
args["device_name"] = deviceName;
if (deviceToken != null)    args["device_token"] = deviceToken;
// A non-null sequence is turned into JsonData through JsonExtensions.ToJsonData with null as its
// second argument; an empty sequence is not null, so its key is still written.
if (subWorldCards != null)    args["sub_world_cards"] = JsonExtensions.ToJsonData<string>(subWorldCards, null);
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("TakeOverUserRegist", text, TakeOverUserRegistResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Unit id, move type and target grid coordinates are all plain ints.
		/// </summary>
		public IEnumerator DispatchUnit(int unitId, int moveType, int targetX, int targetY, Action<DispatchUnitResponse> success)
		{
		    return DispatchUnit(
		        unitId, moveType, targetX, targetY, success, null, null, null);
		}
			
		public IEnumerator DispatchUnit(
		    int unitId, int moveType, int targetX, int targetY,
		    Action<DispatchUnitResponse> success,
		    RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			var path = "/battle/dispatch_unit.php";
		    
			var args = new JsonData();
			// All four values become JSON numbers, and no range check is made on the target
			// coordinates, so any int reaches the request unchanged.
			args["unit_id"] = unitId;
args["move_type"] = moveType;
args["target_x"] = targetX;
args["target_y"] = targetY;
			
		    string text = null;
		    string errorText = null;
		    var w = PostTextFromWww(BaseUrl+path, args, throwIfCancelRequested, reportProgress,
		        x => text = x,
		        x => errorText = x);
		    foreach (var item in w) yield return item;
		    
            if (error == null)
                error = ErrorHandler;
    
		    if (errorText != null)
		    {
		        error(TIMEOUT,
					    DefaultErrorMessage +
						(UnityEngine.Debug.isDebugBuild
						    ? "\n" + BaseUrl+path + " " + args.ToJson() + "\n" + errorText
						    : string.Empty),
						null);
			    yield break;
		    }

            ParseResponse("DispatchUnit", text, DispatchUnitResponse.Parse, x => success(x), error);
		}
		
		/// <summary>
		/// Forwards the village id and target coordinates with null for the error handler,
		/// cancellation hook and progress callback.
		/// </summary>
		public IEnumerator GetUnitTroopStatus(int villageId, int targetX, int targetY, Action<GetUnitTroopStatusResponse> success)
		{
		    return GetUnitTroopStatus(
		        villageId, targetX, targetY, success, null, null, null);
		}
	}
}
