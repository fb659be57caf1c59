/*
 * Wraps another APIInterface so that each RPC endpoint can be answered either by a locally
 * supplied coroutine or by the wrapped API. Every endpoint has a settable Func hook. When the hook
 * is null, the call goes straight to the wrapped object, with the error handler defaulting to
 * ErrorHandler. When the hook is set, the method packs its arguments into a request object and
 * hands it to the hook. That request's Success callback runs the caller's callback and then
 * republishes the response as JSON through RaiseResponded, and the hook's enumerator is wrapped so
 * the caller's cancellation check runs between its steps. Base URL, logger, error handler, common
 * parameters and Responded subscribers all live on the wrapped object; only CustomValidator is
 * stored here.
 */
using System;

namespace FennoRo.RPC
{

	public partial class APIDummyServer : APIInterface, IResponseRaiser
	{
		/// <summary>
		/// The wrapped API, set once by the constructor. Every pass-through property, the Responded
		/// event, common parameters and every endpoint without a hook delegate to it, so it must be
		/// non-null before any member is used.
		/// </summary>
		private APIInterface _api;

		/// <summary>
		/// The instance is handed in rather than created, so code holding the same object sees the
		/// same state. A BaseUrl set here is the BaseUrl read there, and the reverse also holds.
		/// </summary>
		public APIDummyServer(APIInterface api)
		{
			_api = api;
		}

		/// <summary>
		/// Subscriptions go onto the wrapped object's event, not onto a field of this class. A
		/// handler added here fires whenever the wrapped API raises Responded, whether the response
		/// came from a real call or from a hook's Success callback routed through RaiseResponded
		/// below.
		/// </summary>
		public event Action<LitJson.Solleren.JsonData> Responded
		{
			add { _api.Responded += value; }
			remove { _api.Responded -= value; }
		}

		/// <summary>
		/// Implemented explicitly, so callers must cast to IResponseRaiser to reach it; the hook
		/// Success wrappers below do exactly that with this instance. Raising is forwarded because
		/// the event's subscribers are stored on the wrapped object.
		/// </summary>
		void IResponseRaiser.RaiseResponded(LitJson.Solleren.JsonData jsonData)
		{
			// If the wrapped API does not implement IResponseRaiser, the cast yields null and the
			// JSON is dropped. Responded subscribers then hear nothing from hook-served responses,
			// though the caller's success callback still runs.
			var t = _api as IResponseRaiser;
			if (t != null)
			{
				t.RaiseResponded(jsonData);
			}
		}

		/// <summary>
		/// Reads and writes go to the wrapped API. Every endpoint below evaluates `error ??
		/// ErrorHandler` at call time, so a handler assigned later does not reach calls that have
		/// already started.
		/// </summary>
		public RpcoderErrorHandler ErrorHandler
		{
			get { return _api.ErrorHandler; }
			set { _api.ErrorHandler = value; }
		}

		/// <summary>
		/// BaseUrl and Logger below are plain pass-throughs as well. Changing them here changes the
		/// wrapped API directly, and it affects hook-served calls only if the hook code itself
		/// reads them.
		/// </summary>
		public string BaseUrl
		{
			get { return _api.BaseUrl; }
			set { _api.BaseUrl = value; }
		}

		public Action<string> Logger
		{
			get { return _api.Logger; }
			set { _api.Logger = value; }
		}

		/// <summary>
		/// Unlike the members around it, this is an auto-property held by this instance. Nothing is
		/// copied to or read from the wrapped API, so a value set on the wrapped object is not
		/// visible here.
		/// </summary>
		public Func<string, string> CustomValidator { get; set; }

		/// <summary>
		/// Common parameters are kept on the wrapped API. They apply to calls it performs itself;
		/// the hook path builds its request objects only from the method arguments and never reads
		/// them.
		/// </summary>
		public void AddCommonParameter(string key, string value)
		{
			_api.AddCommonParameter(key, value);
		}

		/// <summary>
		/// Returns whatever the wrapped API returns for the key. No lookup or removal happens in
		/// this class.
		/// </summary>
		public string RemoveCommonParameter(string key)
		{
			return _api.RemoveCommonParameter(key);
		}

