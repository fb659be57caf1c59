/*
 * Lets each RPC endpoint be answered by a delegate assigned at runtime, and falls back to the _api
 * object for any endpoint whose delegate is null. When a delegate is set, the call's arguments are
 * packed into a request object together with a wrapped success callback and an error handler. The
 * delegate turns that request into an IEnumerator, which is then handed to
 * RunWithCancellationToken along with the cancellation check. The wrapped success callback first
 * runs the caller's callback and then raises the IResponseRaiser responded notification with the
 * response rebuilt from its own JSON. Both paths use ErrorHandler when no error handler is given,
 * and each short overload passes null for error, cancellation and progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FennoRo.RPC
{
/// <summary>
/// ダミーサーバーの実装
/// </summary>
public partial class APIDummyServer : APIInterface, IResponseRaiser
{
	/// <summary>
	/// 同盟への加入を要求する
	/// </summary>
	/// <param name="success">成功時に実行されるコールバック関数</param>
	/// <param name="error">失敗時に実行される例外ハンドラ</param>
	public IEnumerator RequestJoinAlliance(int allianceId, Action<RequestJoinAllianceResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		// The delegate is read again on every call, so assigning or clearing
		// RequestJoinAllianceLogic between calls switches this endpoint between the delegate and
		// _api without affecting any other endpoint.
		if(RequestJoinAllianceLogic != null) {
			// The request carries allianceId plus the two callbacks. reportProgress has no field
			// here, so only the _api branch ever receives a progress callback.
			var sub = RequestJoinAllianceLogic(new RequestJoinAllianceRequest() {
					AllianceId = allianceId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// The delegate's enumerator is not iterated here; the caller gets back whatever
			// RunWithCancellationToken produces from it, so none of the delegate's work runs until
			// that result is driven.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// Arguments pass through unchanged, except that a null error becomes ErrorHandler,
			// which is the same fallback the delegate branch uses.
			return _api.RequestJoinAlliance(allianceId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// GetGameWorld リクエストロジック
	/// </summary>
	public Func<GetGameWorldRequest, IEnumerator> GetGameWorldLogic { get; set; }

	/// <summary>
	/// This overload is for callers that need no custom error handling, cancellation check or
	/// progress report.
	/// </summary>
	public IEnumerator GetGameWorld(string loginToken, string clientVersion, Action<GetGameWorldResponse> success)
	{
		// Passing null for error means ErrorHandler handles failures in whichever branch the full
		// overload takes.
		return GetGameWorld(loginToken, clientVersion, success, null, null, null);
	}
	public IEnumerator GetGameWorld(string loginToken, string clientVersion, Action<GetGameWorldResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		// When GetGameWorldLogic is null, the whole call goes to _api.
		if(GetGameWorldLogic != null) {
			// Example: GetGameWorld("tok", "1.0", cb) builds a request with LoginToken "tok" and
			// ClientVersion "1.0". When the delegate later calls Success with a response r, cb(r)
			// runs first and the responded notification follows.
			var sub = GetGameWorldLogic(new GetGameWorldRequest() {
					LoginToken = loginToken,
					ClientVersion = clientVersion,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// throwIfCancelRequested is null when the short overload was used, and it is passed on
			// exactly as received.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// The enumerator returned here comes straight from _api and is not wrapped by
			// RunWithCancellationToken; the cancellation check reaches _api only as an argument.
			return _api.GetGameWorld(loginToken, clientVersion, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// UserLoginWorld リクエストロジック
	/// </summary>
	public Func<UserLoginWorldRequest, IEnumerator> UserLoginWorldLogic { get; set; }

	/// <summary>
	/// canOffer is a nullable bool, so the request can carry three states: true, false, or no
	/// value.
	/// </summary>
	public IEnumerator UserLoginWorld(string loginToken, int worldId, string deviceName, string deviceToken, bool? canOffer, Action<UserLoginWorldResponse> success)
	{
		// All three optional arguments are null, so error handling falls back to ErrorHandler.
		return UserLoginWorld(loginToken, worldId, deviceName, deviceToken, canOffer, success, null, null, null);
	}
	/// <summary>
	/// worldId is a non-nullable int, so it always reaches the request or _api as a concrete
	/// number, even when that number is 0.
	/// </summary>
	public IEnumerator UserLoginWorld(string loginToken, int worldId, string deviceName, string deviceToken, bool? canOffer, Action<UserLoginWorldResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		// The same null test on the logic delegate decides the branch for this endpoint,
		// independently of the other endpoints.
		if(UserLoginWorldLogic != null) {
			// The Success lambda captures this call's success delegate, so two overlapping calls
			// each report to their own caller.
			var sub = UserLoginWorldLogic(new UserLoginWorldRequest() {
					LoginToken = loginToken,
					WorldId = worldId,
					DeviceName = deviceName,
					DeviceToken = deviceToken,
					CanOffer = canOffer,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// The delegate receives no progress callback, so reportProgress from the caller has no
			// effect in this branch.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// The nine arguments are forwarded in declaration order, with ErrorHandler substituted
			// for a null error.
			return _api.UserLoginWorld(loginToken, worldId, deviceName, deviceToken, canOffer, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// GetInitialCard リクエストロジック
	/// </summary>
	public Func<GetInitialCardRequest, IEnumerator> GetInitialCardLogic { get; set; }

	/// <summary>
	/// GetInitialCard takes no request data, so the request object built below carries only the
	/// callbacks.
	/// </summary>
	public IEnumerator GetInitialCard(Action<GetInitialCardResponse> success)
	{
		// This overload forwards success with three nulls, which leaves error handling to
		// ErrorHandler.
		return GetInitialCard(success, null, null, null);
	}
	/// <summary>
	/// If GetInitialCardLogic is set, its enumerator replaces the _api call entirely.
	/// </summary>
	public IEnumerator GetInitialCard(Action<GetInitialCardResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(GetInitialCardLogic != null) {
			// The request holds only Success and Error, so any response the delegate produces must
			// come from the delegate's own state.
			var sub = GetInitialCardLogic(new GetInitialCardRequest() {
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// RunWithCancellationToken gets the delegate's enumerator together with the caller's
			// cancellation check, which may be null.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// Only success and the resolved error handler go to _api, along with the cancellation
			// and progress callbacks.
			return _api.GetInitialCard(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// GetDirectionInfo リクエストロジック
	/// </summary>
	public Func<GetDirectionInfoRequest, IEnumerator> GetDirectionInfoLogic { get; set; }

	/// <summary>
	/// GetDirectionInfo, like GetInitialCard, sends no parameters of its own.
	/// </summary>
	public IEnumerator GetDirectionInfo(Action<GetDirectionInfoResponse> success)
	{
		return GetDirectionInfo(success, null, null, null);
	}
	/// <summary>
	/// The full overload chooses between the GetDirectionInfoLogic delegate and _api on every call.
	/// </summary>
	public IEnumerator GetDirectionInfo(Action<GetDirectionInfoResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(GetDirectionInfoLogic != null) {
			// Listeners of the responded notification receive a JSON object parsed from
			// x.ToJson(), not x itself, so they see the serialized shape of the response.
			var sub = GetDirectionInfoLogic(new GetDirectionInfoRequest() {
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// Nothing here waits on the delegate; the returned value must be driven by the caller.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// A null error is replaced here as well, so _api never receives a null error handler
			// from this class.
			return _api.GetDirectionInfo(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// UserRegist リクエストロジック
	/// </summary>
	public Func<UserRegistRequest, IEnumerator> UserRegistLogic { get; set; }

	/// <summary>
	/// UserRegist takes eight request values ahead of the success callback, and each one is
	/// forwarded by position.
	/// </summary>
	public IEnumerator UserRegist(string invitationCode, string loginToken, string userName, int cardNumber, int worldId, int directionId, string deviceName, string deviceToken, Action<UserRegistResponse> success)
	{
		// The argument order here must match the full overload exactly, because several parameters
		// share the types string and int, so a swap would still compile.
		return UserRegist(invitationCode, loginToken, userName, cardNumber, worldId, directionId, deviceName, deviceToken, success, null, null, null);
	}
	public IEnumerator UserRegist(string invitationCode, string loginToken, string userName, int cardNumber, int worldId, int directionId, string deviceName, string deviceToken, Action<UserRegistResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		// The branch is chosen by UserRegistLogic alone, whatever the argument values are.
		if(UserRegistLogic != null) {
			// Each argument is assigned to the property of the same name, so invitationCode ends
			// up in InvitationCode, cardNumber in CardNumber, and so on.
			var sub = UserRegistLogic(new UserRegistRequest() {
					InvitationCode = invitationCode,
					LoginToken = loginToken,
					UserName = userName,
					CardNumber = cardNumber,
					WorldId = worldId,
					DirectionId = directionId,
					DeviceName = deviceName,
					DeviceToken = deviceToken,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// If success throws inside the wrapped callback, RaiseResponded in that lambda is
			// skipped, because the two statements run in sequence.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// The eight values reach _api in the same order in which they were received.
			return _api.UserRegist(invitationCode, loginToken, userName, cardNumber, worldId, directionId, deviceName, deviceToken, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// GetTakingOverWorld リクエストロジック
	/// </summary>
	public Func<GetTakingOverWorldRequest, IEnumerator> GetTakingOverWorldLogic { get; set; }

	/// <summary>
	/// GetTakingOverWorld needs a login token and a world id.
	/// </summary>
	public IEnumerator GetTakingOverWorld(string loginToken, int worldId, Action<GetTakingOverWorldResponse> success)
	{
		return GetTakingOverWorld(loginToken, worldId, success, null, null, null);
	}
	/// <summary>
	/// The full overload's error, cancellation and progress arguments may each be null.
	/// </summary>
	public IEnumerator GetTakingOverWorld(string loginToken, int worldId, Action<GetTakingOverWorldResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(GetTakingOverWorldLogic != null) {
			// Error is assigned directly and is not wrapped, so a failure reported through it
			// raises no responded notification.
			var sub = GetTakingOverWorldLogic(new GetTakingOverWorldRequest() {
					LoginToken = loginToken,
					WorldId = worldId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// The result of RunWithCancellationToken is returned without further handling.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// The fallback passes loginToken and worldId unchanged.
			return _api.GetTakingOverWorld(loginToken, worldId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// GetSubWorldCardCharacter リクエストロジック
	/// </summary>
	public Func<GetSubWorldCardCharacterRequest, IEnumerator> GetSubWorldCardCharacterLogic { get; set; }

	/// <summary>
	/// The id here is named subWorldId and is stored in SubWorldId, separate from the WorldId used
	/// by the neighbouring calls.
	/// </summary>
	public IEnumerator GetSubWorldCardCharacter(string loginToken, int subWorldId, Action<GetSubWorldCardCharacterResponse> success)
	{
		return GetSubWorldCardCharacter(loginToken, subWorldId, success, null, null, null);
	}
	/// <summary>
	/// This is the same two-way dispatch as every other endpoint, keyed on
	/// GetSubWorldCardCharacterLogic.
	/// </summary>
	public IEnumerator GetSubWorldCardCharacter(string loginToken, int subWorldId, Action<GetSubWorldCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(GetSubWorldCardCharacterLogic != null) {
			// Responses reach both the caller and the responded listeners only if the delegate
			// invokes Success.
			var sub = GetSubWorldCardCharacterLogic(new GetSubWorldCardCharacterRequest() {
					LoginToken = loginToken,
					SubWorldId = subWorldId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// The call reaches _api only when no delegate is assigned.
			return _api.GetSubWorldCardCharacter(loginToken, subWorldId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// TakeOverUserRegist リクエストロジック
	/// </summary>
	public Func<TakeOverUserRegistRequest, IEnumerator> TakeOverUserRegistLogic { get; set; }

	/// <summary>
	/// subWorldCards is a sequence of strings that travels alongside the registration fields.
	/// </summary>
	public IEnumerator TakeOverUserRegist(string loginToken, string userName, int worldId, int selectWorldId, int directionId, string deviceName, string deviceToken, IEnumerable<string> subWorldCards, Action<TakeOverUserRegistResponse> success)
	{
		return TakeOverUserRegist(loginToken, userName, worldId, selectWorldId, directionId, deviceName, deviceToken, subWorldCards, success, null, null, null);
	}
	/// <summary>
	/// This is the widest signature in the class: eight request values plus four callbacks.
	/// </summary>
	public IEnumerator TakeOverUserRegist(string loginToken, string userName, int worldId, int selectWorldId, int directionId, string deviceName, string deviceToken, IEnumerable<string> subWorldCards, Action<TakeOverUserRegistResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(TakeOverUserRegistLogic != null) {
			// SubWorldCards receives the same IEnumerable reference that was passed in, so a
			// lazily built sequence is only evaluated when the delegate or _api enumerates it,
			// possibly more than once.
			var sub = TakeOverUserRegistLogic(new TakeOverUserRegistRequest() {
					LoginToken = loginToken,
					UserName = userName,
					WorldId = worldId,
					SelectWorldId = selectWorldId,
					DirectionId = directionId,
					DeviceName = deviceName,
					DeviceToken = deviceToken,
					SubWorldCards = subWorldCards,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// The cancellation check applies to the delegate's enumerator through
			// RunWithCancellationToken.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// worldId and selectWorldId are both ints and sit side by side, so their order here
			// must mirror the parameter list.
			return _api.TakeOverUserRegist(loginToken, userName, worldId, selectWorldId, directionId, deviceName, deviceToken, subWorldCards, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// DispatchUnit リクエストロジック
	/// </summary>
	public Func<DispatchUnitRequest, IEnumerator> DispatchUnitLogic { get; set; }

	/// <summary>
	/// DispatchUnit passes a unit id, a move type and a target coordinate pair.
	/// </summary>
	public IEnumerator DispatchUnit(int unitId, int moveType, int targetX, int targetY, Action<DispatchUnitResponse> success)
	{
		return DispatchUnit(unitId, moveType, targetX, targetY, success, null, null, null);
	}
	/// <summary>
	/// moveType is a plain int, and no check limits its range before either branch sees it.
	/// </summary>
	public IEnumerator DispatchUnit(int unitId, int moveType, int targetX, int targetY, Action<DispatchUnitResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(DispatchUnitLogic != null) {
			// TargetX and TargetY are copied as separate ints; for example, (12, -3) arrives as
			// TargetX 12 and TargetY -3.
			var sub = DispatchUnitLogic(new DispatchUnitRequest() {
					UnitId = unitId,
					MoveType = moveType,
					TargetX = targetX,
					TargetY = targetY,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			// If throwIfCancelRequested is null, it is still passed along as null.
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// The same four values go to _api in the same order.
			return _api.DispatchUnit(unitId, moveType, targetX, targetY, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// GetUnitTroopStatus リクエストロジック
	/// </summary>
	public Func<GetUnitTroopStatusRequest, IEnumerator> GetUnitTroopStatusLogic { get; set; }

	/// <summary>
	/// GetUnitTroopStatus is keyed by a village id plus a target coordinate.
	/// </summary>
	public IEnumerator GetUnitTroopStatus(int villageId, int targetX, int targetY, Action<GetUnitTroopStatusResponse> success)
	{
		return GetUnitTroopStatus(villageId, targetX, targetY, success, null, null, null);
	}
	/// <summary>
	/// The full overload uses the GetUnitTroopStatusLogic delegate when one is set and _api
	/// otherwise.
	/// </summary>
	public IEnumerator GetUnitTroopStatus(int villageId, int targetX, int targetY, Action<GetUnitTroopStatusResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(GetUnitTroopStatusLogic != null) {
			// VillageId, TargetX and TargetY are the only request data besides the callbacks.
			var sub = GetUnitTroopStatusLogic(new GetUnitTroopStatusRequest() {
					VillageId = villageId,
					TargetX = targetX,
					TargetY = targetY,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// In this branch _api receives reportProgress, which the delegate path never sees.
			return _api.GetUnitTroopStatus(villageId, targetX, targetY, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// CancelQueueBattle リクエストロジック
	/// </summary>
	public Func<CancelQueueBattleRequest, IEnumerator> CancelQueueBattleLogic { get; set; }

	/// <summary>
	/// CancelQueueBattle identifies its target only by queueId.
	/// </summary>
	public IEnumerator CancelQueueBattle(int queueId, Action<CancelQueueBattleResponse> success)
	{
		return CancelQueueBattle(queueId, success, null, null, null);
	}
	/// <summary>
	/// A queueId of 0 or below is forwarded like any other value; nothing checks it here.
	/// </summary>
	public IEnumerator CancelQueueBattle(int queueId, Action<CancelQueueBattleResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(CancelQueueBattleLogic != null) {
			// The request holds a single id field plus the callbacks.
			var sub = CancelQueueBattleLogic(new CancelQueueBattleRequest() {
					QueueId = queueId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// The fallback mirrors the delegate branch argument for argument, plus progress.
			return _api.CancelQueueBattle(queueId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// TrainTroop リクエストロジック
	/// </summary>
	public Func<TrainTroopRequest, IEnumerator> TrainTroopLogic { get; set; }

	/// <summary>
	/// TrainTroop takes a card id and a count.
	/// </summary>
	public IEnumerator TrainTroop(int cardId, int trainCount, Action<TrainTroopResponse> success)
	{
		return TrainTroop(cardId, trainCount, success, null, null, null);
	}
	/// <summary>
	/// trainCount is not range-checked, so zero or negative counts reach the delegate or _api as
	/// given.
	/// </summary>
	public IEnumerator TrainTroop(int cardId, int trainCount, Action<TrainTroopResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(TrainTroopLogic != null) {
			// The request fields map one to one onto the parameters.
			var sub = TrainTroopLogic(new TrainTroopRequest() {
					CardId = cardId,
					TrainCount = trainCount,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// ErrorHandler stands in for a null error on this path as well.
			return _api.TrainTroop(cardId, trainCount, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// CancelTrainTroop リクエストロジック
	/// </summary>
	public Func<CancelTrainTroopRequest, IEnumerator> CancelTrainTroopLogic { get; set; }

	/// <summary>
	/// CancelTrainTroop has the same shape as CancelQueueBattle but builds its own request type, so
	/// each needs its own delegate.
	/// </summary>
	public IEnumerator CancelTrainTroop(int queueId, Action<CancelTrainTroopResponse> success)
	{
		return CancelTrainTroop(queueId, success, null, null, null);
	}
	public IEnumerator CancelTrainTroop(int queueId, Action<CancelTrainTroopResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(CancelTrainTroopLogic != null) {
			// Only QueueId and the callbacks are set on the request.
			var sub = CancelTrainTroopLogic(new CancelTrainTroopRequest() {
					QueueId = queueId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			return _api.CancelTrainTroop(queueId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// GetCardCharacter リクエストロジック
	/// </summary>
	public Func<GetCardCharacterRequest, IEnumerator> GetCardCharacterLogic { get; set; }

	/// <summary>
	/// Both the cardId elements and deckType are nullable, and nulls are forwarded untouched to
	/// either branch.
	/// </summary>
	public IEnumerator GetCardCharacter(IEnumerable<int?> cardId, int? deckType, Action<GetCardCharacterResponse> success)
	{
		return GetCardCharacter(cardId, deckType, success, null, null, null);
	}
	/// <summary>
	/// An empty cardId sequence is passed on as it is; this method does not inspect it.
	/// </summary>
	public IEnumerator GetCardCharacter(IEnumerable<int?> cardId, int? deckType, Action<GetCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(GetCardCharacterLogic != null) {
			// CardId receives the caller's sequence reference, not a materialized list.
			var sub = GetCardCharacterLogic(new GetCardCharacterRequest() {
					CardId = cardId,
					DeckType = deckType,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// _api gets the same nullable values and the resolved error handler.
			return _api.GetCardCharacter(cardId, deckType, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// SellCardCharacter リクエストロジック
	/// </summary>
	public Func<SellCardCharacterRequest, IEnumerator> SellCardCharacterLogic { get; set; }

	/// <summary>
	/// SellCardCharacter takes non-nullable card ids, unlike GetCardCharacter.
	/// </summary>
	public IEnumerator SellCardCharacter(IEnumerable<int> cardId, Action<SellCardCharacterResponse> success)
	{
		return SellCardCharacter(cardId, success, null, null, null);
	}
	/// <summary>
	/// Several card ids travel in a single call as one enumerable.
	/// </summary>
	public IEnumerator SellCardCharacter(IEnumerable<int> cardId, Action<SellCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(SellCardCharacterLogic != null) {
			// The request carries only the id sequence and the callbacks.
			var sub = SellCardCharacterLogic(new SellCardCharacterRequest() {
					CardId = cardId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			return _api.SellCardCharacter(cardId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// ProtectCardCharacter リクエストロジック
	/// </summary>
	public Func<ProtectCardCharacterRequest, IEnumerator> ProtectCardCharacterLogic { get; set; }

	/// <summary>
	/// protectFlg is a plain bool applied to every id in cardId in the same request.
	/// </summary>
	public IEnumerator ProtectCardCharacter(IEnumerable<int> cardId, bool protectFlg, Action<ProtectCardCharacterResponse> success)
	{
		return ProtectCardCharacter(cardId, protectFlg, success, null, null, null);
	}
	/// <summary>
	/// The dispatch is the same null test as the others, keyed on ProtectCardCharacterLogic.
	/// </summary>
	public IEnumerator ProtectCardCharacter(IEnumerable<int> cardId, bool protectFlg, Action<ProtectCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(ProtectCardCharacterLogic != null) {
			// Both the sequence and the flag are stored directly on the request.
			var sub = ProtectCardCharacterLogic(new ProtectCardCharacterRequest() {
					CardId = cardId,
					ProtectFlg = protectFlg,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			return _api.ProtectCardCharacter(cardId, protectFlg, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// ReserveSkillStock リクエストロジック
	/// </summary>
	public Func<ReserveSkillStockRequest, IEnumerator> ReserveSkillStockLogic { get; set; }

	/// <summary>
	/// ReserveSkillStock pairs a card id with a skill id.
	/// </summary>
	public IEnumerator ReserveSkillStock(int cardId, int skillId, Action<ReserveSkillStockResponse> success)
	{
		return ReserveSkillStock(cardId, skillId, success, null, null, null);
	}
	public IEnumerator ReserveSkillStock(int cardId, int skillId, Action<ReserveSkillStockResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(ReserveSkillStockLogic != null) {
			// CardId and SkillId are copied straight from the parameters.
			var sub = ReserveSkillStockLogic(new ReserveSkillStockRequest() {
					CardId = cardId,
					SkillId = skillId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// On this path the arguments pass straight through to _api.
			return _api.ReserveSkillStock(cardId, skillId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// UnionAddSkillStock リクエストロジック
	/// </summary>
	public Func<UnionAddSkillStockRequest, IEnumerator> UnionAddSkillStockLogic { get; set; }

	/// <summary>
	/// UnionAddSkillStock takes a stockId rather than a skillId; the two ints are kept in separate
	/// fields.
	/// </summary>
	public IEnumerator UnionAddSkillStock(int cardId, int stockId, Action<UnionAddSkillStockResponse> success)
	{
		return UnionAddSkillStock(cardId, stockId, success, null, null, null);
	}
	public IEnumerator UnionAddSkillStock(int cardId, int stockId, Action<UnionAddSkillStockResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(UnionAddSkillStockLogic != null) {
			// StockId is set from stockId, so the two ids must not be swapped by callers, since
			// both are ints.
			var sub = UnionAddSkillStockLogic(new UnionAddSkillStockRequest() {
					CardId = cardId,
					StockId = stockId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			return _api.UnionAddSkillStock(cardId, stockId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// GetSkillStock リクエストロジック
	/// </summary>
	public Func<GetSkillStockRequest, IEnumerator> GetSkillStockLogic { get; set; }

	/// <summary>
	/// GetSkillStock carries no request data, so its request contains only the callbacks.
	/// </summary>
	public IEnumerator GetSkillStock(Action<GetSkillStockResponse> success)
	{
		return GetSkillStock(success, null, null, null);
	}
	public IEnumerator GetSkillStock(Action<GetSkillStockResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(GetSkillStockLogic != null) {
			// Whatever the delegate passes to Success is re-serialized through ToJson before
			// listeners see it.
			var sub = GetSkillStockLogic(new GetSkillStockRequest() {
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			return _api.GetSkillStock(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// CheckSkillStock リクエストロジック
	/// </summary>
	public Func<CheckSkillStockRequest, IEnumerator> CheckSkillStockLogic { get; set; }

	/// <summary>
	/// CheckSkillStock has the same parameters as ReserveSkillStock but uses a distinct request
	/// type and its own delegate.
	/// </summary>
	public IEnumerator CheckSkillStock(int cardId, int skillId, Action<CheckSkillStockResponse> success)
	{
		return CheckSkillStock(cardId, skillId, success, null, null, null);
	}
	public IEnumerator CheckSkillStock(int cardId, int skillId, Action<CheckSkillStockResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
	{
		if(CheckSkillStockLogic != null) {
			// CardId and SkillId are filled from the parameters in the same way as in
			// ReserveSkillStock.
			var sub = CheckSkillStockLogic(new CheckSkillStockRequest() {
					CardId = cardId,
					SkillId = skillId,
					Success = x => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
					Error = error ?? ErrorHandler,
			});
			return RunWithCancellationToken(sub, throwIfCancelRequested);
		}
		else {
			// This is the last routed call in this part of the class, and it follows the same
			// fallback rules as the rest.
			return _api.CheckSkillStock(cardId, skillId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}
	}
	/// <summary>
	/// DeleteSkill リクエストロジック
	/// </summary>
	public Func<DeleteSkillRequest, IEnumerator> DeleteSkillLogic { get; set; }
}
}
