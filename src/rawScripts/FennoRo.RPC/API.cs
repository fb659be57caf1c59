/*
 * Each method sends one POST to a fixed server path under BaseUrl and hands the parsed reply to a
 * typed success callback. Every full overload builds a JsonData object of named arguments, then
 * enumerates PostTextFromWww and re-yields its items, so whoever drives the returned enumerator
 * also drives the request. Two callbacks capture either the response body or an error text. After
 * the request ends, an error text goes to the caller's handler, or to ErrorHandler when none was
 * given, with the TIMEOUT code and stops there; otherwise the text and the response type's Parse
 * go to ParseResponse. Each short overload forwards with null for the error handler, cancellation
 * check and progress callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using LitJson.Solleren;

namespace FennoRo.RPC {
    public partial class API : APIInterface, IResponseRaiser
    {
        /// <summary>
        /// This method has only the full parameter list, so callers supply the error handler,
        /// cancellation check and progress callback themselves; a null error handler still falls
        /// back to ErrorHandler below. As an iterator, nothing runs, not even the request, until
        /// the returned enumerator is first advanced.
        /// </summary>
        public IEnumerator GetUnitTroopStatus(int villageId, int targetX, int targetY, Action<GetUnitTroopStatusResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			// The request URL is this path appended to BaseUrl, giving BaseUrl +
			// "/battle/unit_troop_status.php"; the same string appears again in the debug error
			// message.
			var path = "/battle/unit_troop_status.php";
			// The keys written here become the request arguments. With villageId 3, targetX 10 and
			// targetY -2, the object serializes as {"village_id":3,"target_x":10,"target_y":-2}.
			var args = new JsonData();
			args["village_id"] = villageId;
            args["target_x"] = targetX;
            args["target_y"] = targetY;
            // Both locals are filled by the callbacks passed to PostTextFromWww during the loop
            // below and read only after it ends. Because errorText is checked first, a non-null
            // errorText wins over any response that was also captured.
            string response = null;
            string errorText = null;
			// Each item PostTextFromWww yields is passed straight up to this enumerator's caller,
			// so the request advances only as this enumerator is advanced. The loop ends when that
			// sequence is exhausted; only then does response or errorText hold the outcome.
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            // The default is resolved after the request rather than before it, so it uses whatever
            // ErrorHandler holds when the reply arrives, not when the call was made.
            if (error == null)
                error = ErrorHandler;

            // Any error text is reported with the API.TIMEOUT code whatever its actual content,
            // and the response body is then ignored.
            if (errorText != null)
            {
                // In debug builds the message gets a newline, the full URL, the request JSON,
                // another newline and the raw error text appended. Release builds show only
                // DefaultErrorMessage. The third argument is passed as null.
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                // Ending the enumeration here keeps ParseResponse and the success callback from
                // running after a request error.
                yield break;
            }
            
            
            // ParseResponse receives the method name, the reply text, a lambda that turns the
            // reply JsonData into the typed response, the success callback and the resolved error
            // handler. Which of the two callbacks runs is decided inside ParseResponse.
            ParseResponse("GetUnitTroopStatus", response, jsonData => GetUnitTroopStatusResponse.Parse(jsonData), x => success(x), error: error);
	    }
		
        /// <summary>
        /// This overload is not an iterator. It returns the full overload's enumerator at once,
        /// passing null for the error handler, the cancellation check and the progress callback.
        /// </summary>
        public IEnumerator CancelQueueBattle(int queueId, Action<CancelQueueBattleResponse> success)
		{
			return CancelQueueBattle(queueId, success, null, null ,null);
		}

        /// <summary>
        /// Posts queueId as queue_id to the battle cancel path, then follows the same flow as
        /// above: request, error check with TIMEOUT, then parse into CancelQueueBattleResponse.
        /// </summary>
        public IEnumerator CancelQueueBattle(int queueId, Action<CancelQueueBattleResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/battle/cancel.php";
			var args = new JsonData();
			args["queue_id"] = queueId;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("CancelQueueBattle", response, jsonData => CancelQueueBattleResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Forwards both counts unchanged, with a null error handler, cancellation check and
        /// progress callback.
        /// </summary>
        public IEnumerator TrainTroop(int cardId, int trainCount, Action<TrainTroopResponse> success)
		{
			return TrainTroop(cardId, trainCount, success, null, null ,null);
		}

        /// <summary>
        /// Both values are sent as given, with no range check on the client. For example, cardId 12
        /// and trainCount 5 post {"card_id":12,"train_count":5} to the card train path.
        /// </summary>
        public IEnumerator TrainTroop(int cardId, int trainCount, Action<TrainTroopResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/card/train_troop.php";
			var args = new JsonData();
			args["card_id"] = cardId;
			args["train_count"] = trainCount;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("TrainTroop", response, jsonData => TrainTroopResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Returns the full overload's enumerator with null for the three optional arguments, so
        /// failures fall back to ErrorHandler.
        /// </summary>
        public IEnumerator CancelTrainTroop(int queueId, Action<CancelTrainTroopResponse> success)
		{
			return CancelTrainTroop(queueId, success, null, null ,null);
		}

        /// <summary>
        /// This queue_id is posted to the card path for cancelling training. It is a separate
        /// endpoint from the battle and facility cancel paths, even though all three take the same
        /// single argument.
        /// </summary>
        public IEnumerator CancelTrainTroop(int queueId, Action<CancelTrainTroopResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/card/cancel_train_troop.php";
			var args = new JsonData();
			args["queue_id"] = queueId;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("CancelTrainTroop", response, jsonData => CancelTrainTroopResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// cardId and deckType may both be null and are passed unchanged to the full overload,
        /// where a null value means its key is left out of the request.
        /// </summary>
        public IEnumerator GetCardCharacter(IEnumerable<int?> cardId, int? deckType, Action<GetCardCharacterResponse> success)
		{
			return GetCardCharacter(cardId, deckType, success, null, null ,null);
		}

        public IEnumerator GetCardCharacter(IEnumerable<int?> cardId, int? deckType, Action<GetCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/card/card_character.php";
			var args = new JsonData();
			// A null sequence leaves card_id out entirely. A non-null sequence, even an empty one,
			// is converted with ToJsonData<int?> and sent, and its elements are themselves
			// nullable.
			if (cardId != null)
			    args["card_id"] = cardId.ToJsonData<int?>();
			// deck_type is written only when deckType has a value, so a null deckType leaves the
			// key absent instead of sending a JSON null.
			if (deckType.HasValue)
			    args["deck_type"] = deckType.HasValue ? (JsonData) deckType.Value : null;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("GetCardCharacter", response, jsonData => GetCardCharacterResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Forwards the id sequence and success callback with null for the error handler, the
        /// cancellation check and the progress callback.
        /// </summary>
        public IEnumerator SellCardCharacter(IEnumerable<int> cardId, Action<SellCardCharacterResponse> success)
		{
			return SellCardCharacter(cardId, success, null, null ,null);
		}

        /// <summary>
        /// The ids here are non-nullable ints, and card_id is written without a null guard, unlike
        /// in GetCardCharacter. The request goes to the card remove path.
        /// </summary>
        public IEnumerator SellCardCharacter(IEnumerable<int> cardId, Action<SellCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/card/remove.php";
			var args = new JsonData();
			args["card_id"] = cardId.ToJsonData<int>();
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("SellCardCharacter", response, jsonData => SellCardCharacterResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Forwards the id sequence and the flag unchanged, with null for the three optional
        /// arguments.
        /// </summary>
        public IEnumerator ProtectCardCharacter(IEnumerable<int> cardId, bool protectFlg, Action<ProtectCardCharacterResponse> success)
		{
			return ProtectCardCharacter(cardId, protectFlg, success, null, null ,null);
		}

        /// <summary>
        /// One request applies the same protectFlg to every id in cardId.
        /// </summary>
        public IEnumerator ProtectCardCharacter(IEnumerable<int> cardId, bool protectFlg, Action<ProtectCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/card/protect.php";
			var args = new JsonData();
			args["card_id"] = cardId.ToJsonData<int>();
			// The bool becomes a JSON boolean, so protect_flg is sent as true or false rather than
			// as a number.
			args["protect_flg"] = protectFlg;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("ProtectCardCharacter", response, jsonData => ProtectCardCharacterResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Convenience form with null for the error handler, the cancellation check and the
        /// progress callback.
        /// </summary>
        public IEnumerator ReserveSkillStock(int cardId, int skillId, Action<ReserveSkillStockResponse> success)
		{
			return ReserveSkillStock(cardId, skillId, success, null, null ,null);
		}

        /// <summary>
        /// Posts the card_id and skill_id pair to the union reserve path. It has the same argument
        /// shape as CheckSkillStock, which goes to a different path.
        /// </summary>
        public IEnumerator ReserveSkillStock(int cardId, int skillId, Action<ReserveSkillStockResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/union/reserve_stock_skill.php";
			var args = new JsonData();
			args["card_id"] = cardId;
			args["skill_id"] = skillId;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("ReserveSkillStock", response, jsonData => ReserveSkillStockResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Forwards cardId and stockId with null for the three optional arguments.
        /// </summary>
        public IEnumerator UnionAddSkillStock(int cardId, int stockId, Action<UnionAddSkillStockResponse> success)
		{
			return UnionAddSkillStock(cardId, stockId, success, null, null ,null);
		}

        /// <summary>
        /// stock_id here is sent alongside card_id. For example, cardId 7 and stockId 2 post
        /// {"card_id":7,"stock_id":2}.
        /// </summary>
        public IEnumerator UnionAddSkillStock(int cardId, int stockId, Action<UnionAddSkillStockResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/union/add_stock_skill.php";
			var args = new JsonData();
			args["card_id"] = cardId;
			args["stock_id"] = stockId;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("UnionAddSkillStock", response, jsonData => UnionAddSkillStockResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Takes only a success callback and forwards null for everything else.
        /// </summary>
        public IEnumerator GetSkillStock(Action<GetSkillStockResponse> success)
		{
			return GetSkillStock(success, null, null ,null);
		}

        /// <summary>
        /// The request carries no arguments, but it still goes through the same request, error and
        /// parse path as the other methods.
        /// </summary>
        public IEnumerator GetSkillStock(Action<GetSkillStockResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/union/get_stock_skill.php";
			// No keys are set on this object before it is posted, and it is also what gets
			// serialized into the debug error message.
			var args = new JsonData();
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("GetSkillStock", response, jsonData => GetSkillStockResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Forwards cardId and skillId with null for the three optional arguments.
        /// </summary>
        public IEnumerator CheckSkillStock(int cardId, int skillId, Action<CheckSkillStockResponse> success)
		{
			return CheckSkillStock(cardId, skillId, success, null, null ,null);
		}

        /// <summary>
        /// Posts card_id and skill_id to the union check path and parses the reply into
        /// CheckSkillStockResponse.
        /// </summary>
        public IEnumerator CheckSkillStock(int cardId, int skillId, Action<CheckSkillStockResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/union/check_skillstock.php";
			var args = new JsonData();
			args["card_id"] = cardId;
			args["skill_id"] = skillId;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("CheckSkillStock", response, jsonData => CheckSkillStockResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Forwards all three values with null for the error handler, the cancellation check and
        /// the progress callback.
        /// </summary>
        public IEnumerator DeleteSkill(int skillId, int cardId, bool chargeFlg, Action<DeleteSkillResponse> success)
		{
			return DeleteSkill(skillId, cardId, chargeFlg, success, null, null ,null);
		}

        /// <summary>
        /// The parameter order puts skillId before cardId, the reverse of the skill stock methods,
        /// and the keys are written in that order too.
        /// </summary>
        public IEnumerator DeleteSkill(int skillId, int cardId, bool chargeFlg, Action<DeleteSkillResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/card/delete_skill.php";
			var args = new JsonData();
			args["skill_id"] = skillId;
			args["card_id"] = cardId;
			// chargeFlg is sent as a JSON boolean; for example, skillId 4, cardId 9 and chargeFlg
			// false post {"skill_id":4,"card_id":9,"charge_flg":false}.
			args["charge_flg"] = chargeFlg;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("DeleteSkill", response, jsonData => DeleteSkillResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// facilityId may be null and is passed unchanged to the full overload, along with null for
        /// the three optional arguments.
        /// </summary>
        public IEnumerator BuildFacility(int villageId, int panelId, int? facilityId, bool useCp, Action<BuildFacilityResponse> success)
		{
			return BuildFacility(villageId, panelId, facilityId, useCp, success, null, null ,null);
		}

        /// <summary>
        /// village_id, panel_id and use_cp are always sent, and facility_id only when it has a
        /// value.
        /// </summary>
        public IEnumerator BuildFacility(int villageId, int panelId, int? facilityId, bool useCp, Action<BuildFacilityResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/facility/build.php";
			var args = new JsonData();
			args["village_id"] = villageId;
			args["panel_id"] = panelId;
			// A null facilityId leaves the key out. For example, villageId 1, panelId 4,
			// facilityId null and useCp false post {"village_id":1,"panel_id":4,"use_cp":false};
			// with facilityId 6, "facility_id":6 comes before use_cp.
			if (facilityId.HasValue)
			    args["facility_id"] = facilityId.HasValue ? (JsonData) facilityId.Value : null;
			args["use_cp"] = useCp;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("BuildFacility", response, jsonData => BuildFacilityResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Forwards villageId and panelId with null for the three optional arguments.
        /// </summary>
        public IEnumerator RemoveFacility(int villageId, int panelId, Action<RemoveFacilityResponse> success)
		{
			return RemoveFacility(villageId, panelId, success, null, null ,null);
		}

        /// <summary>
        /// The same village_id and panel_id pair as in BuildFacility, without a facility id or a
        /// use_cp flag, posted to the facility remove path.
        /// </summary>
        public IEnumerator RemoveFacility(int villageId, int panelId, Action<RemoveFacilityResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/facility/remove.php";
			var args = new JsonData();
			args["village_id"] = villageId;
			args["panel_id"] = panelId;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("RemoveFacility", response, jsonData => RemoveFacilityResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Returns the full overload's enumerator with null for the error handler, the cancellation
        /// check and the progress callback.
        /// </summary>
        public IEnumerator CancelQueueFacility(int queueId, Action<CancelQueueFacilityResponse> success)
		{
			return CancelQueueFacility(queueId, success, null, null ,null);
		}

        /// <summary>
        /// Posts queue_id to the facility cancel path. The request shape is the same as
        /// CancelQueueBattle, but the path and the response type differ.
        /// </summary>
        public IEnumerator CancelQueueFacility(int queueId, Action<CancelQueueFacilityResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/facility/cancel.php";
			var args = new JsonData();
			args["queue_id"] = queueId;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("CancelQueueFacility", response, jsonData => CancelQueueFacilityResponse.Parse(jsonData), x => success(x), error: error);
	    }
		
   
        /// <summary>
        /// Forwards queueId and success with null for the three optional arguments.
        /// </summary>
        public IEnumerator ReturnTroopsNow(int queueId, Action<ReturnTroopsNowResponse> success)
		{
			return ReturnTroopsNow(queueId, success, null, null ,null);
		}

        /// <summary>
        /// Posts queue_id to the battle immediate-return path and parses the reply into
        /// ReturnTroopsNowResponse. Errors follow the same TIMEOUT path as every other request
        /// here.
        /// </summary>
        public IEnumerator ReturnTroopsNow(int queueId, Action<ReturnTroopsNowResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	    {
			var path = "/battle/immediate_return.php";
			var args = new JsonData();
			args["queue_id"] = queueId;
            string response = null;
            string errorText = null;
			foreach (var x in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => response = x, x => errorText = x)) yield return x;

            if (error == null)
                error = ErrorHandler;

            if (errorText != null)
            {
                error(API.TIMEOUT, DefaultErrorMessage + (UnityEngine.Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
                yield break;
            }
            
            
            ParseResponse("ReturnTroopsNow", response, jsonData => ReturnTroopsNowResponse.Parse(jsonData), x => success(x), error: error);
	    }
		

        /// <summary>
        /// Returns the enumerator from the overload that takes an error handler, a cancellation
        /// check and a progress callback, passing null for all three.
        /// </summary>
        public IEnumerator FinishConstructionNow(int villageId, Action<FinishConstructionNowResponse> success)
		{
			return FinishConstructionNow(villageId, success, null, null ,null);
		}
    }

}