		/// <summary>
		/// Drives the hook's enumerator and re-yields each of its values, so a coroutine runner
		/// sees the same sequence. The body is an iterator, so nothing, not even the first
		/// MoveNext, runs until the consumer starts enumerating.
		/// </summary>
		private System.Collections.IEnumerator RunWithCancellationToken(System.Collections.IEnumerator logic, System.Action throwIfCancelRequested)
		{
			// The cancellation check runs after a step has produced a value and before that value
			// is yielded. There is no check before the first step or after the last one. For
			// example, a hook that yields three times gets three checks, and one that yields
			// nothing gets none.
			while (logic.MoveNext())
			{
				// A null delegate means no cancellation. The check is expected to throw to stop
				// the coroutine, and that exception propagates out of MoveNext to whoever drives
				// this enumerator.
				if (throwIfCancelRequested != null) { throwIfCancelRequested(); }
				yield return logic.Current;
			}
		}

		/// <summary>
		/// Optional hook for this endpoint. When it is non-null, the method hands it a request and
		/// uses its enumerator instead of calling the wrapped API. Setting it back to null restores
		/// pass-through for later calls, while calls already in progress keep the enumerator they
		/// were given.
		/// </summary>
		public Func<GetForceLoginWorldRequest, System.Collections.IEnumerator> GetForceLoginWorldLogic { get; set; }

		/// <summary>
		/// Convenience overload. Null error falls back to ErrorHandler, null cancellation means no
		/// checks, and null progress means no reports.
		/// </summary>
		public System.Collections.IEnumerator GetForceLoginWorld(Action<GetForceLoginWorldResponse> success)
		{
			return GetForceLoginWorld(success, null, null, null);
		}

