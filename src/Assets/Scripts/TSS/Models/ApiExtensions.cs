/*
 * Wraps each callback-style request method of APIInterface in a Task from Solleren.IteratorTasks,
 * so a caller gets back a single typed response object instead of supplying callbacks. Requests
 * come in pairs of overloads: a short one that forwards a null progress, and a full one that
 * builds a CancellationTokenSource, a cancellation-check delegate and an optional progress
 * delegate. The full overload returns a Task whose body hands the request arguments, the Task's
 * success callback, ThrowOnError, the check and the progress delegate to the matching APIInterface
 * method. The same source is stored in the Task's Cancellation property, so a cancel issued
 * through the Task is what the check delegate observes. Errors the API reports come out as an
 * RpcoderException thrown from ThrowOnError.
 */
using Solleren.IteratorTasks;
using FennoRo.RPC;
using System;
using System.Collections.Generic;

namespace FennoRo.Models.Tasks
{
	using Solleren.IteratorTasks;
	/// <summary>
	/// Stateless extension methods on APIInterface; no fields are shared between calls, and every
	/// piece of per-request state is created inside the full overload and captured by its lambdas.
	/// </summary>
	public static class ApiExtensions
	{
		/// <summary>
		/// Short form with no request arguments; the caller gets no progress reporting.
		/// </summary>
		public static Task<GetForceLoginWorldResponse> GetForceLoginWorldAsync(this APIInterface api)
		{
			 // default(IProgress<float>) is null but carries a declared type, so this call binds
			 // to the overload that takes a progress parameter rather than to itself.
			 return api.GetForceLoginWorldAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Builds one request: creates a cancellation source, wraps the token check and the
		/// optional progress sink as plain delegates, and returns a Task whose body starts
		/// GetForceLoginWorld with them.
		/// </summary>
		public static Task<GetForceLoginWorldResponse> GetForceLoginWorldAsync(this APIInterface api, IProgress<float> progress)
		{
			// A fresh source per call: the returned Task holds it through Cancellation and the
			// check delegate below reads its token, so cancelling one request cannot affect
			// another.
			CancellationTokenSource cts = new CancellationTokenSource();
			
			// The lambda captures cts and reads the token only when the API method invokes the
			// delegate, so a cancel made after this line still reaches the request.
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			// A null progress gives a null delegate rather than a wrapper, so the API method
			// receives null when no sink was given; with a sink, a value such as 0.5f passed to
			// report goes straight to progress.Report(0.5f). The cast is needed because a method
			// group has no type of its own in a conditional expression.
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The lambda's parameter is the Task's own success callback; the API method delivers
			// the response through it, and reports errors through ThrowOnError, which throws. The
			// object initializer then sets cts as the Task's Cancellation.
			return new Task<GetForceLoginWorldResponse>(success => api.GetForceLoginWorld(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form for a forced-login user lookup; a null userId and userName are passed on
		/// unchanged, and no progress sink is attached.
		/// </summary>
		public static Task<GetForceLoginUserResponse> GetForceLoginUserAsync(this APIInterface api, int? userId, string userName)
		{
			 return api.GetForceLoginUserAsync( userId, userName, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Same construction as the other full overloads, but with userId and userName placed in
		/// front of the four delegates.
		/// </summary>
		public static Task<GetForceLoginUserResponse> GetForceLoginUserAsync(this APIInterface api, int? userId, string userName, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// userId stays nullable all the way through; GetForceLoginUser receives exactly what
			// the caller gave, null included.
			return new Task<GetForceLoginUserResponse>(success => api.GetForceLoginUser(
				userId,
				userName,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Nine request values are forwarded positionally; several are adjacent strings, so
		/// swapping two of them here or in the full overload would still compile, which means the
		/// order has to be checked by hand against ForceLogin.
		/// </summary>
		public static Task<ForceLoginResponse> ForceLoginAsync(this APIInterface api, string contractVersion, int userId, string deviceName, string deviceToken, bool isNotStealth, string adminName, string adminPasswd, string adminUnixtimestamp, string adminHash)
		{
			 return api.ForceLoginAsync( contractVersion, userId, deviceName, deviceToken, isNotStealth, adminName, adminPasswd, adminUnixtimestamp, adminHash, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Same pattern as the other full overloads, with the nine login and admin values in front
		/// of the delegates.
		/// </summary>
		public static Task<ForceLoginResponse> ForceLoginAsync(this APIInterface api, string contractVersion, int userId, string deviceName, string deviceToken, bool isNotStealth, string adminName, string adminPasswd, string adminUnixtimestamp, string adminHash, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// isNotStealth is a plain bool in this signature, so ForceLogin always receives an
			// explicit true or false. The admin strings are passed through without any check or
			// transformation here.
			return new Task<ForceLoginResponse>(success => api.ForceLogin(
				contractVersion,
				userId,
				deviceName,
				deviceToken,
				isNotStealth,
				adminName,
				adminPasswd,
				adminUnixtimestamp,
				adminHash,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; isMobageSession is a bool? and a null value is forwarded as null, not turned
		/// into false.
		/// </summary>
		public static Task<UserLoginGameOAuthResponse> UserLoginGameOAuthAsync(this APIInterface api, string contractVersion, string loginToken, bool? isMobageSession, string clientVersion)
		{
			 return api.UserLoginGameOAuthAsync( contractVersion, loginToken, isMobageSession, clientVersion, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for UserLoginGameOAuth; contractVersion, loginToken, isMobageSession and
		/// clientVersion precede the delegates in that order.
		/// </summary>
		public static Task<UserLoginGameOAuthResponse> UserLoginGameOAuthAsync(this APIInterface api, string contractVersion, string loginToken, bool? isMobageSession, string clientVersion, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// No argument is validated here; an empty loginToken or clientVersion reaches
			// UserLoginGameOAuth as given.
			return new Task<UserLoginGameOAuthResponse>(success => api.UserLoginGameOAuth(
				contractVersion,
				loginToken,
				isMobageSession,
				clientVersion,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Takes only contractVersion and forwards it with a null progress.
		/// </summary>
		public static Task<UserLoginGameOAuthDenaResponse> UserLoginGameOAuthDenaAsync(this APIInterface api, string contractVersion)
		{
			 return api.UserLoginGameOAuthDenaAsync( contractVersion, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for UserLoginGameOAuthDena; one request value ahead of the usual success,
		/// error, cancellation and progress delegates.
		/// </summary>
		public static Task<UserLoginGameOAuthDenaResponse> UserLoginGameOAuthDenaAsync(this APIInterface api, string contractVersion, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// contractVersion is the only request value, so the call carries five arguments in
			// total.
			return new Task<UserLoginGameOAuthDenaResponse>(success => api.UserLoginGameOAuthDena(
				contractVersion,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; a null progress is forwarded.
		/// </summary>
		public static Task<GetOAuthTokenMobageNativeResponse> GetOAuthTokenMobageNativeAsync(this APIInterface api)
		{
			 return api.GetOAuthTokenMobageNativeAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetOAuthTokenMobageNative; only the four delegates are passed.
		/// </summary>
		public static Task<GetOAuthTokenMobageNativeResponse> GetOAuthTokenMobageNativeAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The response type depends only on which API method is called; nothing in the body
			// inspects or converts it.
			return new Task<GetOAuthTokenMobageNativeResponse>(success => api.GetOAuthTokenMobageNative(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; mobageUserId is an int, while userIdHash, verifier, oauthToken and
		/// loginToken are four consecutive strings, so their order must match AuthorizeMobageNative
		/// exactly.
		/// </summary>
		public static Task<AuthorizeMobageNativeResponse> AuthorizeMobageNativeAsync(this APIInterface api, int mobageUserId, string userIdHash, string verifier, string oauthToken, string loginToken)
		{
			 return api.AuthorizeMobageNativeAsync( mobageUserId, userIdHash, verifier, oauthToken, loginToken, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload with five request values; the cancellation source is created per call just
		/// as in the other wrappers.
		/// </summary>
		public static Task<AuthorizeMobageNativeResponse> AuthorizeMobageNativeAsync(this APIInterface api, int mobageUserId, string userIdHash, string verifier, string oauthToken, string loginToken, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Arguments reach AuthorizeMobageNative in declaration order, followed by success,
			// ThrowOnError, the check and report.
			return new Task<AuthorizeMobageNativeResponse>(success => api.AuthorizeMobageNative(
				mobageUserId,
				userIdHash,
				verifier,
				oauthToken,
				loginToken,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; worldId is an int here, and itemId is a string.
		/// </summary>
		public static Task<CreateTransactionMobageNativeResponse> CreateTransactionMobageNativeAsync(this APIInterface api, int mobageUserId, string userIdHash, int worldId, string itemId)
		{
			 return api.CreateTransactionMobageNativeAsync( mobageUserId, userIdHash, worldId, itemId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for CreateTransactionMobageNative with four request values.
		/// </summary>
		public static Task<CreateTransactionMobageNativeResponse> CreateTransactionMobageNativeAsync(this APIInterface api, int mobageUserId, string userIdHash, int worldId, string itemId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Nothing ties this Task to the later charge call; a caller chaining
			// ChargeCpMobageNativeAsync must take transactionId from this response itself.
			return new Task<CreateTransactionMobageNativeResponse>(success => api.CreateTransactionMobageNative(
				mobageUserId,
				userIdHash,
				worldId,
				itemId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking two ints and the transactionId string.
		/// </summary>
		public static Task<ChargeCpMobageNativeResponse> ChargeCpMobageNativeAsync(this APIInterface api, int mobageUserId, int worldId, string transactionId)
		{
			 return api.ChargeCpMobageNativeAsync( mobageUserId, worldId, transactionId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ChargeCpMobageNative; the progress delegate is null unless a sink is
		/// given.
		/// </summary>
		public static Task<ChargeCpMobageNativeResponse> ChargeCpMobageNativeAsync(this APIInterface api, int mobageUserId, int worldId, string transactionId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// mobageUserId, worldId and transactionId are forwarded unchanged ahead of the
			// delegates.
			return new Task<ChargeCpMobageNativeResponse>(success => api.ChargeCpMobageNative(
				mobageUserId,
				worldId,
				transactionId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// inviteUserIds is a single string rather than a collection; the wrapper neither splits
		/// nor joins it.
		/// </summary>
		public static Task<SendInviteMobageNativeResponse> SendInviteMobageNativeAsync(this APIInterface api, int mobageUserId, string userIdHash, string inviteUserIds)
		{
			 return api.SendInviteMobageNativeAsync( mobageUserId, userIdHash, inviteUserIds, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for SendInviteMobageNative with three request values.
		/// </summary>
		public static Task<SendInviteMobageNativeResponse> SendInviteMobageNativeAsync(this APIInterface api, int mobageUserId, string userIdHash, string inviteUserIds, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The three values keep their order; an empty inviteUserIds is forwarded as an empty
			// string.
			return new Task<SendInviteMobageNativeResponse>(success => api.SendInviteMobageNative(
				mobageUserId,
				userIdHash,
				inviteUserIds,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetBeforeExaminationMobageNativeResponse> GetBeforeExaminationMobageNativeAsync(this APIInterface api)
		{
			 return api.GetBeforeExaminationMobageNativeAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetBeforeExaminationMobageNative; only delegates are forwarded.
		/// </summary>
		public static Task<GetBeforeExaminationMobageNativeResponse> GetBeforeExaminationMobageNativeAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Same delegate order as every other call in this class: success, error, cancellation
			// check, progress.
			return new Task<GetBeforeExaminationMobageNativeResponse>(success => api.GetBeforeExaminationMobageNative(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; note that worldId comes last here, after loginToken, unlike
		/// CreateTransactionMobageNativeAsync where it precedes itemId.
		/// </summary>
		public static Task<UpdateLoginInfoMobageNativeResponse> UpdateLoginInfoMobageNativeAsync(this APIInterface api, int mobageUserId, string userIdHash, string loginToken, int worldId)
		{
			 return api.UpdateLoginInfoMobageNativeAsync( mobageUserId, userIdHash, loginToken, worldId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for UpdateLoginInfoMobageNative with four request values.
		/// </summary>
		public static Task<UpdateLoginInfoMobageNativeResponse> UpdateLoginInfoMobageNativeAsync(this APIInterface api, int mobageUserId, string userIdHash, string loginToken, int worldId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// mobageUserId, userIdHash, loginToken and worldId are passed in that order.
			return new Task<UpdateLoginInfoMobageNativeResponse>(success => api.UpdateLoginInfoMobageNative(
				mobageUserId,
				userIdHash,
				loginToken,
				worldId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; worldId is a string in this signature, unlike the int worldId of most other
		/// requests, so callers holding an int must convert it first.
		/// </summary>
		public static Task<ChargeCpMyCardResponse> ChargeCpMyCardAsync(this APIInterface api, string ownerId, string worldId, string mycardId, string mycardPwd)
		{
			 return api.ChargeCpMyCardAsync( ownerId, worldId, mycardId, mycardPwd, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ChargeCpMyCard; ownerId, worldId, mycardId and mycardPwd are four
		/// consecutive strings.
		/// </summary>
		public static Task<ChargeCpMyCardResponse> ChargeCpMyCardAsync(this APIInterface api, string ownerId, string worldId, string mycardId, string mycardPwd, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The credential strings are passed through as given; nothing here masks, trims or
			// checks them.
			return new Task<ChargeCpMyCardResponse>(success => api.ChargeCpMyCard(
				ownerId,
				worldId,
				mycardId,
				mycardPwd,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form with two strings, apiName and apiParam, forwarded as is.
		/// </summary>
		public static Task<GetInfoMyCardBillingResponse> GetInfoMyCardBillingAsync(this APIInterface api, string apiName, string apiParam)
		{
			 return api.GetInfoMyCardBillingAsync( apiName, apiParam, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetInfoMyCardBilling.
		/// </summary>
		public static Task<GetInfoMyCardBillingResponse> GetInfoMyCardBillingAsync(this APIInterface api, string apiName, string apiParam, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// apiParam is opaque to this code; whatever encoding it needs has to be done by the
			// caller.
			return new Task<GetInfoMyCardBillingResponse>(success => api.GetInfoMyCardBilling(
				apiName,
				apiParam,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; price is a string, so no numeric parsing or range check happens in this
		/// layer.
		/// </summary>
		public static Task<ChargeCpMyCardBillingResponse> ChargeCpMyCardBillingAsync(this APIInterface api, string userId, string worldId, string serviceId, string price, string itemId)
		{
			 return api.ChargeCpMyCardBillingAsync( userId, worldId, serviceId, price, itemId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ChargeCpMyCardBilling with five string values.
		/// </summary>
		public static Task<ChargeCpMyCardBillingResponse> ChargeCpMyCardBillingAsync(this APIInterface api, string userId, string worldId, string serviceId, string price, string itemId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// userId, worldId, serviceId, price and itemId reach ChargeCpMyCardBilling in that
			// order ahead of the delegates.
			return new Task<ChargeCpMyCardBillingResponse>(success => api.ChargeCpMyCardBilling(
				userId,
				worldId,
				serviceId,
				price,
				itemId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; userId is an int here while worldId and itemId are strings, a different mix
		/// from ChargeCpMyCardBillingAsync.
		/// </summary>
		public static Task<ChargeCpMyCardWalletResponse> ChargeCpMyCardWalletAsync(this APIInterface api, int userId, string worldId, string itemId)
		{
			 return api.ChargeCpMyCardWalletAsync( userId, worldId, itemId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ChargeCpMyCardWallet.
		/// </summary>
		public static Task<ChargeCpMyCardWalletResponse> ChargeCpMyCardWalletAsync(this APIInterface api, int userId, string worldId, string itemId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Three request values, then the four delegates.
			return new Task<ChargeCpMyCardWalletResponse>(success => api.ChargeCpMyCardWallet(
				userId,
				worldId,
				itemId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetNoticeUpdateDateResponse> GetNoticeUpdateDateAsync(this APIInterface api)
		{
			 return api.GetNoticeUpdateDateAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetNoticeUpdateDate.
		/// </summary>
		public static Task<GetNoticeUpdateDateResponse> GetNoticeUpdateDateAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed; the Task completes only when the API method invokes
			// success.
			return new Task<GetNoticeUpdateDateResponse>(success => api.GetNoticeUpdateDate(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetRecommendedAllianceResponse> GetRecommendedAllianceAsync(this APIInterface api)
		{
			 return api.GetRecommendedAllianceAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetRecommendedAlliance.
		/// </summary>
		public static Task<GetRecommendedAllianceResponse> GetRecommendedAllianceAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Same shape as the other argument-free requests.
			return new Task<GetRecommendedAllianceResponse>(success => api.GetRecommendedAlliance(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a single allianceId.
		/// </summary>
		public static Task<RequestJoinAllianceResponse> RequestJoinAllianceAsync(this APIInterface api, int allianceId)
		{
			 return api.RequestJoinAllianceAsync( allianceId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for RequestJoinAlliance.
		/// </summary>
		public static Task<RequestJoinAllianceResponse> RequestJoinAllianceAsync(this APIInterface api, int allianceId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// allianceId is forwarded unchanged; no range check on zero or negative ids is done
			// here.
			return new Task<RequestJoinAllianceResponse>(success => api.RequestJoinAlliance(
				allianceId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; loginToken and clientVersion are forwarded with a null progress.
		/// </summary>
		public static Task<GetGameWorldResponse> GetGameWorldAsync(this APIInterface api, string loginToken, string clientVersion)
		{
			 return api.GetGameWorldAsync( loginToken, clientVersion, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetGameWorld.
		/// </summary>
		public static Task<GetGameWorldResponse> GetGameWorldAsync(this APIInterface api, string loginToken, string clientVersion, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The two strings keep their order ahead of the delegates.
			return new Task<GetGameWorldResponse>(success => api.GetGameWorld(
				loginToken,
				clientVersion,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; canOffer is a bool? so callers can leave it unset, and null is forwarded as
		/// null.
		/// </summary>
		public static Task<UserLoginWorldResponse> UserLoginWorldAsync(this APIInterface api, string loginToken, int worldId, string deviceName, string deviceToken, bool? canOffer)
		{
			 return api.UserLoginWorldAsync( loginToken, worldId, deviceName, deviceToken, canOffer, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for UserLoginWorld with five request values.
		/// </summary>
		public static Task<UserLoginWorldResponse> UserLoginWorldAsync(this APIInterface api, string loginToken, int worldId, string deviceName, string deviceToken, bool? canOffer, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// loginToken, worldId, deviceName, deviceToken and canOffer reach UserLoginWorld in
			// declaration order.
			return new Task<UserLoginWorldResponse>(success => api.UserLoginWorld(
				loginToken,
				worldId,
				deviceName,
				deviceToken,
				canOffer,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetInitialCardResponse> GetInitialCardAsync(this APIInterface api)
		{
			 return api.GetInitialCardAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetInitialCard.
		/// </summary>
		public static Task<GetInitialCardResponse> GetInitialCardAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are forwarded.
			return new Task<GetInitialCardResponse>(success => api.GetInitialCard(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetDirectionInfoResponse> GetDirectionInfoAsync(this APIInterface api)
		{
			 return api.GetDirectionInfoAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetDirectionInfo.
		/// </summary>
		public static Task<GetDirectionInfoResponse> GetDirectionInfoAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Same shape as the other argument-free requests.
			return new Task<GetDirectionInfoResponse>(success => api.GetDirectionInfo(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form with eight request values; the three ints cardNumber, worldId and directionId
		/// sit between strings, so a misordered int pair would still compile.
		/// </summary>
		public static Task<UserRegistResponse> UserRegistAsync(this APIInterface api, string invitationCode, string loginToken, string userName, int cardNumber, int worldId, int directionId, string deviceName, string deviceToken)
		{
			 return api.UserRegistAsync( invitationCode, loginToken, userName, cardNumber, worldId, directionId, deviceName, deviceToken, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for UserRegist.
		/// </summary>
		public static Task<UserRegistResponse> UserRegistAsync(this APIInterface api, string invitationCode, string loginToken, string userName, int cardNumber, int worldId, int directionId, string deviceName, string deviceToken, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// invitationCode through deviceToken are forwarded in declaration order, then the four
			// delegates.
			return new Task<UserRegistResponse>(success => api.UserRegist(
				invitationCode,
				loginToken,
				userName,
				cardNumber,
				worldId,
				directionId,
				deviceName,
				deviceToken,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking loginToken and worldId.
		/// </summary>
		public static Task<GetTakingOverWorldResponse> GetTakingOverWorldAsync(this APIInterface api, string loginToken, int worldId)
		{
			 return api.GetTakingOverWorldAsync( loginToken, worldId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetTakingOverWorld.
		/// </summary>
		public static Task<GetTakingOverWorldResponse> GetTakingOverWorldAsync(this APIInterface api, string loginToken, int worldId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Two request values ahead of the delegates.
			return new Task<GetTakingOverWorldResponse>(success => api.GetTakingOverWorld(
				loginToken,
				worldId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking loginToken and subWorldId.
		/// </summary>
		public static Task<GetSubWorldCardCharacterResponse> GetSubWorldCardCharacterAsync(this APIInterface api, string loginToken, int subWorldId)
		{
			 return api.GetSubWorldCardCharacterAsync( loginToken, subWorldId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetSubWorldCardCharacter.
		/// </summary>
		public static Task<GetSubWorldCardCharacterResponse> GetSubWorldCardCharacterAsync(this APIInterface api, string loginToken, int subWorldId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// subWorldId is forwarded as given; no check against an existing world is made here.
			return new Task<GetSubWorldCardCharacterResponse>(success => api.GetSubWorldCardCharacter(
				loginToken,
				subWorldId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; subWorldCards is an IEnumerable&lt;string&gt; passed by reference, and this
		/// code never enumerates it.
		/// </summary>
		public static Task<TakeOverUserRegistResponse> TakeOverUserRegistAsync(this APIInterface api, string loginToken, string userName, int worldId, int selectWorldId, int directionId, string deviceName, string deviceToken, IEnumerable<string> subWorldCards)
		{
			 return api.TakeOverUserRegistAsync( loginToken, userName, worldId, selectWorldId, directionId, deviceName, deviceToken, subWorldCards, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for TakeOverUserRegist with eight request values.
		/// </summary>
		public static Task<TakeOverUserRegistResponse> TakeOverUserRegistAsync(this APIInterface api, string loginToken, string userName, int worldId, int selectWorldId, int directionId, string deviceName, string deviceToken, IEnumerable<string> subWorldCards, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Because subWorldCards is only handed on, a lazily built sequence is evaluated
			// wherever TakeOverUserRegist reads it, not here.
			return new Task<TakeOverUserRegistResponse>(success => api.TakeOverUserRegist(
				loginToken,
				userName,
				worldId,
				selectWorldId,
				directionId,
				deviceName,
				deviceToken,
				subWorldCards,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; unitId, moveType, targetX and targetY are all ints, so their order is not
		/// enforced by the compiler.
		/// </summary>
		public static Task<DispatchUnitResponse> DispatchUnitAsync(this APIInterface api, int unitId, int moveType, int targetX, int targetY)
		{
			 return api.DispatchUnitAsync( unitId, moveType, targetX, targetY, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for DispatchUnit.
		/// </summary>
		public static Task<DispatchUnitResponse> DispatchUnitAsync(this APIInterface api, int unitId, int moveType, int targetX, int targetY, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The four ints go to DispatchUnit in declaration order; for example
			// DispatchUnitAsync(3, 1, 10, 20) passes unitId 3, moveType 1, targetX 10, targetY 20.
			return new Task<DispatchUnitResponse>(success => api.DispatchUnit(
				unitId,
				moveType,
				targetX,
				targetY,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking villageId and a target coordinate.
		/// </summary>
		public static Task<GetUnitTroopStatusResponse> GetUnitTroopStatusAsync(this APIInterface api, int villageId, int targetX, int targetY)
		{
			 return api.GetUnitTroopStatusAsync( villageId, targetX, targetY, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetUnitTroopStatus.
		/// </summary>
		public static Task<GetUnitTroopStatusResponse> GetUnitTroopStatusAsync(this APIInterface api, int villageId, int targetX, int targetY, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// villageId, targetX and targetY are forwarded unchanged.
			return new Task<GetUnitTroopStatusResponse>(success => api.GetUnitTroopStatus(
				villageId,
				targetX,
				targetY,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a queueId.
		/// </summary>
		public static Task<CancelQueueBattleResponse> CancelQueueBattleAsync(this APIInterface api, int queueId)
		{
			 return api.CancelQueueBattleAsync( queueId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for CancelQueueBattle.
		/// </summary>
		public static Task<CancelQueueBattleResponse> CancelQueueBattleAsync(this APIInterface api, int queueId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The Task's own cancellation and this server-side cancel request are separate things:
			// cancelling the Task only affects the check delegate.
			return new Task<CancelQueueBattleResponse>(success => api.CancelQueueBattle(
				queueId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; trainCount is forwarded as is, with no check for zero or negative counts.
		/// </summary>
		public static Task<TrainTroopResponse> TrainTroopAsync(this APIInterface api, int cardId, int trainCount)
		{
			 return api.TrainTroopAsync( cardId, trainCount, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for TrainTroop.
		/// </summary>
		public static Task<TrainTroopResponse> TrainTroopAsync(this APIInterface api, int cardId, int trainCount, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// cardId then trainCount, followed by the delegates.
			return new Task<TrainTroopResponse>(success => api.TrainTroop(
				cardId,
				trainCount,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a queueId.
		/// </summary>
		public static Task<CancelTrainTroopResponse> CancelTrainTroopAsync(this APIInterface api, int queueId)
		{
			 return api.CancelTrainTroopAsync( queueId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for CancelTrainTroop.
		/// </summary>
		public static Task<CancelTrainTroopResponse> CancelTrainTroopAsync(this APIInterface api, int queueId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Single request value ahead of the four delegates.
			return new Task<CancelTrainTroopResponse>(success => api.CancelTrainTroop(
				queueId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; cardId is a sequence of int? so it may hold null entries, and deckType is
		/// nullable too; both are forwarded unchanged.
		/// </summary>
		public static Task<GetCardCharacterResponse> GetCardCharacterAsync(this APIInterface api, IEnumerable<int?> cardId, int? deckType)
		{
			 return api.GetCardCharacterAsync( cardId, deckType, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetCardCharacter.
		/// </summary>
		public static Task<GetCardCharacterResponse> GetCardCharacterAsync(this APIInterface api, IEnumerable<int?> cardId, int? deckType, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Neither the sequence nor its null entries are inspected here.
			return new Task<GetCardCharacterResponse>(success => api.GetCardCharacter(
				cardId,
				deckType,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; cardId is a sequence of non-nullable ints, unlike the int? sequence of
		/// GetCardCharacterAsync.
		/// </summary>
		public static Task<SellCardCharacterResponse> SellCardCharacterAsync(this APIInterface api, IEnumerable<int> cardId)
		{
			 return api.SellCardCharacterAsync( cardId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for SellCardCharacter.
		/// </summary>
		public static Task<SellCardCharacterResponse> SellCardCharacterAsync(this APIInterface api, IEnumerable<int> cardId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// An empty sequence is forwarded as empty; this layer does not reject it.
			return new Task<SellCardCharacterResponse>(success => api.SellCardCharacter(
				cardId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; protectFlg is one bool applied to the whole cardId sequence.
		/// </summary>
		public static Task<ProtectCardCharacterResponse> ProtectCardCharacterAsync(this APIInterface api, IEnumerable<int> cardId, bool protectFlg)
		{
			 return api.ProtectCardCharacterAsync( cardId, protectFlg, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ProtectCardCharacter.
		/// </summary>
		public static Task<ProtectCardCharacterResponse> ProtectCardCharacterAsync(this APIInterface api, IEnumerable<int> cardId, bool protectFlg, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// cardId then protectFlg, then the delegates.
			return new Task<ProtectCardCharacterResponse>(success => api.ProtectCardCharacter(
				cardId,
				protectFlg,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking cardId and skillId, in that order.
		/// </summary>
		public static Task<ReserveSkillStockResponse> ReserveSkillStockAsync(this APIInterface api, int cardId, int skillId)
		{
			 return api.ReserveSkillStockAsync( cardId, skillId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ReserveSkillStock.
		/// </summary>
		public static Task<ReserveSkillStockResponse> ReserveSkillStockAsync(this APIInterface api, int cardId, int skillId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Two ints whose order the compiler does not check; cardId comes first here.
			return new Task<ReserveSkillStockResponse>(success => api.ReserveSkillStock(
				cardId,
				skillId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking cardId and stockId.
		/// </summary>
		public static Task<UnionAddSkillStockResponse> UnionAddSkillStockAsync(this APIInterface api, int cardId, int stockId)
		{
			 return api.UnionAddSkillStockAsync( cardId, stockId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for UnionAddSkillStock.
		/// </summary>
		public static Task<UnionAddSkillStockResponse> UnionAddSkillStockAsync(this APIInterface api, int cardId, int stockId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// cardId then stockId are forwarded unchanged.
			return new Task<UnionAddSkillStockResponse>(success => api.UnionAddSkillStock(
				cardId,
				stockId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetSkillStockResponse> GetSkillStockAsync(this APIInterface api)
		{
			 return api.GetSkillStockAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetSkillStock.
		/// </summary>
		public static Task<GetSkillStockResponse> GetSkillStockAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<GetSkillStockResponse>(success => api.GetSkillStock(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; cardId precedes skillId, matching ReserveSkillStockAsync.
		/// </summary>
		public static Task<CheckSkillStockResponse> CheckSkillStockAsync(this APIInterface api, int cardId, int skillId)
		{
			 return api.CheckSkillStockAsync( cardId, skillId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for CheckSkillStock.
		/// </summary>
		public static Task<CheckSkillStockResponse> CheckSkillStockAsync(this APIInterface api, int cardId, int skillId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Two ints forwarded in declaration order.
			return new Task<CheckSkillStockResponse>(success => api.CheckSkillStock(
				cardId,
				skillId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; here skillId comes before cardId, the reverse of CheckSkillStockAsync, so
		/// arguments copied between the two calls would compile but swap meaning.
		/// </summary>
		public static Task<DeleteSkillResponse> DeleteSkillAsync(this APIInterface api, int skillId, int cardId, bool chargeFlg)
		{
			 return api.DeleteSkillAsync( skillId, cardId, chargeFlg, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for DeleteSkill.
		/// </summary>
		public static Task<DeleteSkillResponse> DeleteSkillAsync(this APIInterface api, int skillId, int cardId, bool chargeFlg, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// skillId, cardId and chargeFlg reach DeleteSkill in that order.
			return new Task<DeleteSkillResponse>(success => api.DeleteSkill(
				skillId,
				cardId,
				chargeFlg,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; facilityId is nullable and sits between the ints panelId and useCp, so a
		/// null facilityId is forwarded as null.
		/// </summary>
		public static Task<BuildFacilityResponse> BuildFacilityAsync(this APIInterface api, int villageId, int panelId, int? facilityId, bool useCp)
		{
			 return api.BuildFacilityAsync( villageId, panelId, facilityId, useCp, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for BuildFacility with four request values.
		/// </summary>
		public static Task<BuildFacilityResponse> BuildFacilityAsync(this APIInterface api, int villageId, int panelId, int? facilityId, bool useCp, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// villageId, panelId, facilityId and useCp are passed unchanged ahead of the
			// delegates.
			return new Task<BuildFacilityResponse>(success => api.BuildFacility(
				villageId,
				panelId,
				facilityId,
				useCp,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking villageId and panelId.
		/// </summary>
		public static Task<RemoveFacilityResponse> RemoveFacilityAsync(this APIInterface api, int villageId, int panelId)
		{
			 return api.RemoveFacilityAsync( villageId, panelId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for RemoveFacility.
		/// </summary>
		public static Task<RemoveFacilityResponse> RemoveFacilityAsync(this APIInterface api, int villageId, int panelId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Two ints in declaration order, then the delegates.
			return new Task<RemoveFacilityResponse>(success => api.RemoveFacility(
				villageId,
				panelId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a queueId.
		/// </summary>
		public static Task<CancelQueueFacilityResponse> CancelQueueFacilityAsync(this APIInterface api, int queueId)
		{
			 return api.CancelQueueFacilityAsync( queueId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for CancelQueueFacility.
		/// </summary>
		public static Task<CancelQueueFacilityResponse> CancelQueueFacilityAsync(this APIInterface api, int queueId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Single request value ahead of the delegates.
			return new Task<CancelQueueFacilityResponse>(success => api.CancelQueueFacility(
				queueId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a queueId.
		/// </summary>
		public static Task<ReturnTroopsNowResponse> ReturnTroopsNowAsync(this APIInterface api, int queueId)
		{
			 return api.ReturnTroopsNowAsync( queueId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ReturnTroopsNow.
		/// </summary>
		public static Task<ReturnTroopsNowResponse> ReturnTroopsNowAsync(this APIInterface api, int queueId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// queueId is forwarded as given.
			return new Task<ReturnTroopsNowResponse>(success => api.ReturnTroopsNow(
				queueId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form keyed by villageId rather than a queue id.
		/// </summary>
		public static Task<FinishConstructionNowResponse> FinishConstructionNowAsync(this APIInterface api, int villageId)
		{
			 return api.FinishConstructionNowAsync( villageId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for FinishConstructionNow.
		/// </summary>
		public static Task<FinishConstructionNowResponse> FinishConstructionNowAsync(this APIInterface api, int villageId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Single request value ahead of the delegates.
			return new Task<FinishConstructionNowResponse>(success => api.FinishConstructionNow(
				villageId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<CheckNewInfoResponse> CheckNewInfoAsync(this APIInterface api)
		{
			 return api.CheckNewInfoAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for CheckNewInfo.
		/// </summary>
		public static Task<CheckNewInfoResponse> CheckNewInfoAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<CheckNewInfoResponse>(success => api.CheckNewInfo(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; messageIdC is nullable and a null is forwarded as null.
		/// </summary>
		public static Task<CheckOneLineMessageResponse> CheckOneLineMessageAsync(this APIInterface api, int? messageIdC)
		{
			 return api.CheckOneLineMessageAsync( messageIdC, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for CheckOneLineMessage.
		/// </summary>
		public static Task<CheckOneLineMessageResponse> CheckOneLineMessageAsync(this APIInterface api, int? messageIdC, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The name messageIdC is kept as in the API method; the value is not transformed.
			return new Task<CheckOneLineMessageResponse>(success => api.CheckOneLineMessage(
				messageIdC,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; latestMessageId is nullable while messageCount is required.
		/// </summary>
		public static Task<GetOneLineMessagesResponse> GetOneLineMessagesAsync(this APIInterface api, int? latestMessageId, int messageCount)
		{
			 return api.GetOneLineMessagesAsync( latestMessageId, messageCount, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetOneLineMessages.
		/// </summary>
		public static Task<GetOneLineMessagesResponse> GetOneLineMessagesAsync(this APIInterface api, int? latestMessageId, int messageCount, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// latestMessageId then messageCount; no bound is applied to messageCount here.
			return new Task<GetOneLineMessagesResponse>(success => api.GetOneLineMessages(
				latestMessageId,
				messageCount,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetUserPrefsResponse> GetUserPrefsAsync(this APIInterface api)
		{
			 return api.GetUserPrefsAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetUserPrefs.
		/// </summary>
		public static Task<GetUserPrefsResponse> GetUserPrefsAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<GetUserPrefsResponse>(success => api.GetUserPrefs(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; data is a string passed through unparsed, and partialUpdate is a bool?
		/// forwarded as is.
		/// </summary>
		public static Task<SetUserPrefsResponse> SetUserPrefsAsync(this APIInterface api, string data, bool? partialUpdate)
		{
			 return api.SetUserPrefsAsync( data, partialUpdate, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for SetUserPrefs.
		/// </summary>
		public static Task<SetUserPrefsResponse> SetUserPrefsAsync(this APIInterface api, string data, bool? partialUpdate, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// data then partialUpdate, ahead of the delegates.
			return new Task<SetUserPrefsResponse>(success => api.SetUserPrefs(
				data,
				partialUpdate,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; sideLength is nullable and forwarded as null when omitted by the caller's
		/// argument.
		/// </summary>
		public static Task<GetMapResponse> GetMapAsync(this APIInterface api, int mapX, int mapY, int? sideLength)
		{
			 return api.GetMapAsync( mapX, mapY, sideLength, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetMap with three request values.
		/// </summary>
		public static Task<GetMapResponse> GetMapAsync(this APIInterface api, int mapX, int mapY, int? sideLength, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// mapX, mapY and sideLength reach GetMap in declaration order.
			return new Task<GetMapResponse>(success => api.GetMap(
				mapX,
				mapY,
				sideLength,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking ix and iy, forwarded as they stand.
		/// </summary>
		public static Task<GetMapOutlineResponse> GetMapOutlineAsync(this APIInterface api, int ix, int iy)
		{
			 return api.GetMapOutlineAsync( ix, iy, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetMapOutline.
		/// </summary>
		public static Task<GetMapOutlineResponse> GetMapOutlineAsync(this APIInterface api, int ix, int iy, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// ix then iy, ahead of the delegates.
			return new Task<GetMapOutlineResponse>(success => api.GetMapOutline(
				ix,
				iy,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; bookmarkMapId is the only nullable value and comes last among the request
		/// values.
		/// </summary>
		public static Task<SetBookmarkMapResponse> SetBookmarkMapAsync(this APIInterface api, int mapX, int mapY, string bookmarkMapName, int? bookmarkMapId)
		{
			 return api.SetBookmarkMapAsync( mapX, mapY, bookmarkMapName, bookmarkMapId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for SetBookmarkMap.
		/// </summary>
		public static Task<SetBookmarkMapResponse> SetBookmarkMapAsync(this APIInterface api, int mapX, int mapY, string bookmarkMapName, int? bookmarkMapId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// mapX, mapY, bookmarkMapName and bookmarkMapId are forwarded unchanged.
			return new Task<SetBookmarkMapResponse>(success => api.SetBookmarkMap(
				mapX,
				mapY,
				bookmarkMapName,
				bookmarkMapId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; bookmarkMapId is nullable here, while DeleteBookmarkMapAsync requires one.
		/// </summary>
		public static Task<GetBookmarkMapResponse> GetBookmarkMapAsync(this APIInterface api, int? bookmarkMapId)
		{
			 return api.GetBookmarkMapAsync( bookmarkMapId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetBookmarkMap.
		/// </summary>
		public static Task<GetBookmarkMapResponse> GetBookmarkMapAsync(this APIInterface api, int? bookmarkMapId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// A null id is forwarded as null.
			return new Task<GetBookmarkMapResponse>(success => api.GetBookmarkMap(
				bookmarkMapId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; bookmarkMapId is a required int here.
		/// </summary>
		public static Task<DeleteBookmarkMapResponse> DeleteBookmarkMapAsync(this APIInterface api, int bookmarkMapId)
		{
			 return api.DeleteBookmarkMapAsync( bookmarkMapId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for DeleteBookmarkMap.
		/// </summary>
		public static Task<DeleteBookmarkMapResponse> DeleteBookmarkMapAsync(this APIInterface api, int bookmarkMapId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Single request value ahead of the delegates.
			return new Task<DeleteBookmarkMapResponse>(success => api.DeleteBookmarkMap(
				bookmarkMapId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; both arguments are sequences of int?, so they may hold null entries.
		/// </summary>
		public static Task<GetDelayQueueResponse> GetDelayQueueAsync(this APIInterface api, IEnumerable<int?> cityQueueId, IEnumerable<int?> battleQueueId)
		{
			 return api.GetDelayQueueAsync( cityQueueId, battleQueueId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetDelayQueue.
		/// </summary>
		public static Task<GetDelayQueueResponse> GetDelayQueueAsync(this APIInterface api, IEnumerable<int?> cityQueueId, IEnumerable<int?> battleQueueId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// cityQueueId then battleQueueId; neither sequence is enumerated by this code.
			return new Task<GetDelayQueueResponse>(success => api.GetDelayQueue(
				cityQueueId,
				battleQueueId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; baseCardId is one int while materialCardId is a sequence of ints.
		/// </summary>
		public static Task<UnionLevelUpResponse> UnionLevelUpAsync(this APIInterface api, int baseCardId, IEnumerable<int> materialCardId, bool chargeFlg)
		{
			 return api.UnionLevelUpAsync( baseCardId, materialCardId, chargeFlg, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for UnionLevelUp.
		/// </summary>
		public static Task<UnionLevelUpResponse> UnionLevelUpAsync(this APIInterface api, int baseCardId, IEnumerable<int> materialCardId, bool chargeFlg, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// baseCardId, materialCardId and chargeFlg keep their order.
			return new Task<UnionLevelUpResponse>(success => api.UnionLevelUp(
				baseCardId,
				materialCardId,
				chargeFlg,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; skillId comes first, then baseCardId and materialCardId, all ints, then
		/// chargeFlg.
		/// </summary>
		public static Task<UnionAddSkillResponse> UnionAddSkillAsync(this APIInterface api, int skillId, int baseCardId, int materialCardId, bool chargeFlg)
		{
			 return api.UnionAddSkillAsync( skillId, baseCardId, materialCardId, chargeFlg, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for UnionAddSkill.
		/// </summary>
		public static Task<UnionAddSkillResponse> UnionAddSkillAsync(this APIInterface api, int skillId, int baseCardId, int materialCardId, bool chargeFlg, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The three ints keep declaration order; the compiler would not catch a swap.
			return new Task<UnionAddSkillResponse>(success => api.UnionAddSkill(
				skillId,
				baseCardId,
				materialCardId,
				chargeFlg,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking baseCardId and materialCardId.
		/// </summary>
		public static Task<GetOddsAddSkillResponse> GetOddsAddSkillAsync(this APIInterface api, int baseCardId, int materialCardId)
		{
			 return api.GetOddsAddSkillAsync( baseCardId, materialCardId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetOddsAddSkill.
		/// </summary>
		public static Task<GetOddsAddSkillResponse> GetOddsAddSkillAsync(this APIInterface api, int baseCardId, int materialCardId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Two ints forwarded unchanged.
			return new Task<GetOddsAddSkillResponse>(success => api.GetOddsAddSkill(
				baseCardId,
				materialCardId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; cardId is a sequence of int? so it may hold null entries.
		/// </summary>
		public static Task<SetUnitCardCharacterResponse> SetUnitCardCharacterAsync(this APIInterface api, int villageId, int unitId, IEnumerable<int?> cardId)
		{
			 return api.SetUnitCardCharacterAsync( villageId, unitId, cardId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for SetUnitCardCharacter.
		/// </summary>
		public static Task<SetUnitCardCharacterResponse> SetUnitCardCharacterAsync(this APIInterface api, int villageId, int unitId, IEnumerable<int?> cardId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// villageId, unitId and cardId reach SetUnitCardCharacter in that order.
			return new Task<SetUnitCardCharacterResponse>(success => api.SetUnitCardCharacter(
				villageId,
				unitId,
				cardId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a villageId.
		/// </summary>
		public static Task<TerritoryToVillageResponse> TerritoryToVillageAsync(this APIInterface api, int villageId)
		{
			 return api.TerritoryToVillageAsync( villageId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for TerritoryToVillage.
		/// </summary>
		public static Task<TerritoryToVillageResponse> TerritoryToVillageAsync(this APIInterface api, int villageId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Single request value ahead of the delegates.
			return new Task<TerritoryToVillageResponse>(success => api.TerritoryToVillage(
				villageId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a villageId.
		/// </summary>
		public static Task<LevelUpTerritoryResponse> LevelUpTerritoryAsync(this APIInterface api, int villageId)
		{
			 return api.LevelUpTerritoryAsync( villageId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for LevelUpTerritory.
		/// </summary>
		public static Task<LevelUpTerritoryResponse> LevelUpTerritoryAsync(this APIInterface api, int villageId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// villageId is forwarded unchanged.
			return new Task<LevelUpTerritoryResponse>(success => api.LevelUpTerritory(
				villageId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a villageId.
		/// </summary>
		public static Task<RemoveTerritoryResponse> RemoveTerritoryAsync(this APIInterface api, int villageId)
		{
			 return api.RemoveTerritoryAsync( villageId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for RemoveTerritory.
		/// </summary>
		public static Task<RemoveTerritoryResponse> RemoveTerritoryAsync(this APIInterface api, int villageId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Single request value ahead of the delegates.
			return new Task<RemoveTerritoryResponse>(success => api.RemoveTerritory(
				villageId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a villageId.
		/// </summary>
		public static Task<VillageToTerritoryResponse> VillageToTerritoryAsync(this APIInterface api, int villageId)
		{
			 return api.VillageToTerritoryAsync( villageId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for VillageToTerritory.
		/// </summary>
		public static Task<VillageToTerritoryResponse> VillageToTerritoryAsync(this APIInterface api, int villageId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// villageId is forwarded unchanged.
			return new Task<VillageToTerritoryResponse>(success => api.VillageToTerritory(
				villageId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; unlike the other CancelQueue wrappers this one takes a villageId, not a
		/// queueId.
		/// </summary>
		public static Task<CancelQueueTerritoryResponse> CancelQueueTerritoryAsync(this APIInterface api, int villageId)
		{
			 return api.CancelQueueTerritoryAsync( villageId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for CancelQueueTerritory.
		/// </summary>
		public static Task<CancelQueueTerritoryResponse> CancelQueueTerritoryAsync(this APIInterface api, int villageId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Single request value ahead of the delegates.
			return new Task<CancelQueueTerritoryResponse>(success => api.CancelQueueTerritory(
				villageId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetDungeonResponse> GetDungeonAsync(this APIInterface api)
		{
			 return api.GetDungeonAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetDungeon.
		/// </summary>
		public static Task<GetDungeonResponse> GetDungeonAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<GetDungeonResponse>(success => api.GetDungeon(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a dungeonReportId.
		/// </summary>
		public static Task<SeeDungeonReportResponse> SeeDungeonReportAsync(this APIInterface api, int dungeonReportId)
		{
			 return api.SeeDungeonReportAsync( dungeonReportId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for SeeDungeonReport.
		/// </summary>
		public static Task<SeeDungeonReportResponse> SeeDungeonReportAsync(this APIInterface api, int dungeonReportId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// dungeonReportId is forwarded unchanged.
			return new Task<SeeDungeonReportResponse>(success => api.SeeDungeonReport(
				dungeonReportId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; dungeonId, unitId and huntTimeId are all ints.
		/// </summary>
		public static Task<HuntDungeonResponse> HuntDungeonAsync(this APIInterface api, int dungeonId, int unitId, int huntTimeId)
		{
			 return api.HuntDungeonAsync( dungeonId, unitId, huntTimeId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for HuntDungeon.
		/// </summary>
		public static Task<HuntDungeonResponse> HuntDungeonAsync(this APIInterface api, int dungeonId, int unitId, int huntTimeId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The three ints reach HuntDungeon in declaration order.
			return new Task<HuntDungeonResponse>(success => api.HuntDungeon(
				dungeonId,
				unitId,
				huntTimeId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<ReduceTimeDungeonHuntResponse> ReduceTimeDungeonHuntAsync(this APIInterface api)
		{
			 return api.ReduceTimeDungeonHuntAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ReduceTimeDungeonHunt.
		/// </summary>
		public static Task<ReduceTimeDungeonHuntResponse> ReduceTimeDungeonHuntAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<ReduceTimeDungeonHuntResponse>(success => api.ReduceTimeDungeonHunt(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetDuelResponse> GetDuelAsync(this APIInterface api)
		{
			 return api.GetDuelAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetDuel.
		/// </summary>
		public static Task<GetDuelResponse> GetDuelAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Same shape as the other argument-free requests.
			return new Task<GetDuelResponse>(success => api.GetDuel(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; cardId is a sequence of int? and may hold null entries.
		/// </summary>
		public static Task<RegisterDuelResponse> RegisterDuelAsync(this APIInterface api, IEnumerable<int?> cardId)
		{
			 return api.RegisterDuelAsync( cardId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for RegisterDuel.
		/// </summary>
		public static Task<RegisterDuelResponse> RegisterDuelAsync(this APIInterface api, IEnumerable<int?> cardId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// cardId is handed on without being enumerated here.
			return new Task<RegisterDuelResponse>(success => api.RegisterDuel(
				cardId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<DissolveDuelResponse> DissolveDuelAsync(this APIInterface api)
		{
			 return api.DissolveDuelAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for DissolveDuel.
		/// </summary>
		public static Task<DissolveDuelResponse> DissolveDuelAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<DissolveDuelResponse>(success => api.DissolveDuel(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; duelId is a sequence of non-nullable ints.
		/// </summary>
		public static Task<AcquireRewardResponse> AcquireRewardAsync(this APIInterface api, IEnumerable<int> duelId)
		{
			 return api.AcquireRewardAsync( duelId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for AcquireReward.
		/// </summary>
		public static Task<AcquireRewardResponse> AcquireRewardAsync(this APIInterface api, IEnumerable<int> duelId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// An empty duelId sequence is forwarded as empty.
			return new Task<AcquireRewardResponse>(success => api.AcquireReward(
				duelId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a receipt string.
		/// </summary>
		public static Task<SaveReceiptResponse> SaveReceiptAsync(this APIInterface api, string appleReceipt)
		{
			 return api.SaveReceiptAsync( appleReceipt, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for SaveReceipt.
		/// </summary>
		public static Task<SaveReceiptResponse> SaveReceiptAsync(this APIInterface api, string appleReceipt, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// appleReceipt is passed through as given, with no decoding or validation.
			return new Task<SaveReceiptResponse>(success => api.SaveReceipt(
				appleReceipt,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking the same kind of receipt string as SaveReceiptAsync.
		/// </summary>
		public static Task<ChargeCPResponse> ChargeCPAsync(this APIInterface api, string appleReceipt)
		{
			 return api.ChargeCPAsync( appleReceipt, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ChargeCP.
		/// </summary>
		public static Task<ChargeCPResponse> ChargeCPAsync(this APIInterface api, string appleReceipt, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Single request value ahead of the delegates.
			return new Task<ChargeCPResponse>(success => api.ChargeCP(
				appleReceipt,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; firstOwnerId is a string while worldId is an int.
		/// </summary>
		public static Task<TransferOfferRewardResponse> TransferOfferRewardAsync(this APIInterface api, string firstOwnerId, int worldId)
		{
			 return api.TransferOfferRewardAsync( firstOwnerId, worldId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for TransferOfferReward.
		/// </summary>
		public static Task<TransferOfferRewardResponse> TransferOfferRewardAsync(this APIInterface api, string firstOwnerId, int worldId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// firstOwnerId then worldId, ahead of the delegates.
			return new Task<TransferOfferRewardResponse>(success => api.TransferOfferReward(
				firstOwnerId,
				worldId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking upDeckCostIndex and chargeItemId.
		/// </summary>
		public static Task<PurchaseUpDeckCostResponse> PurchaseUpDeckCostAsync(this APIInterface api, int upDeckCostIndex, int chargeItemId)
		{
			 return api.PurchaseUpDeckCostAsync( upDeckCostIndex, chargeItemId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for PurchaseUpDeckCost.
		/// </summary>
		public static Task<PurchaseUpDeckCostResponse> PurchaseUpDeckCostAsync(this APIInterface api, int upDeckCostIndex, int chargeItemId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Two ints forwarded in declaration order.
			return new Task<PurchaseUpDeckCostResponse>(success => api.PurchaseUpDeckCost(
				upDeckCostIndex,
				chargeItemId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a chargeItemId.
		/// </summary>
		public static Task<PurchaseChargeItemResponse> PurchaseChargeItemAsync(this APIInterface api, int chargeItemId)
		{
			 return api.PurchaseChargeItemAsync( chargeItemId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for PurchaseChargeItem.
		/// </summary>
		public static Task<PurchaseChargeItemResponse> PurchaseChargeItemAsync(this APIInterface api, int chargeItemId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// chargeItemId is forwarded unchanged.
			return new Task<PurchaseChargeItemResponse>(success => api.PurchaseChargeItem(
				chargeItemId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; signedData and signature are two separate sequences, and nothing here checks
		/// that they have the same length or pairs them up.
		/// </summary>
		public static Task<ChargeCpForGooglePlayResponse> ChargeCpForGooglePlayAsync(this APIInterface api, IEnumerable<string> signedData, IEnumerable<string> signature)
		{
			 return api.ChargeCpForGooglePlayAsync( signedData, signature, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for ChargeCpForGooglePlay.
		/// </summary>
		public static Task<ChargeCpForGooglePlayResponse> ChargeCpForGooglePlayAsync(this APIInterface api, IEnumerable<string> signedData, IEnumerable<string> signature, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// signedData then signature; neither is enumerated in this code.
			return new Task<ChargeCpForGooglePlayResponse>(success => api.ChargeCpForGooglePlay(
				signedData,
				signature,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; sellCardId is nullable and forwarded as null when unset.
		/// </summary>
		public static Task<DrawLotResponse> DrawLotAsync(this APIInterface api, int lotType, int? sellCardId)
		{
			 return api.DrawLotAsync( lotType, sellCardId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for DrawLot.
		/// </summary>
		public static Task<DrawLotResponse> DrawLotAsync(this APIInterface api, int lotType, int? sellCardId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// lotType then sellCardId, ahead of the delegates.
			return new Task<DrawLotResponse>(success => api.DrawLot(
				lotType,
				sellCardId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetPushNotificationSettingResponse> GetPushNotificationSettingAsync(this APIInterface api)
		{
			 return api.GetPushNotificationSettingAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetPushNotificationSetting.
		/// </summary>
		public static Task<GetPushNotificationSettingResponse> GetPushNotificationSettingAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<GetPushNotificationSettingResponse>(success => api.GetPushNotificationSetting(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; pushNotification is a sequence of PushNotification objects handed on by
		/// reference.
		/// </summary>
		public static Task<SetPushNotificationSettingResponse> SetPushNotificationSettingAsync(this APIInterface api, IEnumerable<PushNotification> pushNotification)
		{
			 return api.SetPushNotificationSettingAsync( pushNotification, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for SetPushNotificationSetting.
		/// </summary>
		public static Task<SetPushNotificationSettingResponse> SetPushNotificationSettingAsync(this APIInterface api, IEnumerable<PushNotification> pushNotification, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// The sequence is forwarded without being enumerated here.
			return new Task<SetPushNotificationSettingResponse>(success => api.SetPushNotificationSetting(
				pushNotification,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<SynchronizeResponse> SynchronizeAsync(this APIInterface api)
		{
			 return api.SynchronizeAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for Synchronize.
		/// </summary>
		public static Task<SynchronizeResponse> SynchronizeAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Same shape as the other argument-free requests.
			return new Task<SynchronizeResponse>(success => api.Synchronize(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; version, target and language are three consecutive strings, so their order
		/// is not checked by the compiler.
		/// </summary>
		public static Task<GetResourceInfoResponse> GetResourceInfoAsync(this APIInterface api, string version, string target, string language)
		{
			 return api.GetResourceInfoAsync( version, target, language, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetResourceInfo.
		/// </summary>
		public static Task<GetResourceInfoResponse> GetResourceInfoAsync(this APIInterface api, string version, string target, string language, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// version, target and language reach GetResourceInfo in that order.
			return new Task<GetResourceInfoResponse>(success => api.GetResourceInfo(
				version,
				target,
				language,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// cardNumber defaults to null, so GetCardCharacterMasterAsync() with no arguments becomes
		/// GetCardCharacterMasterAsync(null, null progress) and then GetCardCharacterMaster(null,
		/// success, ...).
		/// </summary>
		public static Task<GetCardCharacterMasterResponse> GetCardCharacterMasterAsync(this APIInterface api, int? cardNumber = null)
		{
			 return api.GetCardCharacterMasterAsync( cardNumber, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetCardCharacterMaster; cardNumber has no default here, so both values
		/// must be given explicitly.
		/// </summary>
		public static Task<GetCardCharacterMasterResponse> GetCardCharacterMasterAsync(this APIInterface api, int? cardNumber, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// A null cardNumber is forwarded as null.
			return new Task<GetCardCharacterMasterResponse>(success => api.GetCardCharacterMaster(
				cardNumber,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetCardAbilityMasterResponse> GetCardAbilityMasterAsync(this APIInterface api)
		{
			 return api.GetCardAbilityMasterAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetCardAbilityMaster.
		/// </summary>
		public static Task<GetCardAbilityMasterResponse> GetCardAbilityMasterAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<GetCardAbilityMasterResponse>(success => api.GetCardAbilityMaster(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// facilityId defaults to null, so calling with no arguments forwards a null id and a null
		/// progress.
		/// </summary>
		public static Task<GetFacilityMasterResponse> GetFacilityMasterAsync(this APIInterface api, int? facilityId = null)
		{
			 return api.GetFacilityMasterAsync( facilityId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetFacilityMaster; facilityId has no default in this one.
		/// </summary>
		public static Task<GetFacilityMasterResponse> GetFacilityMasterAsync(this APIInterface api, int? facilityId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// facilityId is forwarded unchanged, null included.
			return new Task<GetFacilityMasterResponse>(success => api.GetFacilityMaster(
				facilityId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// skillId defaults to null; GetSkillMasterAsync() therefore reaches GetSkillMaster with a
		/// null id.
		/// </summary>
		public static Task<GetSkillMasterResponse> GetSkillMasterAsync(this APIInterface api, int? skillId = null)
		{
			 return api.GetSkillMasterAsync( skillId, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetSkillMaster; skillId must be given here.
		/// </summary>
		public static Task<GetSkillMasterResponse> GetSkillMasterAsync(this APIInterface api, int? skillId, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// A null skillId is forwarded as null.
			return new Task<GetSkillMasterResponse>(success => api.GetSkillMaster(
				skillId,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetMapTileMasterResponse> GetMapTileMasterAsync(this APIInterface api)
		{
			 return api.GetMapTileMasterAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetMapTileMaster.
		/// </summary>
		public static Task<GetMapTileMasterResponse> GetMapTileMasterAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<GetMapTileMasterResponse>(success => api.GetMapTileMaster(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetChargeItemMasterResponse> GetChargeItemMasterAsync(this APIInterface api)
		{
			 return api.GetChargeItemMasterAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetChargeItemMaster.
		/// </summary>
		public static Task<GetChargeItemMasterResponse> GetChargeItemMasterAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Same shape as the other argument-free requests.
			return new Task<GetChargeItemMasterResponse>(success => api.GetChargeItemMaster(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetSmallMastersResponse> GetSmallMastersAsync(this APIInterface api)
		{
			 return api.GetSmallMastersAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetSmallMasters.
		/// </summary>
		public static Task<GetSmallMastersResponse> GetSmallMastersAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<GetSmallMastersResponse>(success => api.GetSmallMasters(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form; androldBillingApiV3 is a bool? kept under its own name, and null is
		/// forwarded as null.
		/// </summary>
		public static Task<GetCpProductMasterResponse> GetCpProductMasterAsync(this APIInterface api, string deviceName, bool? androldBillingApiV3)
		{
			 return api.GetCpProductMasterAsync( deviceName, androldBillingApiV3, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetCpProductMaster.
		/// </summary>
		public static Task<GetCpProductMasterResponse> GetCpProductMasterAsync(this APIInterface api, string deviceName, bool? androldBillingApiV3, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// deviceName then androldBillingApiV3, ahead of the delegates.
			return new Task<GetCpProductMasterResponse>(success => api.GetCpProductMaster(
				deviceName,
				androldBillingApiV3,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// Short form taking a lotType.
		/// </summary>
		public static Task<GetLotCardMasterResponse> GetLotCardMasterAsync(this APIInterface api, int lotType)
		{
			 return api.GetLotCardMasterAsync( lotType, default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetLotCardMaster.
		/// </summary>
		public static Task<GetLotCardMasterResponse> GetLotCardMasterAsync(this APIInterface api, int lotType, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// lotType is forwarded unchanged.
			return new Task<GetLotCardMasterResponse>(success => api.GetLotCardMaster(
				lotType,
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		/// <summary>
		/// No request arguments; null progress.
		/// </summary>
		public static Task<GetUnitUnlockMasterResponse> GetUnitUnlockMasterAsync(this APIInterface api)
		{
			 return api.GetUnitUnlockMasterAsync( default(IProgress<float>) );
		}
		
		/// <summary>
		/// Full overload for GetUnitUnlockMaster.
		/// </summary>
		public static Task<GetUnitUnlockMasterResponse> GetUnitUnlockMasterAsync(this APIInterface api, IProgress<float> progress)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			
			Action throwIfCancellationRequested = () => cts.Token.ThrowIfCancellationRequested();
			Action<float> report = (progress != null) ? (Action<float>)progress.Report : null;
			
			// Only the delegates are passed.
			return new Task<GetUnitUnlockMasterResponse>(success => api.GetUnitUnlockMaster(
				success,
				ThrowOnError,
				throwIfCancellationRequested,
				report
			))
			{
				Cancellation = cts
			};
		}
		
		
		
		/// <summary>
		/// Error callback shared by every request above; its signature matches the (errorType,
		/// message, targetScene) callback the API methods take. It never returns normally, so
		/// control leaves the API method's error path by exception unless that code catches it.
		/// </summary>
		private static void ThrowOnError(string errorType, string message, string targetScene)
		{
			// The three values are placed into the exception in the same order they arrive, so a
			// handler can read errorType, message and targetScene back from it.
			throw new RpcoderException(errorType, message, targetScene);
		}
	}
}
