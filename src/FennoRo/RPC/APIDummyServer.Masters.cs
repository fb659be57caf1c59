/*
 * Routes each master-data RPC either to a coroutine supplied through a public Logic property or to
 * the API client held in _api. When a Logic function is assigned, it receives a request object
 * that carries the call's arguments plus wrapped Success and Error callbacks, and its coroutine is
 * run through RunWithCancellationToken. Otherwise the call passes straight through to _api. The
 * wrapped Success first hands the response to the caller, then re-serializes it to JSON and raises
 * it through IResponseRaiser, so observers see what a dummy handler produces. Nested request
 * classes carry the parameters of further calls and render them as JSON-style text in ToString.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson.Solleren;

namespace FennoRo.RPC {
    public partial class APIDummyServer : APIInterface, IResponseRaiser {
        /// <summary>
        /// Short overload. It passes null for the error handler, the cancellation check and the
        /// progress reporter, so the full overload falls back to ErrorHandler for errors.
        /// </summary>
        public IEnumerator Synchronize (Action<SynchronizeResponse> success)
        {
            return Synchronize (success, null, null, null);
        }
        /// <summary>
        /// Picks the dummy path only when SynchronizeLogic is assigned. reportProgress is forwarded
        /// only on the pass-through path, because the request object has no field for it, so a
        /// dummy handler cannot report progress.
        /// </summary>
        public IEnumerator Synchronize (Action<SynchronizeResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (SynchronizeLogic != null) {
                // This request has no argument fields, only the two callbacks. Success calls the
                // caller's callback before raising the response, so an exception thrown by the
                // caller's callback stops the Responded notification for that response.
                var ienum = SynchronizeLogic (
                    new SynchronizeRequest {
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                // The handler's coroutine is not returned directly. It is wrapped together with
                // throwIfCancelRequested, which is passed as given, null included when called from
                // the short overload.
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // With no dummy handler set, every argument goes to the real client. ErrorHandler is
            // substituted only when error is null, so a caller-supplied handler takes precedence
            // on both paths.
            return _api.Synchronize (success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Assign a function here to intercept GetResourceInfo, and set it back to null to restore
        /// pass-through to _api. The caller's success callback runs only if the function's
        /// coroutine invokes request.Success.
        /// </summary>
        public Func<GetResourceInfoRequest, IEnumerator> GetResourceInfoLogic { get; set; }
        /// <summary>
        /// Convenience overload: no error handler, no cancellation check and no progress reporting.
        /// </summary>
        public IEnumerator GetResourceInfo (string version, string target, string language, Action<GetResourceInfoResponse> success)
        {
            return GetResourceInfo (version, target, language, success, null, null, null);
        }
        /// <summary>
        /// Same dispatch as Synchronize. The three string arguments travel either into the request
        /// object or unchanged to _api.
        /// </summary>
        public IEnumerator GetResourceInfo (string version, string target, string language, Action<GetResourceInfoResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetResourceInfoLogic != null) {
                // Version, target and language are copied into the request exactly as received,
                // nulls included, so a test handler can branch on them. The response is
                // round-tripped through ToJson and JsonMapper.ToObject before being raised, so
                // observers get a parsed JSON tree, not the typed response.
                var ienum = GetResourceInfoLogic (
                    new GetResourceInfoRequest {
                        Version = version,
                        Target = target,
                        Language = language,
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                // Cancellation is applied by the wrapper around the handler's coroutine, not by
                // the handler itself.
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // Pass-through path: progress reporting works only here, because _api receives
            // reportProgress directly.
            return _api.GetResourceInfo (version, target, language, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetCardCharacterMaster when non-null. The function decides whether and when
        /// to call request.Success or request.Error.
        /// </summary>
        public Func<GetCardCharacterMasterRequest, IEnumerator> GetCardCharacterMasterLogic { get; set; }
        public IEnumerator GetCardCharacterMaster (int? cardNumber, Action<GetCardCharacterMasterResponse> success)
        {
            return GetCardCharacterMaster (cardNumber, success, null, null, null);
        }
        /// <summary>
        /// cardNumber is nullable. A null value is stored in CardNumber as-is on the dummy path and
        /// passed unchanged to _api otherwise, so neither path supplies a default here.
        /// </summary>
        public IEnumerator GetCardCharacterMaster (int? cardNumber, Action<GetCardCharacterMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetCardCharacterMasterLogic != null) {
                // The request is built fresh on every call, so a handler may keep or mutate it
                // without affecting later calls.
                var ienum = GetCardCharacterMasterLogic (
                    new GetCardCharacterMasterRequest {
                        CardNumber = cardNumber,
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // error ?? ErrorHandler means that passing null from the short overload still routes
            // failures to the class-wide handler.
            return _api.GetCardCharacterMaster (cardNumber, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetCardAbilityMaster. This call takes no arguments, so the handler sees only
        /// the callbacks.
        /// </summary>
        public Func<GetCardAbilityMasterRequest, IEnumerator> GetCardAbilityMasterLogic { get; set; }
        public IEnumerator GetCardAbilityMaster (Action<GetCardAbilityMasterResponse> success)
        {
            return GetCardAbilityMaster (success, null, null, null);
        }
        /// <summary>
        /// Full overload. The dummy branch ignores reportProgress, the pass-through branch forwards
        /// it.
        /// </summary>
        public IEnumerator GetCardAbilityMaster (Action<GetCardAbilityMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetCardAbilityMasterLogic != null) {
                // Success wraps the caller's callback, so invoking request.Success both delivers
                // the response and raises it through IResponseRaiser. Calling the caller's
                // callback any other way would skip that notification.
                var ienum = GetCardAbilityMasterLogic (
                    new GetCardAbilityMasterRequest {
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // Falls through to the real client whenever GetCardAbilityMasterLogic is null.
            return _api.GetCardAbilityMaster (success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetFacilityMaster when assigned.
        /// </summary>
        public Func<GetFacilityMasterRequest, IEnumerator> GetFacilityMasterLogic { get; set; }
        public IEnumerator GetFacilityMaster (int? facilityId, Action<GetFacilityMasterResponse> success)
        {
            return GetFacilityMaster (facilityId, success, null, null, null);
        }
        /// <summary>
        /// facilityId is nullable and reaches the handler or _api without substitution.
        /// </summary>
        public IEnumerator GetFacilityMaster (int? facilityId, Action<GetFacilityMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetFacilityMasterLogic != null) {
                // For example, calling with facilityId 3 gives a handler a request whose
                // FacilityId is 3 and whose Error is the caller's handler, or ErrorHandler if none
                // was given.
                var ienum = GetFacilityMasterLogic (
                    new GetFacilityMasterRequest {
                        FacilityId = facilityId,
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // Pass-through keeps the original argument order: id, success, error, cancellation,
            // progress.
            return _api.GetFacilityMaster (facilityId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetSkillMaster when assigned.
        /// </summary>
        public Func<GetSkillMasterRequest, IEnumerator> GetSkillMasterLogic { get; set; }
        public IEnumerator GetSkillMaster (int? skillId, Action<GetSkillMasterResponse> success)
        {
            return GetSkillMaster (skillId, success, null, null, null);
        }
        /// <summary>
        /// skillId is nullable and copied unchanged. The dummy branch drops reportProgress.
        /// </summary>
        public IEnumerator GetSkillMaster (int? skillId, Action<GetSkillMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetSkillMasterLogic != null) {
                // Raising happens after success(x), inside the same callback invocation, so
                // observers run on whatever context the handler's coroutine invokes Success from.
                var ienum = GetSkillMasterLogic (
                    new GetSkillMasterRequest {
                        SkillId = skillId,
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // Used whenever no skill-master handler is set.
            return _api.GetSkillMaster (skillId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetMapTileMaster. There are no arguments, only callbacks.
        /// </summary>
        public Func<GetMapTileMasterRequest, IEnumerator> GetMapTileMasterLogic { get; set; }
        public IEnumerator GetMapTileMaster (Action<GetMapTileMasterResponse> success)
        {
            return GetMapTileMaster (success, null, null, null);
        }
        /// <summary>
        /// Same two-way dispatch. Only the request type differs from the other argument-free calls.
        /// </summary>
        public IEnumerator GetMapTileMaster (Action<GetMapTileMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetMapTileMasterLogic != null) {
                // The handler must call request.Success for the caller to receive a map-tile
                // response, and for the response to be raised.
                var ienum = GetMapTileMasterLogic (
                    new GetMapTileMasterRequest {
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // Real-client path, with progress forwarded.
            return _api.GetMapTileMaster (success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetChargeItemMaster when assigned.
        /// </summary>
        public Func<GetChargeItemMasterRequest, IEnumerator> GetChargeItemMasterLogic { get; set; }
        public IEnumerator GetChargeItemMaster (Action<GetChargeItemMasterResponse> success)
        {
            return GetChargeItemMaster (success, null, null, null);
        }
        /// <summary>
        /// Argument-free call. The request carries callbacks only.
        /// </summary>
        public IEnumerator GetChargeItemMaster (Action<GetChargeItemMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetChargeItemMasterLogic != null) {
                // Error is resolved once here, so later changes to ErrorHandler do not affect a
                // request already handed to the handler.
                var ienum = GetChargeItemMasterLogic (
                    new GetChargeItemMasterRequest {
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            return _api.GetChargeItemMaster (success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetSmallMasters when assigned.
        /// </summary>
        public Func<GetSmallMastersRequest, IEnumerator> GetSmallMastersLogic { get; set; }
        public IEnumerator GetSmallMasters (Action<GetSmallMastersResponse> success)
        {
            return GetSmallMasters (success, null, null, null);
        }
        /// <summary>
        /// Same dispatch pattern. The dummy branch drops reportProgress.
        /// </summary>
        public IEnumerator GetSmallMasters (Action<GetSmallMastersResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetSmallMastersLogic != null) {
                // The request holds only the wrapped Success and the resolved Error.
                var ienum = GetSmallMastersLogic (
                    new GetSmallMastersRequest {
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            return _api.GetSmallMasters (success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetCpProductMaster when assigned. It is the only call in this group with two
        /// parameters of different types.
        /// </summary>
        public Func<GetCpProductMasterRequest, IEnumerator> GetCpProductMasterLogic { get; set; }
        public IEnumerator GetCpProductMaster (string deviceName, bool? androldBillingApiV3, Action<GetCpProductMasterResponse> success)
        {
            return GetCpProductMaster (deviceName, androldBillingApiV3, success, null, null, null);
        }
        /// <summary>
        /// deviceName and androldBillingApiV3 are both optional in type: the string may be null and
        /// the flag is a nullable bool.
        /// </summary>
        public IEnumerator GetCpProductMaster (string deviceName, bool? androldBillingApiV3, Action<GetCpProductMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetCpProductMasterLogic != null) {
                // Both values are copied into DeviceName and AndroldBillingApiV3 without checks. A
                // null flag stays null, not false.
                var ienum = GetCpProductMasterLogic (
                    new GetCpProductMasterRequest {
                        DeviceName = deviceName,
                        AndroldBillingApiV3 = androldBillingApiV3,
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // Pass-through forwards both values in the same order they were received.
            return _api.GetCpProductMaster (deviceName, androldBillingApiV3, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetLotCardMaster when assigned.
        /// </summary>
        public Func<GetLotCardMasterRequest, IEnumerator> GetLotCardMasterLogic { get; set; }
        public IEnumerator GetLotCardMaster (int lotType, Action<GetLotCardMasterResponse> success)
        {
            return GetLotCardMaster (lotType, success, null, null, null);
        }
        /// <summary>
        /// lotType is a plain int, so unlike the nullable ids above, the request always carries a
        /// concrete value, and 0 is passed through like any other.
        /// </summary>
        public IEnumerator GetLotCardMaster (int lotType, Action<GetLotCardMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetLotCardMasterLogic != null) {
                // For lotType 2, the handler sees LotType 2 with the caller's callbacks wrapped as
                // in the other calls.
                var ienum = GetLotCardMasterLogic (
                    new GetLotCardMasterRequest {
                        LotType = lotType,
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            // Real-client path, used when no handler is set.
            return _api.GetLotCardMaster (lotType, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Intercepts GetUnitUnlockMaster when assigned.
        /// </summary>
        public Func<GetUnitUnlockMasterRequest, IEnumerator> GetUnitUnlockMasterLogic { get; set; }
        public IEnumerator GetUnitUnlockMaster (Action<GetUnitUnlockMasterResponse> success)
        {
            return GetUnitUnlockMaster (success, null, null, null);
        }
        /// <summary>
        /// Argument-free call, with the same dummy or pass-through choice.
        /// </summary>
        public IEnumerator GetUnitUnlockMaster (Action<GetUnitUnlockMasterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
        {
            if (GetUnitUnlockMasterLogic != null) {
                // Only the callbacks are set. Raising depends on the handler invoking Success.
                var ienum = GetUnitUnlockMasterLogic (
                    new GetUnitUnlockMasterRequest {
                        Success = (x)=>{ success(x); ((IResponseRaiser)this).RaiseResponded(JsonMapper.ToObject(x.ToJson())); },
                        Error = error ?? ErrorHandler
                    }
                );
                return RunWithCancellationToken (ienum, throwIfCancelRequested);
            }
            return _api.GetUnitUnlockMaster (success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
        }

        /// <summary>
        /// Request object for a call with no arguments. ToString yields "{}" because the element
        /// array is empty and String.Join over no elements returns an empty string.
        /// </summary>
        public class GetForceLoginWorldRequest : IDummyRequest<GetForceLoginWorldResponse> {
            public Action<GetForceLoginWorldResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Carries an optional user id and an optional user name. Both are emitted in ToString even
        /// when unset.
        /// </summary>
        public class GetForceLoginUserRequest : IDummyRequest<GetForceLoginUserResponse> {
            public int? UserId { get; set; }
            public string UserName { get; set; }
            public Action<GetForceLoginUserResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                // Each nullable member emits the literal null when absent and its ToJson text
                // otherwise. With both unset the result is {"user_id":null,"user_name":null}.
                string[] elms = {
                "\"user_id\":" + (UserId.HasValue ? UserId.ToJson() : "null"),
                "\"user_name\":" + (UserName != null ? UserName.ToJson() : "null"),
                };
                // The trailing comma in the initializer is only C# syntax. String.Join places
                // commas between elements, so no comma follows the last pair.
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Request for a forced login. ToString lists every field in declaration order under a
        /// snake_case key.
        /// </summary>
        public class ForceLoginRequest : IDummyRequest<ForceLoginResponse> {
            public string ContractVersion { get; set; }
            public int UserId { get; set; }
            public string DeviceName { get; set; }
            public string DeviceToken { get; set; }
            public bool IsNotStealth { get; set; }
            public string AdminName { get; set; }
            public string AdminPasswd { get; set; }
            public string AdminUnixtimestamp { get; set; }
            public string AdminHash { get; set; }
            public Action<ForceLoginResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                // contract_version, user_id, device_name and is_not_stealth call ToJson with no
                // null check. The device token and the four admin fields fall back to the literal
                // null when unset, so only those are treated as optional here.
                string[] elms = {
                "\"contract_version\":" + ContractVersion.ToJson(),
                "\"user_id\":" + UserId.ToJson(),
                "\"device_name\":" + DeviceName.ToJson(),
                "\"device_token\":" + (DeviceToken != null ? DeviceToken.ToJson() : "null"),
                "\"is_not_stealth\":" + IsNotStealth.ToJson(),
                "\"admin_name\":" + (AdminName != null ? AdminName.ToJson() : "null"),
                "\"admin_passwd\":" + (AdminPasswd != null ? AdminPasswd.ToJson() : "null"),
                "\"admin_unixtimestamp\":" + (AdminUnixtimestamp != null ? AdminUnixtimestamp.ToJson() : "null"),
                "\"admin_hash\":" + (AdminHash != null ? AdminHash.ToJson() : "null"),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// IsMobageSession is a nullable bool, so three states are representable: true, false and
        /// absent.
        /// </summary>
        public class UserLoginGameOAuthRequest : IDummyRequest<UserLoginGameOAuthResponse> {
            public string ContractVersion { get; set; }
            public string LoginToken { get; set; }
            public bool? IsMobageSession { get; set; }
            public string ClientVersion { get; set; }
            public Action<UserLoginGameOAuthResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                // The nullable flag is tested with HasValue, and the strings are tested against
                // null. Only contract_version is serialized unconditionally.
                string[] elms = {
                "\"contract_version\":" + ContractVersion.ToJson(),
                "\"login_token\":" + (LoginToken != null ? LoginToken.ToJson() : "null"),
                "\"is_mobage_session\":" + (IsMobageSession.HasValue ? IsMobageSession.ToJson() : "null"),
                "\"client_version\":" + (ClientVersion != null ? ClientVersion.ToJson() : "null"),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Carries only the contract version, which is always serialized, so the output is a single
        /// key object.
        /// </summary>
        public class UserLoginGameOAuthDenaRequest : IDummyRequest<UserLoginGameOAuthDenaResponse> {
            public string ContractVersion { get; set; }
            public Action<UserLoginGameOAuthDenaResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"contract_version\":" + ContractVersion.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// No fields besides callbacks, so ToString always yields "{}".
        /// </summary>
        public class GetOAuthTokenMobageNativeRequest : IDummyRequest<GetOAuthTokenMobageNativeResponse> {
            public Action<GetOAuthTokenMobageNativeResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Four identifying fields are required and one login token is optional.
        /// </summary>
        public class AuthorizeMobageNativeRequest : IDummyRequest<AuthorizeMobageNativeResponse> {
            public int MobageUserId { get; set; }
            public string UserIdHash { get; set; }
            public string Verifier { get; set; }
            public string OauthToken { get; set; }
            public string LoginToken { get; set; }
            public Action<AuthorizeMobageNativeResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                // login_token is the only entry guarded against null. The other four go straight
                // to ToJson.
                string[] elms = {
                "\"mobage_user_id\":" + MobageUserId.ToJson(),
                "\"user_id_hash\":" + UserIdHash.ToJson(),
                "\"verifier\":" + Verifier.ToJson(),
                "\"oauth_token\":" + OauthToken.ToJson(),
                "\"login_token\":" + (LoginToken != null ? LoginToken.ToJson() : "null"),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// All four data fields are serialized without null checks.
        /// </summary>
        public class CreateTransactionMobageNativeRequest : IDummyRequest<CreateTransactionMobageNativeResponse> {
            public int MobageUserId { get; set; }
            public string UserIdHash { get; set; }
            public int WorldId { get; set; }
            public string ItemId { get; set; }
            public Action<CreateTransactionMobageNativeResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"mobage_user_id\":" + MobageUserId.ToJson(),
                "\"user_id_hash\":" + UserIdHash.ToJson(),
                "\"world_id\":" + WorldId.ToJson(),
                "\"item_id\":" + ItemId.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// WorldId and MobageUserId are ints here, so they always have a value. Only TransactionId
        /// could be null.
        /// </summary>
        public class ChargeCpMobageNativeRequest : IDummyRequest<ChargeCpMobageNativeResponse> {
            public int MobageUserId { get; set; }
            public int WorldId { get; set; }
            public string TransactionId { get; set; }
            public Action<ChargeCpMobageNativeResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"mobage_user_id\":" + MobageUserId.ToJson(),
                "\"world_id\":" + WorldId.ToJson(),
                "\"transaction_id\":" + TransactionId.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// InviteUserIds is a single string, not a collection, and is serialized as one value.
        /// </summary>
        public class SendInviteMobageNativeRequest : IDummyRequest<SendInviteMobageNativeResponse> {
            public int MobageUserId { get; set; }
            public string UserIdHash { get; set; }
            public string InviteUserIds { get; set; }
            public Action<SendInviteMobageNativeResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"mobage_user_id\":" + MobageUserId.ToJson(),
                "\"user_id_hash\":" + UserIdHash.ToJson(),
                "\"invite_user_ids\":" + InviteUserIds.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Callback-only request, so ToString yields "{}".
        /// </summary>
        public class GetBeforeExaminationMobageNativeRequest : IDummyRequest<GetBeforeExaminationMobageNativeResponse> {
            public Action<GetBeforeExaminationMobageNativeResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Unlike AuthorizeMobageNativeRequest, LoginToken here is serialized without a null check,
        /// alongside the other three fields.
        /// </summary>
        public class UpdateLoginInfoMobageNativeRequest : IDummyRequest<UpdateLoginInfoMobageNativeResponse> {
            public int MobageUserId { get; set; }
            public string UserIdHash { get; set; }
            public string LoginToken { get; set; }
            public int WorldId { get; set; }
            public Action<UpdateLoginInfoMobageNativeResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"mobage_user_id\":" + MobageUserId.ToJson(),
                "\"user_id_hash\":" + UserIdHash.ToJson(),
                "\"login_token\":" + LoginToken.ToJson(),
                "\"world_id\":" + WorldId.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// WorldId is a string here, unlike the int field of the same name in the requests above,
        /// so its ToJson output follows the string overload.
        /// </summary>
        public class ChargeCpMyCardRequest : IDummyRequest<ChargeCpMyCardResponse> {
            public string OwnerId { get; set; }
            public string WorldId { get; set; }
            public string MycardId { get; set; }
            public string MycardPwd { get; set; }
            public Action<ChargeCpMyCardResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"owner_id\":" + OwnerId.ToJson(),
                "\"world_id\":" + WorldId.ToJson(),
                "\"mycard_id\":" + MycardId.ToJson(),
                "\"mycard_pwd\":" + MycardPwd.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Two string fields, both serialized without null checks.
        /// </summary>
        public class GetInfoMyCardBillingRequest : IDummyRequest<GetInfoMyCardBillingResponse> {
            public string ApiName { get; set; }
            public string ApiParam { get; set; }
            public Action<GetInfoMyCardBillingResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"api_name\":" + ApiName.ToJson(),
                "\"api_param\":" + ApiParam.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Every data field, Price included, is a string and is serialized with no null checks.
        /// </summary>
        public class ChargeCpMyCardBillingRequest : IDummyRequest<ChargeCpMyCardBillingResponse> {
            public string UserId { get; set; }
            public string WorldId { get; set; }
            public string ServiceId { get; set; }
            public string Price { get; set; }
            public string ItemId { get; set; }
            public Action<ChargeCpMyCardBillingResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"user_id\":" + UserId.ToJson(),
                "\"world_id\":" + WorldId.ToJson(),
                "\"service_id\":" + ServiceId.ToJson(),
                "\"price\":" + Price.ToJson(),
                "\"item_id\":" + ItemId.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Mixes an int UserId with string WorldId and ItemId. Only the two strings could be null.
        /// </summary>
        public class ChargeCpMyCardWalletRequest : IDummyRequest<ChargeCpMyCardWalletResponse> {
            public int UserId { get; set; }
            public string WorldId { get; set; }
            public string ItemId { get; set; }
            public Action<ChargeCpMyCardWalletResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"user_id\":" + UserId.ToJson(),
                "\"world_id\":" + WorldId.ToJson(),
                "\"item_id\":" + ItemId.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Callback-only request, so ToString yields "{}".
        /// </summary>
        public class GetNoticeUpdateDateRequest : IDummyRequest<GetNoticeUpdateDateResponse> {
            public Action<GetNoticeUpdateDateResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// Callback-only request, so ToString yields "{}".
        /// </summary>
        public class GetRecommendedAllianceRequest : IDummyRequest<GetRecommendedAllianceResponse> {
            public Action<GetRecommendedAllianceResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }

        /// <summary>
        /// AllianceId is a plain int, so ToString always emits a concrete value under alliance_id.
        /// </summary>
        public class RequestJoinAllianceRequest : IDummyRequest<RequestJoinAllianceResponse> {
            public int AllianceId { get; set; }
            public Action<RequestJoinAllianceResponse> Success { get; set; }
            public RpcoderErrorHandler Error { get; set; }
            public override String ToString ()
            {
                string[] elms = {
                "\"alliance_id\":" + AllianceId.ToJson(),
                };
                return "{" + String.Join(",", elms) + "}";
            }
        }
    }
}
