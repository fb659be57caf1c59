/*
 * Routes each server call either to a replaceable local handler or through to the API object held
 * in `_api`. Each endpoint has a settable Func property. When that property is set, the full
 * overload packs the arguments into a request object and wraps the caller's success callback so
 * the response is also serialized to JSON, parsed back and raised through
 * `IResponseRaiser.RaiseResponded`. The handler's iterator then runs through
 * `RunWithCancellationToken`. When the property is null, the same arguments, now with a resolved
 * error handler, go straight to `_api`. Short overloads pass null for the error handler,
 * cancellation check and progress callback, so failures fall back to the class-wide
 * `ErrorHandler`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solleren;
using LitJson;
using LitJson.Solleren;

namespace FennoRo.RPC
{
    public partial class APIDummyServer : APIInterface, IResponseRaiser
    {
        /* 町から村(エリア)へ移す */
        public Func<TerritoryToVillageRequest, System.Collections.IEnumerator> TerritoryToVillageLogic {
            // Auto-property that starts null, so `TerritoryToVillage` goes to `_api` until a
            // function is assigned. An assigned function is given a request holding `VillageId`
            // plus the `Success` and `Error` callbacks, and must return the iterator the caller
            // will step through. Setting it back to null restores the pass-through on the next
            // call.
            get;
            set;
        }
        /// <summary>
        /// Shorthand that supplies null for the error handler, cancellation check and progress
        /// callback. The full overload then substitutes `ErrorHandler` for the missing error
        /// handler, so failures on either route still reach the class-wide handler.
        /// </summary>
        public IEnumerator TerritoryToVillage(int villageId, Action<TerritoryToVillageResponse> success)
        {
            return TerritoryToVillage(villageId, success, null, null, null);
        }
        /// <summary>
        /// The route is chosen on every call rather than once at construction, so a handler
        /// assigned later still takes effect on the next call. This method contains no yield, so it
        /// is not an iterator block: the null check and the building of the request happen at the
        /// moment it is called, not when the returned iterator is first stepped.
        /// </summary>
        public IEnumerator TerritoryToVillage(int villageId, Action<TerritoryToVillageResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            // A set handler takes priority over `_api`; only a null property sends the call
            // onward.
            if (TerritoryToVillageLogic != null)
            {
                // The request bundles the arguments with the callbacks the handler is expected to
                // invoke. Error is the caller's handler when one is given, otherwise
                // `ErrorHandler`. For example, `TerritoryToVillage(5, cb)` builds a request with
                // `VillageId = 5` and `Error = ErrorHandler`. When and whether `Success` or
                // `Error` fires is left entirely to the handler function.
                var i = TerritoryToVillageLogic (new TerritoryToVillageRequest {
                    VillageId = villageId,
                    Success = x => {
                        // The caller's callback runs first. The response is then turned into JSON
                        // text with `JsonExtensions.ToJson` and parsed back with the
                        // `LitJson.Solleren` mapper, and that parsed form, not the typed response,
                        // is what `RaiseResponded` hands to listeners. If `success` throws, the
                        // raise after it does not happen. The cast calls the member through the
                        // interface type.
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                // The handler's iterator is not returned directly; it is passed together with the
                // cancellation check to `RunWithCancellationToken`, and the caller steps whatever
                // that returns. `reportProgress` is not given to the handler on this route, so
                // progress values reach the caller only through the `_api` branch.
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                // Pass-through route: `villageId`, the callback, the cancellation check and
                // `reportProgress` go to `_api` unchanged, with the same error fallback as the
                // local route. This branch does not itself call `RaiseResponded`; the success
                // callback is handed over unwrapped.
                return _api.TerritoryToVillage(villageId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 街エリアのレベルアップ */
        public Func<LevelUpTerritoryRequest, System.Collections.IEnumerator> LevelUpTerritoryLogic {
            // Same contract as the other handler slots: while null, `LevelUpTerritory` is
            // forwarded to `_api` with the resolved error handler; once set, requests go to the
            // assigned function.
            get;
            set;
        }
        public IEnumerator LevelUpTerritory(int villageId, Action<LevelUpTerritoryResponse> success)
        {
            return LevelUpTerritory(villageId, success, null, null, null);
        }
        public IEnumerator LevelUpTerritory(int villageId, Action<LevelUpTerritoryResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (LevelUpTerritoryLogic != null)
            {
                // The request carries only `VillageId` besides the callbacks. Any response the
                // handler reports through `Success` reaches the caller's callback first and the
                // `RaiseResponded` listeners second.
                var i = LevelUpTerritoryLogic (new LevelUpTerritoryRequest {
                    VillageId = villageId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                // `reportProgress` is used only on this branch; on the handler branch above it is
                // dropped.
                return _api.LevelUpTerritory(villageId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* エリア撤去 */
        public Func<RemoveTerritoryRequest, System.Collections.IEnumerator> RemoveTerritoryLogic {
            // Handler slot for `RemoveTerritory`. Each territory call has its own slot and request
            // type, so replacing this one leaves the others going to `_api`, even though their
            // requests also carry just `VillageId`.
            get;
            set;
        }
        public IEnumerator RemoveTerritory(int villageId, Action<RemoveTerritoryResponse> success)
        {
            return RemoveTerritory(villageId, success, null, null, null);
        }
        public IEnumerator RemoveTerritory(int villageId, Action<RemoveTerritoryResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (RemoveTerritoryLogic != null)
            {
                var i = RemoveTerritoryLogic (new RemoveTerritoryRequest {
                    VillageId = villageId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                // Cancellation is applied around the handler's iterator here, whereas on the
                // `_api` branch `throwIfCancelRequested` is simply passed along as an argument.
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.RemoveTerritory(villageId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 村から町(エリア)へ移す */
        public Func<VillageToTerritoryRequest, System.Collections.IEnumerator> VillageToTerritoryLogic {
            // Handler slot for `VillageToTerritory`, with the same null-means-forward rule as the
            // others.
            get;
            set;
        }
        public IEnumerator VillageToTerritory(int villageId, Action<VillageToTerritoryResponse> success)
        {
            return VillageToTerritory(villageId, success, null, null, null);
        }
        public IEnumerator VillageToTerritory(int villageId, Action<VillageToTerritoryResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (VillageToTerritoryLogic != null)
            {
                // Built in the same shape as the `TerritoryToVillage` request but as a distinct
                // `VillageToTerritoryRequest` type, so one handler function cannot be assigned to
                // both slots without adapting its parameter type.
                var i = VillageToTerritoryLogic (new VillageToTerritoryRequest {
                    VillageId = villageId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.VillageToTerritory(villageId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 町移動Queueのキャンセル */
        public Func<CancelQueueTerritoryRequest, System.Collections.IEnumerator> CancelQueueTerritoryLogic {
            get;
            set;
        }
        /// <summary>
        /// Single-id shorthand like the territory calls above; the three trailing nulls make the
        /// full overload fall back to `ErrorHandler` and skip progress reporting.
        /// </summary>
        public IEnumerator CancelQueueTerritory(int villageId, Action<CancelQueueTerritoryResponse> success)
        {
            return CancelQueueTerritory(villageId, success, null, null, null);
        }
        public IEnumerator CancelQueueTerritory(int villageId, Action<CancelQueueTerritoryResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (CancelQueueTerritoryLogic != null)
            {
                // Only `VillageId` and the callbacks go into the request; the handler alone
                // decides what response, if any, is reported back.
                var i = CancelQueueTerritoryLogic (new CancelQueueTerritoryRequest {
                    VillageId = villageId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.CancelQueueTerritory(villageId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* ダンジョン情報の取得 */
        public Func<GetDungeonRequest, System.Collections.IEnumerator> GetDungeonLogic {
            get;
            set;
        }
        /// <summary>
        /// No parameters besides the callback, so this shorthand forwards the callback plus three
        /// nulls instead of an id and three nulls.
        /// </summary>
        public IEnumerator GetDungeon(Action<GetDungeonResponse> success)
        {
            return GetDungeon(success, null, null, null);
        }
        public IEnumerator GetDungeon(Action<GetDungeonResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetDungeonLogic != null)
            {
                // With no arguments to carry, the request holds only `Success` and `Error`; a
                // local handler must build its response entirely from its own state.
                var i = GetDungeonLogic (new GetDungeonRequest {
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                // The argument list to `_api` shrinks to match: callback, resolved error handler,
                // cancellation check and progress callback, in that order.
                return _api.GetDungeon(success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* リポート情報を読む */
        public Func<SeeDungeonReportRequest, System.Collections.IEnumerator> SeeDungeonReportLogic {
            get;
            set;
        }
        public IEnumerator SeeDungeonReport(int dungeonReportId, Action<SeeDungeonReportResponse> success)
        {
            return SeeDungeonReport(dungeonReportId, success, null, null, null);
        }
        public IEnumerator SeeDungeonReport(int dungeonReportId, Action<SeeDungeonReportResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (SeeDungeonReportLogic != null)
            {
                // `dungeonReportId` is copied into `DungeonReportId` unchanged. No range check is
                // made here, so a value such as 0 or a negative id reaches the handler or `_api`
                // exactly as given.
                var i = SeeDungeonReportLogic (new SeeDungeonReportRequest {
                    DungeonReportId = dungeonReportId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.SeeDungeonReport(dungeonReportId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* ダンジョンを狩りに行かせる */
        public Func<HuntDungeonRequest, System.Collections.IEnumerator> HuntDungeonLogic {
            get;
            set;
        }
        /// <summary>
        /// All three parameters are ints, so swapping `dungeonId`, `unitId` and `huntTimeId` still
        /// compiles; keep the order dungeon, unit, hunt time in both overloads and at call sites.
        /// </summary>
        public IEnumerator HuntDungeon(int dungeonId, int unitId, int huntTimeId, Action<HuntDungeonResponse> success)
        {
            return HuntDungeon(dungeonId, unitId, huntTimeId, success, null, null, null);
        }
        public IEnumerator HuntDungeon(int dungeonId, int unitId, int huntTimeId, Action<HuntDungeonResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (HuntDungeonLogic != null)
            {
                // For example, `HuntDungeon(12, 4, 1, cb)` builds `DungeonId = 12`, `UnitId = 4`,
                // `HuntTimeId = 1` and, with no error handler given, `Error = ErrorHandler`.
                var i = HuntDungeonLogic (new HuntDungeonRequest {
                    DungeonId = dungeonId,
                    UnitId = unitId,
                    HuntTimeId = huntTimeId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                // The same three ints go to `_api` in the same order as they were received.
                return _api.HuntDungeon(dungeonId, unitId, huntTimeId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* ダンジョン狩りの時間短縮 */
        public Func<ReduceTimeDungeonHuntRequest, System.Collections.IEnumerator> ReduceTimeDungeonHuntLogic {
            get;
            set;
        }
        public IEnumerator ReduceTimeDungeonHunt(Action<ReduceTimeDungeonHuntResponse> success)
        {
            return ReduceTimeDungeonHunt(success, null, null, null);
        }
        /// <summary>
        /// Takes no dungeon or unit id; the request holds only callbacks, so a local handler must
        /// know from its own state which hunt is meant.
        /// </summary>
        public IEnumerator ReduceTimeDungeonHunt(Action<ReduceTimeDungeonHuntResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (ReduceTimeDungeonHuntLogic != null)
            {
                var i = ReduceTimeDungeonHuntLogic (new ReduceTimeDungeonHuntRequest {
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.ReduceTimeDungeonHunt(success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 召喚符取得 */
        public Func<GetDuelRequest, System.Collections.IEnumerator> GetDuelLogic {
            get;
            set;
        }
        public IEnumerator GetDuel(Action<GetDuelResponse> success)
        {
            return GetDuel(success, null, null, null);
        }
        public IEnumerator GetDuel(Action<GetDuelResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetDuelLogic != null)
            {
                // Parameterless request like `GetDungeon`'s; a handler's response reaches
                // listeners as parsed JSON after `success` returns.
                var i = GetDuelLogic (new GetDuelRequest {
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.GetDuel(success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 召喚符抽選 */
        public Func<RegisterDuelRequest, System.Collections.IEnumerator> RegisterDuelLogic {
            get;
            set;
        }
        /// <summary>
        /// `cardId` is a sequence of nullable ints, so individual entries may be null. This class
        /// hands the sequence on without enumerating it, so any checking of its entries happens in
        /// the handler or `_api`.
        /// </summary>
        public IEnumerator RegisterDuel(IEnumerable<int?> cardId, Action<RegisterDuelResponse> success)
        {
            return RegisterDuel(cardId, success, null, null, null);
        }
        public IEnumerator RegisterDuel(IEnumerable<int?> cardId, Action<RegisterDuelResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (RegisterDuelLogic != null)
            {
                // The sequence is placed in the request's `CardId` exactly as received; an empty
                // sequence is passed on just the same.
                var i = RegisterDuelLogic (new RegisterDuelRequest {
                    CardId = cardId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.RegisterDuel(cardId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 保有報酬を受け取らない */
        public Func<DissolveDuelRequest, System.Collections.IEnumerator> DissolveDuelLogic {
            get;
            set;
        }
        public IEnumerator DissolveDuel(Action<DissolveDuelResponse> success)
        {
            return DissolveDuel(success, null, null, null);
        }
        public IEnumerator DissolveDuel(Action<DissolveDuelResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (DissolveDuelLogic != null)
            {
                // Parameterless like `GetDuel`. The typed response goes to the caller and the JSON
                // round-trip of it goes to listeners, in that order.
                var i = DissolveDuelLogic (new DissolveDuelRequest {
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.DissolveDuel(success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 保有報酬を受け取る */
        public Func<AcquireRewardRequest, System.Collections.IEnumerator> AcquireRewardLogic {
            get;
            set;
        }
        /// <summary>
        /// `duelId` holds non-nullable ints, unlike `RegisterDuel`'s `cardId`. An empty sequence is
        /// passed on unchanged, as nothing here inspects it.
        /// </summary>
        public IEnumerator AcquireReward(IEnumerable<int> duelId, Action<AcquireRewardResponse> success)
        {
            return AcquireReward(duelId, success, null, null, null);
        }
        public IEnumerator AcquireReward(IEnumerable<int> duelId, Action<AcquireRewardResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (AcquireRewardLogic != null)
            {
                var i = AcquireRewardLogic (new AcquireRewardRequest {
                    DuelId = duelId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                // Wrapped for cancellation like every handler call in this class; `reportProgress`
                // is not used on this route.
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.AcquireReward(duelId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* (Apple)領収書から課金 */
        public Func<SaveReceiptRequest, System.Collections.IEnumerator> SaveReceiptLogic {
            get;
            set;
        }
        /// <summary>
        /// `appleReceipt` is a plain string passed as-is; null or empty values are not screened
        /// here.
        /// </summary>
        public IEnumerator SaveReceipt(string appleReceipt, Action<SaveReceiptResponse> success)
        {
            return SaveReceipt(appleReceipt, success, null, null, null);
        }
        public IEnumerator SaveReceipt(string appleReceipt, Action<SaveReceiptResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (SaveReceiptLogic != null)
            {
                // `SaveReceipt` and `ChargeCP` take the same `appleReceipt` argument but have
                // separate request types and handler slots. Setting one handler leaves the other
                // call still going to `_api`.
                var i = SaveReceiptLogic (new SaveReceiptRequest {
                    AppleReceipt = appleReceipt,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.SaveReceipt(appleReceipt, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* CP課金を作る(Appleの場合はレシート検索で利用) */
        public Func<ChargeCPRequest, System.Collections.IEnumerator> ChargeCPLogic {
            get;
            set;
        }
        public IEnumerator ChargeCP(string appleReceipt, Action<ChargeCPResponse> success)
        {
            return ChargeCP(appleReceipt, success, null, null, null);
        }
        public IEnumerator ChargeCP(string appleReceipt, Action<ChargeCPResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (ChargeCPLogic != null)
            {
                // Same request shape as `SaveReceipt`'s (`AppleReceipt` plus callbacks), routed to
                // `ChargeCPLogic` instead.
                var i = ChargeCPLogic (new ChargeCPRequest {
                    AppleReceipt = appleReceipt,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.ChargeCP(appleReceipt, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 初回論攻報酬の移譲 */
        public Func<TransferOfferRewardRequest, System.Collections.IEnumerator> TransferOfferRewardLogic {
            get;
            set;
        }
        /// <summary>
        /// Parameter order is string `firstOwnerId`, then int `worldId`. The same order is used for
        /// the request fields and for the `_api` call.
        /// </summary>
        public IEnumerator TransferOfferReward(string firstOwnerId, int worldId, Action<TransferOfferRewardResponse> success)
        {
            return TransferOfferReward(firstOwnerId, worldId, success, null, null, null);
        }
        public IEnumerator TransferOfferReward(string firstOwnerId, int worldId, Action<TransferOfferRewardResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (TransferOfferRewardLogic != null)
            {
                var i = TransferOfferRewardLogic (new TransferOfferRewardRequest {
                    FirstOwnerId = firstOwnerId,
                    WorldId = worldId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.TransferOfferReward(firstOwnerId, worldId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* デッキ拡張費を購入 */
        public Func<PurchaseUpDeckCostRequest, System.Collections.IEnumerator> PurchaseUpDeckCostLogic {
            get;
            set;
        }
        /// <summary>
        /// Both parameters are ints, so the compiler will not catch a swap. For example,
        /// `PurchaseUpDeckCost(2, 30, cb)` sets `UpDeckCostIndex = 2` and `ChargeItemId = 30`.
        /// </summary>
        public IEnumerator PurchaseUpDeckCost(int upDeckCostIndex, int chargeItemId, Action<PurchaseUpDeckCostResponse> success)
        {
            return PurchaseUpDeckCost(upDeckCostIndex, chargeItemId, success, null, null, null);
        }
        public IEnumerator PurchaseUpDeckCost(int upDeckCostIndex, int chargeItemId, Action<PurchaseUpDeckCostResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (PurchaseUpDeckCostLogic != null)
            {
                var i = PurchaseUpDeckCostLogic (new PurchaseUpDeckCostRequest {
                    UpDeckCostIndex = upDeckCostIndex,
                    ChargeItemId = chargeItemId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.PurchaseUpDeckCost(upDeckCostIndex, chargeItemId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 直接CP入手をする */
        public Func<PurchaseChargeItemRequest, System.Collections.IEnumerator> PurchaseChargeItemLogic {
            get;
            set;
        }
        public IEnumerator PurchaseChargeItem(int chargeItemId, Action<PurchaseChargeItemResponse> success)
        {
            return PurchaseChargeItem(chargeItemId, success, null, null, null);
        }
        public IEnumerator PurchaseChargeItem(int chargeItemId, Action<PurchaseChargeItemResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (PurchaseChargeItemLogic != null)
            {
                // Only `ChargeItemId` and the callbacks go into the request.
                var i = PurchaseChargeItemLogic (new PurchaseChargeItemRequest {
                    ChargeItemId = chargeItemId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.PurchaseChargeItem(chargeItemId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* (GooglePlay)領収書から課金 */
        public Func<ChargeCpForGooglePlayRequest, System.Collections.IEnumerator> ChargeCpForGooglePlayLogic {
            get;
            set;
        }
        /// <summary>
        /// `signedData` and `signature` are separate sequences, kept in that order through the
        /// request fields `SignedData` and `Signature` and through the `_api` call.
        /// </summary>
        public IEnumerator ChargeCpForGooglePlay(IEnumerable<string> signedData, IEnumerable<string> signature, Action<ChargeCpForGooglePlayResponse> success)
        {
            return ChargeCpForGooglePlay(signedData, signature, success, null, null, null);
        }
        public IEnumerator ChargeCpForGooglePlay(IEnumerable<string> signedData, IEnumerable<string> signature, Action<ChargeCpForGooglePlayResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (ChargeCpForGooglePlayLogic != null)
            {
                var i = ChargeCpForGooglePlayLogic (new ChargeCpForGooglePlayRequest {
                    SignedData = signedData,
                    Signature = signature,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.ChargeCpForGooglePlay(signedData, signature, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* 抽選箱の抽選する */
        public Func<DrawLotRequest, System.Collections.IEnumerator> DrawLotLogic {
            get;
            set;
        }
        /// <summary>
        /// `sellCardId` is nullable. For example, `DrawLot(2, null, cb)` puts `LotType = 2` and
        /// `SellCardId = null` into the request, or passes that null on to `_api`.
        /// </summary>
        public IEnumerator DrawLot(int lotType, int? sellCardId, Action<DrawLotResponse> success)
        {
            return DrawLot(lotType, sellCardId, success, null, null, null);
        }
        public IEnumerator DrawLot(int lotType, int? sellCardId, Action<DrawLotResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (DrawLotLogic != null)
            {
                var i = DrawLotLogic (new DrawLotRequest {
                    LotType = lotType,
                    SellCardId = sellCardId,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.DrawLot(lotType, sellCardId, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* プッシュ通知取得 */
        public Func<GetPushNotificationSettingRequest, System.Collections.IEnumerator> GetPushNotificationSettingLogic {
            get;
            set;
        }
        public IEnumerator GetPushNotificationSetting(Action<GetPushNotificationSettingResponse> success)
        {
            return GetPushNotificationSetting(success, null, null, null);
        }
        public IEnumerator GetPushNotificationSetting(Action<GetPushNotificationSettingResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetPushNotificationSettingLogic != null)
            {
                // The read request holds only callbacks; the setting values come back in the
                // response the handler reports.
                var i = GetPushNotificationSettingLogic (new GetPushNotificationSettingRequest {
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.GetPushNotificationSetting(success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* プッシュ通知設定 */
        public Func<SetPushNotificationSettingRequest, System.Collections.IEnumerator> SetPushNotificationSettingLogic {
            get;
            set;
        }
        /// <summary>
        /// Takes a sequence of `PushNotification` entries, which this method passes on unchanged to
        /// the request or to `_api`.
        /// </summary>
        public IEnumerator SetPushNotificationSetting(IEnumerable<PushNotification> pushNotification, Action<SetPushNotificationSettingResponse> success)
        {
            return SetPushNotificationSetting(pushNotification, success, null, null, null);
        }
        public IEnumerator SetPushNotificationSetting(IEnumerable<PushNotification> pushNotification, Action<SetPushNotificationSettingResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (SetPushNotificationSettingLogic != null)
            {
                var i = SetPushNotificationSettingLogic (new SetPushNotificationSettingRequest {
                    PushNotification = pushNotification,
                    Success = x => {
                        success (x);
                        ((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(x)));
                    },
                    Error = error != null ? error : ErrorHandler,
                });
                return RunWithCancellationToken(i, throwIfCancelRequested);
            }
            else
            {
                return _api.SetPushNotificationSetting(pushNotification, success, error != null ? error : ErrorHandler, throwIfCancelRequested, reportProgress);
            }
        }


        /* シンクロナイズ */
        public Func<SynchronizeRequest, System.Collections.IEnumerator> SynchronizeLogic {
            // Handler slot for Synchronize with the same shape as the others: a function from
            // `SynchronizeRequest` to an iterator, null until assigned.
            get;
            set;
        }
    }
}