		/// <summary>
		/// The hook is read once, at call time. Its Func is invoked immediately to obtain the
		/// enumerator, but the enumerator's own steps run only when the returned coroutine is
		/// advanced.
		/// </summary>
		public System.Collections.IEnumerator GetForceLoginWorld(Action<GetForceLoginWorldResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (GetForceLoginWorldLogic != null)
			{
				// The request carries only callbacks here because this endpoint takes no
				// arguments. The hook decides when, or whether, to call Success or Error.
				var logic = GetForceLoginWorldLogic(new GetForceLoginWorldRequest
				{
					Success = response =>
					{
						// Success is invoked without a null check, so the hook path requires a
						// non-null callback. The caller's callback runs first; if it throws, the
						// response is not republished to Responded subscribers.
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				// Progress reporting is not given to the hook. Only the cancellation delegate is
				// threaded through, by checking it between the hook's steps.
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			// Pass-through path. The wrapped API receives all four callbacks, with the error
			// handler already resolved to either the caller's or this instance's handler.
			return _api.GetForceLoginWorld(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<GetForceLoginUserRequest, System.Collections.IEnumerator> GetForceLoginUserLogic { get; set; }

		/// <summary>
		/// Short overload. A null userId is forwarded unchanged, because the parameter is nullable
		/// all the way into the request.
		/// </summary>
		public System.Collections.IEnumerator GetForceLoginUser(int? userId, string userName, Action<GetForceLoginUserResponse> success)
		{
			return GetForceLoginUser(userId, userName, success, null, null, null);
		}

		public System.Collections.IEnumerator GetForceLoginUser(int? userId, string userName, Action<GetForceLoginUserResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			// Same dispatch as the endpoint above. The request additionally copies both
			// identifying arguments so that hook code can read what the caller asked for.
			if (GetForceLoginUserLogic != null)
			{
				var logic = GetForceLoginUserLogic(new GetForceLoginUserRequest
				{
					UserId = userId,
					UserName = userName,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			// Both userId and userName reach the wrapped API exactly as given. Nothing in this
			// class validates or combines them.
			return _api.GetForceLoginUser(userId, userName, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<ForceLoginRequest, System.Collections.IEnumerator> ForceLoginLogic { get; set; }

		/// <summary>
		/// Forwards all nine request arguments plus success, and passes null for error,
		/// cancellation and progress.
		/// </summary>
		public System.Collections.IEnumerator ForceLogin(string contractVersion, int userId, string deviceName, string deviceToken, bool isNotStealth, string adminName, string adminPasswd, string adminUnixtimestamp, string adminHash, Action<ForceLoginResponse> success)
		{
			return ForceLogin(contractVersion, userId, deviceName, deviceToken, isNotStealth, adminName, adminPasswd, adminUnixtimestamp, adminHash, success, null, null, null);
		}

		public System.Collections.IEnumerator ForceLogin(string contractVersion, int userId, string deviceName, string deviceToken, bool isNotStealth, string adminName, string adminPasswd, string adminUnixtimestamp, string adminHash, Action<ForceLoginResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (ForceLoginLogic != null)
			{
				// Each argument is copied onto its matching request property one-to-one. The
				// strings, including the admin credential fields, are passed as received, with no
				// hashing, trimming or null checks here.
				var logic = ForceLoginLogic(new ForceLoginRequest
				{
					ContractVersion = contractVersion,
					UserId = userId,
					DeviceName = deviceName,
					DeviceToken = deviceToken,
					IsNotStealth = isNotStealth,
					AdminName = adminName,
					AdminPasswd = adminPasswd,
					AdminUnixtimestamp = adminUnixtimestamp,
					AdminHash = adminHash,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			// Argument order matches the short overload exactly. Reordering either call would
			// silently swap same-typed string values, because the compiler cannot catch a swap of
			// strings.
			return _api.ForceLogin(contractVersion, userId, deviceName, deviceToken, isNotStealth, adminName, adminPasswd, adminUnixtimestamp, adminHash, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<UserLoginGameOAuthRequest, System.Collections.IEnumerator> UserLoginGameOAuthLogic { get; set; }

		public System.Collections.IEnumerator UserLoginGameOAuth(string contractVersion, string loginToken, bool? isMobageSession, string clientVersion, Action<UserLoginGameOAuthResponse> success)
		{
			return UserLoginGameOAuth(contractVersion, loginToken, isMobageSession, clientVersion, success, null, null, null);
		}

		/// <summary>
		/// isMobageSession is a nullable bool. Null, true and false are all carried unchanged to
		/// the hook or to the wrapped API.
		/// </summary>
		public System.Collections.IEnumerator UserLoginGameOAuth(string contractVersion, string loginToken, bool? isMobageSession, string clientVersion, Action<UserLoginGameOAuthResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (UserLoginGameOAuthLogic != null)
			{
				var logic = UserLoginGameOAuthLogic(new UserLoginGameOAuthRequest
				{
					ContractVersion = contractVersion,
					LoginToken = loginToken,
					IsMobageSession = isMobageSession,
					ClientVersion = clientVersion,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				// Whatever the hook does with loginToken stays inside the hook. This method only
				// wraps the resulting enumerator for cancellation.
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.UserLoginGameOAuth(contractVersion, loginToken, isMobageSession, clientVersion, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<UserLoginGameOAuthDenaRequest, System.Collections.IEnumerator> UserLoginGameOAuthDenaLogic { get; set; }

		public System.Collections.IEnumerator UserLoginGameOAuthDena(string contractVersion, Action<UserLoginGameOAuthDenaResponse> success)
		{
			return UserLoginGameOAuthDena(contractVersion, success, null, null, null);
		}

		/// <summary>
		/// Only a single string argument is carried into the request. The rest of the dispatch is
		/// identical to the endpoints above.
		/// </summary>
		public System.Collections.IEnumerator UserLoginGameOAuthDena(string contractVersion, Action<UserLoginGameOAuthDenaResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (UserLoginGameOAuthDenaLogic != null)
			{
				var logic = UserLoginGameOAuthDenaLogic(new UserLoginGameOAuthDenaRequest
				{
					ContractVersion = contractVersion,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.UserLoginGameOAuthDena(contractVersion, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<GetOAuthTokenMobageNativeRequest, System.Collections.IEnumerator> GetOAuthTokenMobageNativeLogic { get; set; }

		public System.Collections.IEnumerator GetOAuthTokenMobageNative(Action<GetOAuthTokenMobageNativeResponse> success)
		{
			return GetOAuthTokenMobageNative(success, null, null, null);
		}

		/// <summary>
		/// An argument-free endpoint. A hook answering it can build any response and call Success,
		/// which also republishes that response to Responded subscribers.
		/// </summary>
		public System.Collections.IEnumerator GetOAuthTokenMobageNative(Action<GetOAuthTokenMobageNativeResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (GetOAuthTokenMobageNativeLogic != null)
			{
				var logic = GetOAuthTokenMobageNativeLogic(new GetOAuthTokenMobageNativeRequest
				{
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.GetOAuthTokenMobageNative(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<AuthorizeMobageNativeRequest, System.Collections.IEnumerator> AuthorizeMobageNativeLogic { get; set; }

		public System.Collections.IEnumerator AuthorizeMobageNative(int mobageUserId, string userIdHash, string verifier, string oauthToken, string loginToken, Action<AuthorizeMobageNativeResponse> success)
		{
			return AuthorizeMobageNative(mobageUserId, userIdHash, verifier, oauthToken, loginToken, success, null, null, null);
		}

		/// <summary>
		/// Five identity and token values are copied into the request. A hook may inspect them to
		/// choose between Success and Error; the wrapped API receives them unmodified.
		/// </summary>
		public System.Collections.IEnumerator AuthorizeMobageNative(int mobageUserId, string userIdHash, string verifier, string oauthToken, string loginToken, Action<AuthorizeMobageNativeResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (AuthorizeMobageNativeLogic != null)
			{
				var logic = AuthorizeMobageNativeLogic(new AuthorizeMobageNativeRequest
				{
					MobageUserId = mobageUserId,
					UserIdHash = userIdHash,
					Verifier = verifier,
					OauthToken = oauthToken,
					LoginToken = loginToken,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			// The fallback error handler is resolved once, here, before the call is handed to the
			// wrapped API.
			return _api.AuthorizeMobageNative(mobageUserId, userIdHash, verifier, oauthToken, loginToken, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<CreateTransactionMobageNativeRequest, System.Collections.IEnumerator> CreateTransactionMobageNativeLogic { get; set; }

		public System.Collections.IEnumerator CreateTransactionMobageNative(int mobageUserId, string userIdHash, int worldId, string itemId, Action<CreateTransactionMobageNativeResponse> success)
		{
			return CreateTransactionMobageNative(mobageUserId, userIdHash, worldId, itemId, success, null, null, null);
		}

		/// <summary>
		/// worldId is an int on this endpoint but a string on several below. Values pass through
		/// unconverted, so each endpoint keeps its own type.
		/// </summary>
		public System.Collections.IEnumerator CreateTransactionMobageNative(int mobageUserId, string userIdHash, int worldId, string itemId, Action<CreateTransactionMobageNativeResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (CreateTransactionMobageNativeLogic != null)
			{
				var logic = CreateTransactionMobageNativeLogic(new CreateTransactionMobageNativeRequest
				{
					MobageUserId = mobageUserId,
					UserIdHash = userIdHash,
					WorldId = worldId,
					ItemId = itemId,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				// The cancellation delegate given by the caller is the only one consulted while
				// the hook's coroutine runs.
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.CreateTransactionMobageNative(mobageUserId, userIdHash, worldId, itemId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<ChargeCpMobageNativeRequest, System.Collections.IEnumerator> ChargeCpMobageNativeLogic { get; set; }

		public System.Collections.IEnumerator ChargeCpMobageNative(int mobageUserId, int worldId, string transactionId, Action<ChargeCpMobageNativeResponse> success)
		{
			return ChargeCpMobageNative(mobageUserId, worldId, transactionId, success, null, null, null);
		}

		/// <summary>
		/// transactionId is passed as received. Linking it to a transaction created by an earlier
		/// call is left to the hook or to the wrapped API.
		/// </summary>
		public System.Collections.IEnumerator ChargeCpMobageNative(int mobageUserId, int worldId, string transactionId, Action<ChargeCpMobageNativeResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (ChargeCpMobageNativeLogic != null)
			{
				var logic = ChargeCpMobageNativeLogic(new ChargeCpMobageNativeRequest
				{
					MobageUserId = mobageUserId,
					WorldId = worldId,
					TransactionId = transactionId,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.ChargeCpMobageNative(mobageUserId, worldId, transactionId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<SendInviteMobageNativeRequest, System.Collections.IEnumerator> SendInviteMobageNativeLogic { get; set; }

		public System.Collections.IEnumerator SendInviteMobageNative(int mobageUserId, string userIdHash, string inviteUserIds, Action<SendInviteMobageNativeResponse> success)
		{
			return SendInviteMobageNative(mobageUserId, userIdHash, inviteUserIds, success, null, null, null);
		}

		/// <summary>
		/// inviteUserIds is a single string, not a collection. Any splitting or joining of
		/// identifiers happens outside this class.
		/// </summary>
		public System.Collections.IEnumerator SendInviteMobageNative(int mobageUserId, string userIdHash, string inviteUserIds, Action<SendInviteMobageNativeResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (SendInviteMobageNativeLogic != null)
			{
				var logic = SendInviteMobageNativeLogic(new SendInviteMobageNativeRequest
				{
					MobageUserId = mobageUserId,
					UserIdHash = userIdHash,
					InviteUserIds = inviteUserIds,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.SendInviteMobageNative(mobageUserId, userIdHash, inviteUserIds, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<GetBeforeExaminationMobageNativeRequest, System.Collections.IEnumerator> GetBeforeExaminationMobageNativeLogic { get; set; }

		public System.Collections.IEnumerator GetBeforeExaminationMobageNative(Action<GetBeforeExaminationMobageNativeResponse> success)
		{
			return GetBeforeExaminationMobageNative(success, null, null, null);
		}

		/// <summary>
		/// An argument-free request. The dispatch matches GetForceLoginWorld: use the hook if one
		/// is set, otherwise use the wrapped API.
		/// </summary>
		public System.Collections.IEnumerator GetBeforeExaminationMobageNative(Action<GetBeforeExaminationMobageNativeResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (GetBeforeExaminationMobageNativeLogic != null)
			{
				var logic = GetBeforeExaminationMobageNativeLogic(new GetBeforeExaminationMobageNativeRequest
				{
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.GetBeforeExaminationMobageNative(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<UpdateLoginInfoMobageNativeRequest, System.Collections.IEnumerator> UpdateLoginInfoMobageNativeLogic { get; set; }

		public System.Collections.IEnumerator UpdateLoginInfoMobageNative(int mobageUserId, string userIdHash, string loginToken, int worldId, Action<UpdateLoginInfoMobageNativeResponse> success)
		{
			return UpdateLoginInfoMobageNative(mobageUserId, userIdHash, loginToken, worldId, success, null, null, null);
		}

		/// <summary>
		/// The same four values are copied into the request on the hook path and forwarded in the
		/// same order on the pass-through path.
		/// </summary>
		public System.Collections.IEnumerator UpdateLoginInfoMobageNative(int mobageUserId, string userIdHash, string loginToken, int worldId, Action<UpdateLoginInfoMobageNativeResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (UpdateLoginInfoMobageNativeLogic != null)
			{
				var logic = UpdateLoginInfoMobageNativeLogic(new UpdateLoginInfoMobageNativeRequest
				{
					MobageUserId = mobageUserId,
					UserIdHash = userIdHash,
					LoginToken = loginToken,
					WorldId = worldId,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.UpdateLoginInfoMobageNative(mobageUserId, userIdHash, loginToken, worldId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<ChargeCpMyCardRequest, System.Collections.IEnumerator> ChargeCpMyCardLogic { get; set; }

		public System.Collections.IEnumerator ChargeCpMyCard(string ownerId, string worldId, string mycardId, string mycardPwd, Action<ChargeCpMyCardResponse> success)
		{
			return ChargeCpMyCard(ownerId, worldId, mycardId, mycardPwd, success, null, null, null);
		}

		/// <summary>
		/// All card fields are strings, including ownerId and worldId. They reach the hook request
		/// or the wrapped API without parsing.
		/// </summary>
		public System.Collections.IEnumerator ChargeCpMyCard(string ownerId, string worldId, string mycardId, string mycardPwd, Action<ChargeCpMyCardResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (ChargeCpMyCardLogic != null)
			{
				var logic = ChargeCpMyCardLogic(new ChargeCpMyCardRequest
				{
					OwnerId = ownerId,
					WorldId = worldId,
					MycardId = mycardId,
					MycardPwd = mycardPwd,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.ChargeCpMyCard(ownerId, worldId, mycardId, mycardPwd, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<GetInfoMyCardBillingRequest, System.Collections.IEnumerator> GetInfoMyCardBillingLogic { get; set; }

		public System.Collections.IEnumerator GetInfoMyCardBilling(string apiName, string apiParam, Action<GetInfoMyCardBillingResponse> success)
		{
			return GetInfoMyCardBilling(apiName, apiParam, success, null, null, null);
		}

		/// <summary>
		/// apiName and apiParam are opaque strings here. This class never inspects them; it only
		/// routes them.
		/// </summary>
		public System.Collections.IEnumerator GetInfoMyCardBilling(string apiName, string apiParam, Action<GetInfoMyCardBillingResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (GetInfoMyCardBillingLogic != null)
			{
				var logic = GetInfoMyCardBillingLogic(new GetInfoMyCardBillingRequest
				{
					ApiName = apiName,
					ApiParam = apiParam,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.GetInfoMyCardBilling(apiName, apiParam, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<ChargeCpMyCardBillingRequest, System.Collections.IEnumerator> ChargeCpMyCardBillingLogic { get; set; }

		public System.Collections.IEnumerator ChargeCpMyCardBilling(string userId, string worldId, string serviceId, string price, string itemId, Action<ChargeCpMyCardBillingResponse> success)
		{
			return ChargeCpMyCardBilling(userId, worldId, serviceId, price, itemId, success, null, null, null);
		}

		/// <summary>
		/// price is a string and is passed through as text, so no numeric conversion or rounding
		/// occurs in this class.
		/// </summary>
		public System.Collections.IEnumerator ChargeCpMyCardBilling(string userId, string worldId, string serviceId, string price, string itemId, Action<ChargeCpMyCardBillingResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (ChargeCpMyCardBillingLogic != null)
			{
				var logic = ChargeCpMyCardBillingLogic(new ChargeCpMyCardBillingRequest
				{
					UserId = userId,
					WorldId = worldId,
					ServiceId = serviceId,
					Price = price,
					ItemId = itemId,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.ChargeCpMyCardBilling(userId, worldId, serviceId, price, itemId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<ChargeCpMyCardWalletRequest, System.Collections.IEnumerator> ChargeCpMyCardWalletLogic { get; set; }

		public System.Collections.IEnumerator ChargeCpMyCardWallet(int userId, string worldId, string itemId, Action<ChargeCpMyCardWalletResponse> success)
		{
			return ChargeCpMyCardWallet(userId, worldId, itemId, success, null, null, null);
		}

		/// <summary>
		/// userId is an int here while worldId and itemId are strings. Each keeps its declared type
		/// through both paths.
		/// </summary>
		public System.Collections.IEnumerator ChargeCpMyCardWallet(int userId, string worldId, string itemId, Action<ChargeCpMyCardWalletResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (ChargeCpMyCardWalletLogic != null)
			{
				var logic = ChargeCpMyCardWalletLogic(new ChargeCpMyCardWalletRequest
				{
					UserId = userId,
					WorldId = worldId,
					ItemId = itemId,
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.ChargeCpMyCardWallet(userId, worldId, itemId, success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<GetNoticeUpdateDateRequest, System.Collections.IEnumerator> GetNoticeUpdateDateLogic { get; set; }

		public System.Collections.IEnumerator GetNoticeUpdateDate(Action<GetNoticeUpdateDateResponse> success)
		{
			return GetNoticeUpdateDate(success, null, null, null);
		}

		/// <summary>
		/// An argument-free endpoint. When no hook is set, the call is fully delegated, including
		/// progress reporting.
		/// </summary>
		public System.Collections.IEnumerator GetNoticeUpdateDate(Action<GetNoticeUpdateDateResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (GetNoticeUpdateDateLogic != null)
			{
				var logic = GetNoticeUpdateDateLogic(new GetNoticeUpdateDateRequest
				{
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.GetNoticeUpdateDate(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<GetRecommendedAllianceRequest, System.Collections.IEnumerator> GetRecommendedAllianceLogic { get; set; }

		public System.Collections.IEnumerator GetRecommendedAlliance(Action<GetRecommendedAllianceResponse> success)
		{
			return GetRecommendedAlliance(success, null, null, null);
		}

		/// <summary>
		/// Same shape as the endpoint above. A hook that never calls Success or Error still
		/// completes normally once its enumerator ends.
		/// </summary>
		public System.Collections.IEnumerator GetRecommendedAlliance(Action<GetRecommendedAllianceResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
		{
			if (GetRecommendedAllianceLogic != null)
			{
				var logic = GetRecommendedAllianceLogic(new GetRecommendedAllianceRequest
				{
					Success = response =>
					{
						success(response);
						((IResponseRaiser)this).RaiseResponded(LitJson.Solleren.JsonMapper.ToObject(JsonExtensions.ToJson(response)));
					},
					Error = error ?? ErrorHandler
				});
				return RunWithCancellationToken(logic, throwIfCancelRequested);
			}
			return _api.GetRecommendedAlliance(success, error ?? ErrorHandler, throwIfCancelRequested, reportProgress);
		}

		public Func<RequestJoinAllianceRequest, System.Collections.IEnumerator> RequestJoinAllianceLogic { get; set; }

		/// <summary>
		/// Short overload for joining by id. The error handler falls back to ErrorHandler, and no
		/// cancellation checks or progress reports are requested.
		/// </summary>
		public System.Collections.IEnumerator RequestJoinAlliance(int allianceId, Action<RequestJoinAllianceResponse> success)
		{
			return RequestJoinAlliance(allianceId, success, null, null, null);
		}
	}

}
