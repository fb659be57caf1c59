/*
 * Routes each API operation either to a replaceable coroutine or to the wrapped _api object. Every
 * operation has a settable …Logic delegate, and the choice is made on each call. When the delegate
 * is set, the arguments are packed into a request object along with a success callback and an
 * error handler. The delegate returns an IEnumerator, and RunWithCancellationToken pairs it with
 * the caller's cancellation check. When the delegate is null, the call goes to _api with the same
 * arguments, and ErrorHandler fills in for a missing error handler. On the delegate path, each
 * successful response reaches the caller first and is then passed to RaiseResponded as parsed
 * JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FennoRo.RPC
{
    public partial class APIDummyServer : APIInterface, IResponseRaiser
    {
        /// <summary>
        /// Short form for callers that need no error handler, cancellation check or progress
        /// report. It passes null for all three, so the full overload falls back to ErrorHandler
        /// and leaves cancellation and progress unset.
        /// </summary>
        public IEnumerator DeleteSkill(int skillId, int cardId, bool chargeFlg, Action<DeleteSkillResponse> success)
        {
            return DeleteSkill(skillId, cardId, chargeFlg, success, null, null, null);
        }
        /// <summary>
        /// The test of DeleteSkillLogic happens inside this call rather than once at setup.
        /// Assigning or clearing the delegate therefore changes the route of the very next call,
        /// with nothing else to reset.
        /// </summary>
        public IEnumerator DeleteSkill(int skillId, int cardId, bool chargeFlg, Action<DeleteSkillResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            // When DeleteSkillLogic is non-null, _api is never contacted. The delegate alone
            // decides whether Success or Error ever runs, and whether it runs once or more than
            // once.
            if (DeleteSkillLogic != null) {
                // The delegate is called immediately to obtain its IEnumerator, and the request
                // carries the arguments unchanged. For example, DeleteSkill(5, 12, true, cb)
                // produces SkillId 5, CardId 12 and ChargeFlg true, with Error set to ErrorHandler
                // because no handler was given.
                var c = DeleteSkillLogic(new DeleteSkillRequest() {
                    SkillId = skillId,
                    CardId = cardId,
                    ChargeFlg = chargeFlg,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                // Only throwIfCancelRequested travels with the coroutine here. reportProgress is
                // not handed to the delegate, so a caller receives progress reports only when the
                // call is forwarded to _api.
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                // Forwarding keeps the public argument order. It substitutes ErrorHandler only
                // when error is null, so a handler supplied by the caller always takes precedence
                // over the shared one.
                return _api.DeleteSkill(skillId, cardId, chargeFlg, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// When set, this delegate takes over BuildFacility and returns the coroutine that runs in
        /// place of the forwarded call. An auto-property starts as null, so calls go to _api until
        /// something assigns it.
        /// </summary>
        public Func<BuildFacilityRequest, IEnumerator> BuildFacilityLogic { get; set; }
        /// <summary>
        /// Delegates to the full overload with null error, cancellation and progress arguments;
        /// facilityId keeps its nullable form.
        /// </summary>
        public IEnumerator BuildFacility(int villageId, int panelId, int? facilityId, bool useCp, Action<BuildFacilityResponse> success)
        {
            return BuildFacility(villageId, panelId, facilityId, useCp, success, null, null, null);
        }
        public IEnumerator BuildFacility(int villageId, int panelId, int? facilityId, bool useCp, Action<BuildFacilityResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (BuildFacilityLogic != null) {
                // Success runs the caller's callback first. It then serialises the response with
                // ToJson and parses that text back with LitJson's JsonMapper.ToObject before
                // handing the result to RaiseResponded. Because of this order, an exception thrown
                // by success skips RaiseResponded, and a null success throws as soon as the
                // delegate reports a result. Example: BuildFacility(3, 7, null, true, cb) gives
                // VillageId 3, PanelId 7, FacilityId null and UseCp true.
                var c = BuildFacilityLogic(new BuildFacilityRequest() {
                    VillageId = villageId,
                    PanelId = panelId,
                    FacilityId = facilityId,
                    UseCp = useCp,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                // The caller iterates the IEnumerator returned by RunWithCancellationToken, not
                // the delegate's coroutine directly. That wrapper is what receives
                // throwIfCancelRequested.
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                // A null facilityId is passed to _api as null. No default value is put in its
                // place on either path.
                return _api.BuildFacility(villageId, panelId, facilityId, useCp, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for RemoveFacility. While it is null, RemoveFacility forwards to _api.
        /// </summary>
        public Func<RemoveFacilityRequest, IEnumerator> RemoveFacilityLogic { get; set; }
        public IEnumerator RemoveFacility(int villageId, int panelId, Action<RemoveFacilityResponse> success)
        {
            // Fills the three optional arguments with null, so the error falls back to
            // ErrorHandler in the full overload.
            return RemoveFacility(villageId, panelId, success, null, null, null);
        }
        public IEnumerator RemoveFacility(int villageId, int panelId, Action<RemoveFacilityResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (RemoveFacilityLogic != null) {
                // The request holds just VillageId and PanelId, the same two values _api would
                // receive. A delegate therefore sees exactly what the forwarded call would see.
                var c = RemoveFacilityLogic(new RemoveFacilityRequest() {
                    VillageId = villageId,
                    PanelId = panelId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                // Same forwarding rule as the other operations: only error is rewritten, and only
                // when it is null.
                return _api.RemoveFacility(villageId, panelId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for CancelQueueFacility, consulted on every call.
        /// </summary>
        public Func<CancelQueueFacilityRequest, IEnumerator> CancelQueueFacilityLogic { get; set; }
        public IEnumerator CancelQueueFacility(int queueId, Action<CancelQueueFacilityResponse> success)
        {
            return CancelQueueFacility(queueId, success, null, null, null);
        }
        public IEnumerator CancelQueueFacility(int queueId, Action<CancelQueueFacilityResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (CancelQueueFacilityLogic != null) {
                // queueId is the only argument, copied into QueueId without any range check. Zero
                // or negative values reach the delegate as given.
                var c = CancelQueueFacilityLogic(new CancelQueueFacilityRequest() {
                    QueueId = queueId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.CancelQueueFacility(queueId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for ReturnTroopsNow. It has its own request type even though its only
        /// argument is a queue id, like CancelQueueFacility's.
        /// </summary>
        public Func<ReturnTroopsNowRequest, IEnumerator> ReturnTroopsNowLogic { get; set; }
        public IEnumerator ReturnTroopsNow(int queueId, Action<ReturnTroopsNowResponse> success)
        {
            return ReturnTroopsNow(queueId, success, null, null, null);
        }
        public IEnumerator ReturnTroopsNow(int queueId, Action<ReturnTroopsNowResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (ReturnTroopsNowLogic != null) {
                // Because the request types differ, one delegate cannot serve both ReturnTroopsNow
                // and CancelQueueFacility. Each one must be assigned separately.
                var c = ReturnTroopsNowLogic(new ReturnTroopsNowRequest() {
                    QueueId = queueId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                // Forwarded with the caller's cancellation check and progress callback passed
                // through unchanged.
                return _api.ReturnTroopsNow(queueId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for FinishConstructionNow.
        /// </summary>
        public Func<FinishConstructionNowRequest, IEnumerator> FinishConstructionNowLogic { get; set; }
        public IEnumerator FinishConstructionNow(int villageId, Action<FinishConstructionNowResponse> success)
        {
            return FinishConstructionNow(villageId, success, null, null, null);
        }
        public IEnumerator FinishConstructionNow(int villageId, Action<FinishConstructionNowResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (FinishConstructionNowLogic != null) {
                // The request carries only VillageId besides the Success and Error callbacks.
                var c = FinishConstructionNowLogic(new FinishConstructionNowRequest() {
                    VillageId = villageId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.FinishConstructionNow(villageId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for CheckNewInfo. Its request has no data fields, so a delegate can vary its
        /// answer only through state it captures itself.
        /// </summary>
        public Func<CheckNewInfoRequest, IEnumerator> CheckNewInfoLogic { get; set; }
        public IEnumerator CheckNewInfo(Action<CheckNewInfoResponse> success)
        {
            return CheckNewInfo(success, null, null, null);
        }
        public IEnumerator CheckNewInfo(Action<CheckNewInfoResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (CheckNewInfoLogic != null) {
                // Even with no arguments, Success still performs the JSON round trip and raises
                // the response to listeners.
                var c = CheckNewInfoLogic(new CheckNewInfoRequest() {
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.CheckNewInfo(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for CheckOneLineMessage.
        /// </summary>
        public Func<CheckOneLineMessageRequest, IEnumerator> CheckOneLineMessageLogic { get; set; }
        public IEnumerator CheckOneLineMessage(int? messageIdC, Action<CheckOneLineMessageResponse> success)
        {
            return CheckOneLineMessage(messageIdC, success, null, null, null);
        }
        public IEnumerator CheckOneLineMessage(int? messageIdC, Action<CheckOneLineMessageResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (CheckOneLineMessageLogic != null) {
                // messageIdC is nullable and stays null in the request when null is passed.
                // Telling a missing id apart from a real one is left to the delegate or _api.
                var c = CheckOneLineMessageLogic(new CheckOneLineMessageRequest() {
                    MessageIdC = messageIdC,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.CheckOneLineMessage(messageIdC, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for GetOneLineMessages.
        /// </summary>
        public Func<GetOneLineMessagesRequest, IEnumerator> GetOneLineMessagesLogic { get; set; }
        public IEnumerator GetOneLineMessages(int? latestMessageId, int messageCount, Action<GetOneLineMessagesResponse> success)
        {
            return GetOneLineMessages(latestMessageId, messageCount, success, null, null, null);
        }
        public IEnumerator GetOneLineMessages(int? latestMessageId, int messageCount, Action<GetOneLineMessagesResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetOneLineMessagesLogic != null) {
                // latestMessageId may be null, while messageCount is a plain int with no bounds
                // check here. A count of zero or below is passed on unchanged on both paths.
                var c = GetOneLineMessagesLogic(new GetOneLineMessagesRequest() {
                    LatestMessageId = latestMessageId,
                    MessageCount = messageCount,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.GetOneLineMessages(latestMessageId, messageCount, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for GetUserPrefs.
        /// </summary>
        public Func<GetUserPrefsRequest, IEnumerator> GetUserPrefsLogic { get; set; }
        public IEnumerator GetUserPrefs(Action<GetUserPrefsResponse> success)
        {
            return GetUserPrefs(success, null, null, null);
        }
        public IEnumerator GetUserPrefs(Action<GetUserPrefsResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetUserPrefsLogic != null) {
                // Like CheckNewInfo, this request holds only the Success and Error callbacks.
                var c = GetUserPrefsLogic(new GetUserPrefsRequest() {
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.GetUserPrefs(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for SetUserPrefs.
        /// </summary>
        public Func<SetUserPrefsRequest, IEnumerator> SetUserPrefsLogic { get; set; }
        public IEnumerator SetUserPrefs(string data, bool? partialUpdate, Action<SetUserPrefsResponse> success)
        {
            return SetUserPrefs(data, partialUpdate, success, null, null, null);
        }
        public IEnumerator SetUserPrefs(string data, bool? partialUpdate, Action<SetUserPrefsResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (SetUserPrefsLogic != null) {
                // data is a string and partialUpdate a nullable bool. Both are copied into the
                // request as given, so null for either reaches the delegate unchanged.
                var c = SetUserPrefsLogic(new SetUserPrefsRequest() {
                    Data = data,
                    PartialUpdate = partialUpdate,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.SetUserPrefs(data, partialUpdate, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for GetMap.
        /// </summary>
        public Func<GetMapRequest, IEnumerator> GetMapLogic { get; set; }
        public IEnumerator GetMap(int mapX, int mapY, int? sideLength, Action<GetMapResponse> success)
        {
            return GetMap(mapX, mapY, sideLength, success, null, null, null);
        }
        public IEnumerator GetMap(int mapX, int mapY, int? sideLength, Action<GetMapResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetMapLogic != null) {
                // MapX and MapY are always set, while SideLength may be null. Any default size for
                // a null is decided by whoever handles the request, not by this method.
                var c = GetMapLogic(new GetMapRequest() {
                    MapX = mapX,
                    MapY = mapY,
                    SideLength = sideLength,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.GetMap(mapX, mapY, sideLength, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for GetMapOutline.
        /// </summary>
        public Func<GetMapOutlineRequest, IEnumerator> GetMapOutlineLogic { get; set; }
        public IEnumerator GetMapOutline(int ix, int iy, Action<GetMapOutlineResponse> success)
        {
            return GetMapOutline(ix, iy, success, null, null, null);
        }
        public IEnumerator GetMapOutline(int ix, int iy, Action<GetMapOutlineResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetMapOutlineLogic != null) {
                // Ix and Iy are copied as they stand, with no conversion from the map coordinates
                // used by GetMap.
                var c = GetMapOutlineLogic(new GetMapOutlineRequest() {
                    Ix = ix,
                    Iy = iy,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.GetMapOutline(ix, iy, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for SetBookmarkMap.
        /// </summary>
        public Func<SetBookmarkMapRequest, IEnumerator> SetBookmarkMapLogic { get; set; }
        public IEnumerator SetBookmarkMap(int mapX, int mapY, string bookmarkMapName, int? bookmarkMapId, Action<SetBookmarkMapResponse> success)
        {
            return SetBookmarkMap(mapX, mapY, bookmarkMapName, bookmarkMapId, success, null, null, null);
        }
        public IEnumerator SetBookmarkMap(int mapX, int mapY, string bookmarkMapName, int? bookmarkMapId, Action<SetBookmarkMapResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (SetBookmarkMapLogic != null) {
                // bookmarkMapId is nullable here, while DeleteBookmarkMap takes a non-nullable id.
                // A null id can be passed when setting a bookmark but not when deleting one.
                var c = SetBookmarkMapLogic(new SetBookmarkMapRequest() {
                    MapX = mapX,
                    MapY = mapY,
                    BookmarkMapName = bookmarkMapName,
                    BookmarkMapId = bookmarkMapId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.SetBookmarkMap(mapX, mapY, bookmarkMapName, bookmarkMapId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for GetBookmarkMap.
        /// </summary>
        public Func<GetBookmarkMapRequest, IEnumerator> GetBookmarkMapLogic { get; set; }
        public IEnumerator GetBookmarkMap(int? bookmarkMapId, Action<GetBookmarkMapResponse> success)
        {
            return GetBookmarkMap(bookmarkMapId, success, null, null, null);
        }
        public IEnumerator GetBookmarkMap(int? bookmarkMapId, Action<GetBookmarkMapResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetBookmarkMapLogic != null) {
                // A null BookmarkMapId is passed on as null; this method does not pick a bookmark
                // itself.
                var c = GetBookmarkMapLogic(new GetBookmarkMapRequest() {
                    BookmarkMapId = bookmarkMapId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.GetBookmarkMap(bookmarkMapId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for DeleteBookmarkMap.
        /// </summary>
        public Func<DeleteBookmarkMapRequest, IEnumerator> DeleteBookmarkMapLogic { get; set; }
        public IEnumerator DeleteBookmarkMap(int bookmarkMapId, Action<DeleteBookmarkMapResponse> success)
        {
            return DeleteBookmarkMap(bookmarkMapId, success, null, null, null);
        }
        public IEnumerator DeleteBookmarkMap(int bookmarkMapId, Action<DeleteBookmarkMapResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (DeleteBookmarkMapLogic != null) {
                // The id is a non-nullable int, so every request built here has a concrete
                // BookmarkMapId.
                var c = DeleteBookmarkMapLogic(new DeleteBookmarkMapRequest() {
                    BookmarkMapId = bookmarkMapId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.DeleteBookmarkMap(bookmarkMapId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for GetDelayQueue.
        /// </summary>
        public Func<GetDelayQueueRequest, IEnumerator> GetDelayQueueLogic { get; set; }
        public IEnumerator GetDelayQueue(IEnumerable<int?> cityQueueId, IEnumerable<int?> battleQueueId, Action<GetDelayQueueResponse> success)
        {
            return GetDelayQueue(cityQueueId, battleQueueId, success, null, null, null);
        }
        public IEnumerator GetDelayQueue(IEnumerable<int?> cityQueueId, IEnumerable<int?> battleQueueId, Action<GetDelayQueueResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetDelayQueueLogic != null) {
                // Both id sequences are stored in the request without being enumerated by this
                // method. A lazy sequence is evaluated only when the delegate or _api reads it,
                // and null or empty sequences pass through unchecked.
                var c = GetDelayQueueLogic(new GetDelayQueueRequest() {
                    CityQueueId = cityQueueId,
                    BattleQueueId = battleQueueId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.GetDelayQueue(cityQueueId, battleQueueId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for UnionLevelUp.
        /// </summary>
        public Func<UnionLevelUpRequest, IEnumerator> UnionLevelUpLogic { get; set; }
        public IEnumerator UnionLevelUp(int baseCardId, IEnumerable<int> materialCardId, bool chargeFlg, Action<UnionLevelUpResponse> success)
        {
            return UnionLevelUp(baseCardId, materialCardId, chargeFlg, success, null, null, null);
        }
        public IEnumerator UnionLevelUp(int baseCardId, IEnumerable<int> materialCardId, bool chargeFlg, Action<UnionLevelUpResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (UnionLevelUpLogic != null) {
                // MaterialCardId is a sequence of non-nullable ints, unlike the single int taken
                // by UnionAddSkill. It is handed on without being enumerated or checked for
                // duplicates.
                var c = UnionLevelUpLogic(new UnionLevelUpRequest() {
                    BaseCardId = baseCardId,
                    MaterialCardId = materialCardId,
                    ChargeFlg = chargeFlg,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.UnionLevelUp(baseCardId, materialCardId, chargeFlg, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for UnionAddSkill.
        /// </summary>
        public Func<UnionAddSkillRequest, IEnumerator> UnionAddSkillLogic { get; set; }
        public IEnumerator UnionAddSkill(int skillId, int baseCardId, int materialCardId, bool chargeFlg, Action<UnionAddSkillResponse> success)
        {
            return UnionAddSkill(skillId, baseCardId, materialCardId, chargeFlg, success, null, null, null);
        }
        public IEnumerator UnionAddSkill(int skillId, int baseCardId, int materialCardId, bool chargeFlg, Action<UnionAddSkillResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (UnionAddSkillLogic != null) {
                // Four arguments go into the request: SkillId, BaseCardId, a single MaterialCardId
                // and ChargeFlg.
                var c = UnionAddSkillLogic(new UnionAddSkillRequest() {
                    SkillId = skillId,
                    BaseCardId = baseCardId,
                    MaterialCardId = materialCardId,
                    ChargeFlg = chargeFlg,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.UnionAddSkill(skillId, baseCardId, materialCardId, chargeFlg, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for GetOddsAddSkill. It takes the same two card ids as UnionAddSkill but no
        /// skill id or ChargeFlg.
        /// </summary>
        public Func<GetOddsAddSkillRequest, IEnumerator> GetOddsAddSkillLogic { get; set; }
        public IEnumerator GetOddsAddSkill(int baseCardId, int materialCardId, Action<GetOddsAddSkillResponse> success)
        {
            return GetOddsAddSkill(baseCardId, materialCardId, success, null, null, null);
        }
        public IEnumerator GetOddsAddSkill(int baseCardId, int materialCardId, Action<GetOddsAddSkillResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetOddsAddSkillLogic != null) {
                // The response from this request is raised to listeners like every other response,
                // even though it only fetches data.
                var c = GetOddsAddSkillLogic(new GetOddsAddSkillRequest() {
                    BaseCardId = baseCardId,
                    MaterialCardId = materialCardId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.GetOddsAddSkill(baseCardId, materialCardId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
        /// <summary>
        /// Replacement for SetUnitCardCharacter.
        /// </summary>
        public Func<SetUnitCardCharacterRequest, IEnumerator> SetUnitCardCharacterLogic { get; set; }
        public IEnumerator SetUnitCardCharacter(int villageId, int unitId, IEnumerable<int?> cardId, Action<SetUnitCardCharacterResponse> success)
        {
            return SetUnitCardCharacter(villageId, unitId, cardId, success, null, null, null);
        }
        public IEnumerator SetUnitCardCharacter(int villageId, int unitId, IEnumerable<int?> cardId, Action<SetUnitCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (SetUnitCardCharacterLogic != null) {
                // cardId is a sequence of nullable ints, so individual entries may be null. The
                // sequence is stored without enumeration.
                var c = SetUnitCardCharacterLogic(new SetUnitCardCharacterRequest() {
                    VillageId = villageId,
                    UnitId = unitId,
                    CardId = cardId,
                    Success = (x) => { success(x); ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(x.ToJson())); },
                    Error = error ?? ErrorHandler
                });
                // As in the other delegate paths, reportProgress is not used here. Only the
                // cancellation check accompanies the coroutine.
                return RunWithCancellationToken(c, throwIfCancelRequested);
            }
            else {
                return _api.SetUnitCardCharacter(villageId, unitId, cardId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }
    }
}
