/*
 * Stands in for the RPC client by answering each API call from canned data instead of the network.
 * Tests register one ArrayList of response field values per function name with SetDummySuccess, or
 * one shared error with SetDummyError. Each call then does one of two things: it reports that
 * error through HandleError, or it builds its response object from the registered list by position
 * and passes it to the success callback. Every call has a short overload that forwards to a long
 * one with null error handler and hooks. The long one is an iterator whose body runs on the first
 * MoveNext and then yields a single null. A stored error takes precedence over registered success
 * data for every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson.Solleren;
namespace FennoRo.RPC {
	/// <summary>
	/// Implements APIInterface without any I/O. Request arguments never choose the result; only the
	/// two fields below decide it. So GetMap(0, 0, null) and GetMap(10, 20, 5) return the same
	/// MapTile list when no error is set.
	/// </summary>
	public class APIDummy : APIInterface {
		/// <summary>
		/// One error shared by every call; null means calls succeed. Nothing here clears it except
		/// SetDummyError(null), so once set, every later call reports it again.
		/// </summary>
		RpcoderError error = null;
		
		/// <summary>
		/// Canned response values keyed by the exact name string each method passes to
		/// GetDummySuccess, such as "GetMap". Each list holds the response fields in the order the
		/// method reads them by index. For "UserLoginWorld", element 0 must be the bool for
		/// IsHistoryMode, element 1 the LoginUserInfo and element 2 the CampaignInfo.
		/// </summary>
		Dictionary<string, System.Collections.ArrayList> dummySuccess = new Dictionary<string, System.Collections.ArrayList>();

		/// <summary>
		/// Starts with no error and no registered data. A call that reads data for a name not yet
		/// passed to SetDummySuccess throws KeyNotFoundException from the dictionary indexer when
		/// its iterator runs.
		/// </summary>
		public APIDummy() {
		}


		#region implemented abstract members of APIInterface
		
		public event System.Action<LitJson.Solleren.JsonData> Responded;
		
		/// <summary>
		/// Fallback error callback that HandleError uses whenever a call came without its own
		/// handler, which includes every short overload. It must be assigned before an error is set
		/// and a short overload runs, because HandleError invokes it directly.
		/// </summary>
		public FennoRo.RPC.RpcoderErrorHandler ErrorHandler {
			get;
			set;
		}
		
		public string BaseUrl {
			get;
			set;
		}
		
		public System.Action<string> Logger {
			get;
			set;
		}
		
		public Func<string, string> CustomValidator {
			get;
			set;
		}
		
		public void AddCommonParameter (string key, string value) {
		}
		
		public string RemoveCommonParameter (string key) {
			return string.Empty;
		}
		
		/// <summary>
		/// Registers the response values for one function name. Dictionary.Add throws
		/// ArgumentException if the name is already present. Canned data for a name can therefore
		/// change only by editing the stored list or by using a new instance. The ArrayList
		/// reference itself is stored, so edits made to it afterwards show up in later calls.
		/// </summary>
		public void SetDummySuccess(string functionName, System.Collections.ArrayList success) {
			this.dummySuccess.Add(functionName, success);
		}
		
		/// <summary>
		/// Looks up the list when the calling iterator runs, not when the call is made. So
		/// SetDummySuccess may still be called after creating an enumerator, as long as it happens
		/// before that enumerator's first MoveNext.
		/// </summary>
		System.Collections.ArrayList GetDummySuccess(string functionName) {
			return (System.Collections.ArrayList)this.dummySuccess[functionName];
		}
		
		/// <summary>
		/// Sets the error that HandleError reports, or clears it when given null. Enumerators
		/// already created but not yet stepped see the new value, because the check happens on
		/// their first MoveNext.
		/// </summary>
		public void SetDummyError(FennoRo.RPC.RpcoderError error) {
			this.error = error;
		}
		
		/// <summary>
		/// True while an error is set. HandleError checks it before any success data is read, so a
		/// call can report the error even for a name with no registered list.
		/// </summary>
		bool IsError {
			get {
				return this.error != null;
			}
		}
		
		
		/// <summary>
		/// Returns the iterator without running any of it. The null error handler sends errors to
		/// the ErrorHandler property: with an error set, ErrorHandler receives its ErrorType,
		/// Message and TargetScene once the iterator is stepped.
		/// </summary>
		public IEnumerator GetForceLoginWorld (System.Action<FennoRo.RPC.GetForceLoginWorldResponse> success)
		{
			return this.GetForceLoginWorld (success, null, null, null);
		}
		
		
		/// <summary>
		/// Iterator method: nothing in the body runs until the caller's first MoveNext. That step
		/// either reports the stored error or calls success with GameWorld taken from element 0 of
		/// the "GetForceLoginWorld" list, then yields null. The second MoveNext returns false.
		/// Element 0 must be a List&lt;GameWorld&gt; or null.
		/// </summary>
		public IEnumerator GetForceLoginWorld (System.Action<FennoRo.RPC.GetForceLoginWorldResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			// HandleError returns true after reporting a stored error. In that case success is
			// skipped and the registered list is never read.
			if (!this.HandleError (error)) {
				ArrayList arguments = this.GetDummySuccess ("GetForceLoginWorld");
				success (
					new GetForceLoginWorldResponse {
						GameWorld = ((List<GameWorld>)arguments[0])
					}
				);
			}
			// By the time null is yielded, the callback has already fired. A coroutine runner
			// therefore sees this call as one step that finishes on the next.
			yield return null;
		}
		
		
		/// <summary>
		/// userId and userName are forwarded but never read by the long form, so the returned users
		/// are the same for any values.
		/// </summary>
		public IEnumerator GetForceLoginUser (int? userId, string userName, System.Action<FennoRo.RPC.GetForceLoginUserResponse> success)
		{
			return this.GetForceLoginUser (userId, userName, success, null, null, null);
		}
		
		
		public IEnumerator GetForceLoginUser (int? userId, string userName, System.Action<FennoRo.RPC.GetForceLoginUserResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Element 0 is cast to List<SimpleUser>. A list of another element type, such as
				// List<object>, throws InvalidCastException inside MoveNext, before success runs.
				ArrayList arguments = this.GetDummySuccess ("GetForceLoginUser");
				success (
					new GetForceLoginUserResponse {
						User = ((List<SimpleUser>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		/// <summary>
		/// Forwards all nine request values unchanged. None of them affects the response the long
		/// form builds.
		/// </summary>
		public IEnumerator ForceLogin (string contractVersion, int userId, string deviceName, string deviceToken, bool isNotStealth, string adminName, string adminPasswd, string adminUnixtimestamp, string adminHash, System.Action<FennoRo.RPC.ForceLoginResponse> success)
		{
			return this.ForceLogin (contractVersion, userId, deviceName, deviceToken, isNotStealth, adminName, adminPasswd, adminUnixtimestamp, adminHash, success, null, null, null);
		}
		
		
		public IEnumerator ForceLogin (string contractVersion, int userId, string deviceName, string deviceToken, bool isNotStealth, string adminName, string adminPasswd, string adminUnixtimestamp, string adminHash, System.Action<FennoRo.RPC.ForceLoginResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Element 0 must be a LoginUserInfo and element 1 a CampaignInfo. A registered
				// list with only one element throws ArgumentOutOfRangeException when index 1 is
				// read, before success is called.
				ArrayList arguments = this.GetDummySuccess ("ForceLogin");
				success (
					new ForceLoginResponse {
						LoginUserInfo = ((LoginUserInfo)arguments[0]), 
						CampaignInfo = ((CampaignInfo)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		/// <summary>
		/// loginToken and isMobageSession are forwarded as given, and the token that comes back is
		/// the registered one, not this argument.
		/// </summary>
		public IEnumerator UserLoginGameOAuth (string contractVersion, string loginToken, bool? isMobageSession, string clientVersion, System.Action<FennoRo.RPC.UserLoginGameOAuthResponse> success)
		{
			return this.UserLoginGameOAuth (contractVersion, loginToken, isMobageSession, clientVersion, success, null, null, null);
		}
		
		
		public IEnumerator UserLoginGameOAuth (string contractVersion, string loginToken, bool? isMobageSession, string clientVersion, System.Action<FennoRo.RPC.UserLoginGameOAuthResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Four elements in order: string LoginToken, bool AgreementFlg, bool IsActivated,
				// string FirstOwnerId. The bools are unboxed, so a null at index 1 or 2 throws
				// NullReferenceException, while null at index 0 or 3 yields a null string.
				ArrayList arguments = this.GetDummySuccess ("UserLoginGameOAuth");
				success (
					new UserLoginGameOAuthResponse {
						LoginToken = ((string)arguments[0]), 
						AgreementFlg = ((bool)arguments[1]), 
						IsActivated = ((bool)arguments[2]), 
						FirstOwnerId = ((string)arguments[3])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator UserLoginGameOAuthDena (string contractVersion, System.Action<FennoRo.RPC.UserLoginGameOAuthDenaResponse> success)
		{
			return this.UserLoginGameOAuthDena (contractVersion, success, null, null, null);
		}
		
		
		public IEnumerator UserLoginGameOAuthDena (string contractVersion, System.Action<FennoRo.RPC.UserLoginGameOAuthDenaResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Reads the same first two slots as UserLoginGameOAuth, but only two. A list
				// registered with more elements is accepted and the extras are ignored.
				ArrayList arguments = this.GetDummySuccess ("UserLoginGameOAuthDena");
				success (
					new UserLoginGameOAuthDenaResponse {
						LoginToken = ((string)arguments[0]), 
						AgreementFlg = ((bool)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetOAuthTokenMobageNative (System.Action<FennoRo.RPC.GetOAuthTokenMobageNativeResponse> success)
		{
			return this.GetOAuthTokenMobageNative (success, null, null, null);
		}
		
		
		public IEnumerator GetOAuthTokenMobageNative (System.Action<FennoRo.RPC.GetOAuthTokenMobageNativeResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// A single slot, the string for OauthToken. An element that is not a string or
				// null throws InvalidCastException.
				ArrayList arguments = this.GetDummySuccess ("GetOAuthTokenMobageNative");
				success (
					new GetOAuthTokenMobageNativeResponse {
						OauthToken = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		/// <summary>
		/// Forwards the five identity values, none of which shapes the response.
		/// </summary>
		public IEnumerator AuthorizeMobageNative (int mobageUserId, string userIdHash, string verifier, string oauthToken, string loginToken, System.Action<FennoRo.RPC.AuthorizeMobageNativeResponse> success)
		{
			return this.AuthorizeMobageNative (mobageUserId, userIdHash, verifier, oauthToken, loginToken, success, null, null, null);
		}
		
		
		public IEnumerator AuthorizeMobageNative (int mobageUserId, string userIdHash, string verifier, string oauthToken, string loginToken, System.Action<FennoRo.RPC.AuthorizeMobageNativeResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// LoginToken is element 0 of the registered list. The oauthToken and loginToken
				// arguments are not echoed back.
				ArrayList arguments = this.GetDummySuccess ("AuthorizeMobageNative");
				success (
					new AuthorizeMobageNativeResponse {
						LoginToken = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator CreateTransactionMobageNative (int mobageUserId, string userIdHash, int worldId, string itemId, System.Action<FennoRo.RPC.CreateTransactionMobageNativeResponse> success)
		{
			return this.CreateTransactionMobageNative (mobageUserId, userIdHash, worldId, itemId, success, null, null, null);
		}
		
		
		public IEnumerator CreateTransactionMobageNative (int mobageUserId, string userIdHash, int worldId, string itemId, System.Action<FennoRo.RPC.CreateTransactionMobageNativeResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// TransactionId comes from element 0. Reading does not remove anything from the
				// list, so repeated calls return the same id.
				ArrayList arguments = this.GetDummySuccess ("CreateTransactionMobageNative");
				success (
					new CreateTransactionMobageNativeResponse {
						TransactionId = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ChargeCpMobageNative (int mobageUserId, int worldId, string transactionId, System.Action<FennoRo.RPC.ChargeCpMobageNativeResponse> success)
		{
			return this.ChargeCpMobageNative (mobageUserId, worldId, transactionId, success, null, null, null);
		}
		
		
		public IEnumerator ChargeCpMobageNative (int mobageUserId, int worldId, string transactionId, System.Action<FennoRo.RPC.ChargeCpMobageNativeResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Element 0 becomes UserPoint, whatever worldId or transactionId was passed.
				ArrayList arguments = this.GetDummySuccess ("ChargeCpMobageNative");
				success (
					new ChargeCpMobageNativeResponse {
						UserPoint = ((UserPoint)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator SendInviteMobageNative (int mobageUserId, string userIdHash, string inviteUserIds, System.Action<FennoRo.RPC.SendInviteMobageNativeResponse> success)
		{
			return this.SendInviteMobageNative (mobageUserId, userIdHash, inviteUserIds, success, null, null, null);
		}
		
		
		public IEnumerator SendInviteMobageNative (int mobageUserId, string userIdHash, string inviteUserIds, System.Action<FennoRo.RPC.SendInviteMobageNativeResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Three boxed ints in order: InviteCnt, AlreadyCnt, PresentCnt. Unboxing needs
				// exactly int, so registering 3L or (short)3 at any of these indexes throws
				// InvalidCastException.
				ArrayList arguments = this.GetDummySuccess ("SendInviteMobageNative");
				success (
					new SendInviteMobageNativeResponse {
						InviteCnt = ((int)arguments[0]), 
						AlreadyCnt = ((int)arguments[1]), 
						PresentCnt = ((int)arguments[2])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetBeforeExaminationMobageNative (System.Action<FennoRo.RPC.GetBeforeExaminationMobageNativeResponse> success)
		{
			return this.GetBeforeExaminationMobageNative (success, null, null, null);
		}
		
		
		public IEnumerator GetBeforeExaminationMobageNative (System.Action<FennoRo.RPC.GetBeforeExaminationMobageNativeResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Two bools, IsIosSandboxMode then IsBeforeExamination. Swapping their order in
				// the registered list swaps the flags, because only position links a value to its
				// field.
				ArrayList arguments = this.GetDummySuccess ("GetBeforeExaminationMobageNative");
				success (
					new GetBeforeExaminationMobageNativeResponse {
						IsIosSandboxMode = ((bool)arguments[0]), 
						IsBeforeExamination = ((bool)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator UpdateLoginInfoMobageNative (int mobageUserId, string userIdHash, string loginToken, int worldId, System.Action<FennoRo.RPC.UpdateLoginInfoMobageNativeResponse> success)
		{
			return this.UpdateLoginInfoMobageNative (mobageUserId, userIdHash, loginToken, worldId, success, null, null, null);
		}
		
		
		public IEnumerator UpdateLoginInfoMobageNative (int mobageUserId, string userIdHash, string loginToken, int worldId, System.Action<FennoRo.RPC.UpdateLoginInfoMobageNativeResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// NewLoginToken is element 0; it is not derived from the loginToken argument.
				ArrayList arguments = this.GetDummySuccess ("UpdateLoginInfoMobageNative");
				success (
					new UpdateLoginInfoMobageNativeResponse {
						NewLoginToken = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ChargeCpMyCard (string ownerId, string worldId, string mycardId, string mycardPwd, System.Action<FennoRo.RPC.ChargeCpMyCardResponse> success)
		{
			return this.ChargeCpMyCard (ownerId, worldId, mycardId, mycardPwd, success, null, null, null);
		}
		
		
		public IEnumerator ChargeCpMyCard (string ownerId, string worldId, string mycardId, string mycardPwd, System.Action<FennoRo.RPC.ChargeCpMyCardResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Element 0 as UserPoint, the same single-slot shape that ChargeCpMobageNative,
				// ChargeCP and TransferOfferReward read under their own names.
				ArrayList arguments = this.GetDummySuccess ("ChargeCpMyCard");
				success (
					new ChargeCpMyCardResponse {
						UserPoint = ((UserPoint)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetInfoMyCardBilling (string apiName, string apiParam, System.Action<FennoRo.RPC.GetInfoMyCardBillingResponse> success)
		{
			return this.GetInfoMyCardBilling (apiName, apiParam, success, null, null, null);
		}
		
		
		public IEnumerator GetInfoMyCardBilling (string apiName, string apiParam, System.Action<FennoRo.RPC.GetInfoMyCardBillingResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Result is element 0 for any apiName and apiParam.
				ArrayList arguments = this.GetDummySuccess ("GetInfoMyCardBilling");
				success (
					new GetInfoMyCardBillingResponse {
						Result = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ChargeCpMyCardBilling (string userId, string worldId, string serviceId, string price, string itemId, System.Action<FennoRo.RPC.ChargeCpMyCardBillingResponse> success)
		{
			return this.ChargeCpMyCardBilling (userId, worldId, serviceId, price, itemId, success, null, null, null);
		}
		
		
		public IEnumerator ChargeCpMyCardBilling (string userId, string worldId, string serviceId, string price, string itemId, System.Action<FennoRo.RPC.ChargeCpMyCardBillingResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// AuthCode is element 0; price and itemId do not affect it.
				ArrayList arguments = this.GetDummySuccess ("ChargeCpMyCardBilling");
				success (
					new ChargeCpMyCardBillingResponse {
						AuthCode = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ChargeCpMyCardWallet (int userId, string worldId, string itemId, System.Action<FennoRo.RPC.ChargeCpMyCardWalletResponse> success)
		{
			return this.ChargeCpMyCardWallet (userId, worldId, itemId, success, null, null, null);
		}
		
		
		public IEnumerator ChargeCpMyCardWallet (int userId, string worldId, string itemId, System.Action<FennoRo.RPC.ChargeCpMyCardWalletResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Three slots: int Status, string AuthCode, string MycardLoginUrl. Index 0 must be
				// a boxed int; the two strings may be null.
				ArrayList arguments = this.GetDummySuccess ("ChargeCpMyCardWallet");
				success (
					new ChargeCpMyCardWalletResponse {
						Status = ((int)arguments[0]), 
						AuthCode = ((string)arguments[1]), 
						MycardLoginUrl = ((string)arguments[2])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetNoticeUpdateDate (System.Action<FennoRo.RPC.GetNoticeUpdateDateResponse> success)
		{
			return this.GetNoticeUpdateDate (success, null, null, null);
		}
		
		
		public IEnumerator GetNoticeUpdateDate (System.Action<FennoRo.RPC.GetNoticeUpdateDateResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// UpdateDate is passed on as the registered string, with no date parsing or
				// formatting.
				ArrayList arguments = this.GetDummySuccess ("GetNoticeUpdateDate");
				success (
					new GetNoticeUpdateDateResponse {
						UpdateDate = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetRecommendedAlliance (System.Action<FennoRo.RPC.GetRecommendedAllianceResponse> success)
		{
			return this.GetRecommendedAlliance (success, null, null, null);
		}
		
		
		public IEnumerator GetRecommendedAlliance (System.Action<FennoRo.RPC.GetRecommendedAllianceResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Element 0 must be a List<RecommendedAlliance>, element 1 the WarningText string.
				ArrayList arguments = this.GetDummySuccess ("GetRecommendedAlliance");
				success (
					new GetRecommendedAllianceResponse {
						RecommendedAlliance = ((List<RecommendedAlliance>)arguments[0]), 
						WarningText = ((string)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator RequestJoinAlliance (int allianceId, System.Action<FennoRo.RPC.RequestJoinAllianceResponse> success)
		{
			return this.RequestJoinAlliance (allianceId, success, null, null, null);
		}
		
		
		public IEnumerator RequestJoinAlliance (int allianceId, System.Action<FennoRo.RPC.RequestJoinAllianceResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			// The response has no fields, so this method never reads dummySuccess and needs no
			// registration. Without an error set, it always calls success with an empty response.
			if (!this.HandleError (error)) {
				success (
					new RequestJoinAllianceResponse {
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetGameWorld (string loginToken, string clientVersion, System.Action<FennoRo.RPC.GetGameWorldResponse> success)
		{
			return this.GetGameWorld (loginToken, clientVersion, success, null, null, null);
		}
		
		
		public IEnumerator GetGameWorld (string loginToken, string clientVersion, System.Action<FennoRo.RPC.GetGameWorldResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Reads the "GetGameWorld" entry, which is separate from "GetForceLoginWorld"
				// although both yield a List<GameWorld>. Each name needs its own registration.
				ArrayList arguments = this.GetDummySuccess ("GetGameWorld");
				success (
					new GetGameWorldResponse {
						GameWorld = ((List<GameWorld>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator UserLoginWorld (string loginToken, int worldId, string deviceName, string deviceToken, bool? canOffer, System.Action<FennoRo.RPC.UserLoginWorldResponse> success)
		{
			return this.UserLoginWorld (loginToken, worldId, deviceName, deviceToken, canOffer, success, null, null, null);
		}
		
		
		public IEnumerator UserLoginWorld (string loginToken, int worldId, string deviceName, string deviceToken, bool? canOffer, System.Action<FennoRo.RPC.UserLoginWorldResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// IsHistoryMode sits at index 0 here, which shifts LoginUserInfo and CampaignInfo
				// to 1 and 2. In ForceLogin and UserRegist they sit at 0 and 1, so those lists
				// cannot be reused here.
				ArrayList arguments = this.GetDummySuccess ("UserLoginWorld");
				success (
					new UserLoginWorldResponse {
						IsHistoryMode = ((bool)arguments[0]), 
						LoginUserInfo = ((LoginUserInfo)arguments[1]), 
						CampaignInfo = ((CampaignInfo)arguments[2])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetInitialCard (System.Action<FennoRo.RPC.GetInitialCardResponse> success)
		{
			return this.GetInitialCard (success, null, null, null);
		}
		
		
		public IEnumerator GetInitialCard (System.Action<FennoRo.RPC.GetInitialCardResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Element 0 is a List<CardCharacterMaster> and element 1 a List<string> of
				// comments. Both are passed on as given, with no check that their counts match.
				ArrayList arguments = this.GetDummySuccess ("GetInitialCard");
				success (
					new GetInitialCardResponse {
						Card = ((List<CardCharacterMaster>)arguments[0]), 
						CardComment = ((List<string>)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetDirectionInfo (System.Action<FennoRo.RPC.GetDirectionInfoResponse> success)
		{
			return this.GetDirectionInfo (success, null, null, null);
		}
		
		
		public IEnumerator GetDirectionInfo (System.Action<FennoRo.RPC.GetDirectionInfoResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Four bools in the order Northeast, Northwest, Southeast, Southwest. Registering
				// true, false, false, true marks only Northeast and Southwest.
				ArrayList arguments = this.GetDummySuccess ("GetDirectionInfo");
				success (
					new GetDirectionInfoResponse {
						Northeast = ((bool)arguments[0]), 
						Northwest = ((bool)arguments[1]), 
						Southeast = ((bool)arguments[2]), 
						Southwest = ((bool)arguments[3])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator UserRegist (string invitationCode, string loginToken, string userName, int cardNumber, int worldId, int directionId, string deviceName, string deviceToken, System.Action<FennoRo.RPC.UserRegistResponse> success)
		{
			return this.UserRegist (invitationCode, loginToken, userName, cardNumber, worldId, directionId, deviceName, deviceToken, success, null, null, null);
		}
		
		
		public IEnumerator UserRegist (string invitationCode, string loginToken, string userName, int cardNumber, int worldId, int directionId, string deviceName, string deviceToken, System.Action<FennoRo.RPC.UserRegistResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// LoginUserInfo at 0 and CampaignInfo at 1, the layout ForceLogin and
				// TakeOverUserRegist also read.
				ArrayList arguments = this.GetDummySuccess ("UserRegist");
				success (
					new UserRegistResponse {
						LoginUserInfo = ((LoginUserInfo)arguments[0]), 
						CampaignInfo = ((CampaignInfo)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetTakingOverWorld (string loginToken, int worldId, System.Action<FennoRo.RPC.GetTakingOverWorldResponse> success)
		{
			return this.GetTakingOverWorld (loginToken, worldId, success, null, null, null);
		}
		
		
		public IEnumerator GetTakingOverWorld (string loginToken, int worldId, System.Action<FennoRo.RPC.GetTakingOverWorldResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Four slots that alternate list and int: List<TakingOverWorldInfo>, int Cp,
				// List<TakingOverWorldItem>, int TakingOverCardNum. A null at index 1 or 3 throws
				// NullReferenceException when unboxed.
				ArrayList arguments = this.GetDummySuccess ("GetTakingOverWorld");
				success (
					new GetTakingOverWorldResponse {
						TakingOverWorld = ((List<TakingOverWorldInfo>)arguments[0]), 
						Cp = ((int)arguments[1]), 
						TakingOverItems = ((List<TakingOverWorldItem>)arguments[2]), 
						TakingOverCardNum = ((int)arguments[3])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetSubWorldCardCharacter (string loginToken, int subWorldId, System.Action<FennoRo.RPC.GetSubWorldCardCharacterResponse> success)
		{
			return this.GetSubWorldCardCharacter (loginToken, subWorldId, success, null, null, null);
		}
		
		
		public IEnumerator GetSubWorldCardCharacter (string loginToken, int subWorldId, System.Action<FennoRo.RPC.GetSubWorldCardCharacterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// The Card list at element 0 is returned for every subWorldId.
				ArrayList arguments = this.GetDummySuccess ("GetSubWorldCardCharacter");
				success (
					new GetSubWorldCardCharacterResponse {
						Card = ((List<CardCharacter>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		/// <summary>
		/// All request values, including the subWorldCards sequence reference, are forwarded
		/// unchanged.
		/// </summary>
		public IEnumerator TakeOverUserRegist (string loginToken, string userName, int worldId, int selectWorldId, int directionId, string deviceName, string deviceToken, System.Collections.Generic.IEnumerable<string> subWorldCards, System.Action<FennoRo.RPC.TakeOverUserRegistResponse> success)
		{
			return this.TakeOverUserRegist (loginToken, userName, worldId, selectWorldId, directionId, deviceName, deviceToken, subWorldCards, success, null, null, null);
		}
		
		
		public IEnumerator TakeOverUserRegist (string loginToken, string userName, int worldId, int selectWorldId, int directionId, string deviceName, string deviceToken, System.Collections.Generic.IEnumerable<string> subWorldCards, System.Action<FennoRo.RPC.TakeOverUserRegistResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Same two-slot layout as UserRegist, read from its own "TakeOverUserRegist"
				// entry.
				ArrayList arguments = this.GetDummySuccess ("TakeOverUserRegist");
				success (
					new TakeOverUserRegistResponse {
						LoginUserInfo = ((LoginUserInfo)arguments[0]), 
						CampaignInfo = ((CampaignInfo)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator DispatchUnit (int unitId, int moveType, int targetX, int targetY, System.Action<FennoRo.RPC.DispatchUnitResponse> success)
		{
			return this.DispatchUnit (unitId, moveType, targetX, targetY, success, null, null, null);
		}
		
		
		public IEnumerator DispatchUnit (int unitId, int moveType, int targetX, int targetY, System.Action<FennoRo.RPC.DispatchUnitResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// int ActionType at 0 and QueueBattle at 1. CancelQueueBattle reads the same
				// layout under its own name.
				ArrayList arguments = this.GetDummySuccess ("DispatchUnit");
				success (
					new DispatchUnitResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueBattle)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetUnitTroopStatus (int villageId, int targetX, int targetY, System.Action<FennoRo.RPC.GetUnitTroopStatusResponse> success)
		{
			return this.GetUnitTroopStatus (villageId, targetX, targetY, success, null, null, null);
		}
		
		
		public IEnumerator GetUnitTroopStatus (int villageId, int targetX, int targetY, System.Action<FennoRo.RPC.GetUnitTroopStatusResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Four slots: List<UnitTroopStatus>, int CanDispatchFlg, int CanReinforceFlg,
				// string TroopAllianceMemberMessage. The two flags are ints, so registering a
				// boxed bool there throws InvalidCastException.
				ArrayList arguments = this.GetDummySuccess ("GetUnitTroopStatus");
				success (
					new GetUnitTroopStatusResponse {
						UnitTroopStatus = ((List<UnitTroopStatus>)arguments[0]), 
						CanDispatchFlg = ((int)arguments[1]), 
						CanReinforceFlg = ((int)arguments[2]), 
						TroopAllianceMemberMessage = ((string)arguments[3])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator CancelQueueBattle (int queueId, System.Action<FennoRo.RPC.CancelQueueBattleResponse> success)
		{
			return this.CancelQueueBattle (queueId, success, null, null, null);
		}
		
		
		public IEnumerator CancelQueueBattle (int queueId, System.Action<FennoRo.RPC.CancelQueueBattleResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Same layout as DispatchUnit: int ActionType, then QueueBattle.
				ArrayList arguments = this.GetDummySuccess ("CancelQueueBattle");
				success (
					new CancelQueueBattleResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueBattle)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator TrainTroop (int cardId, int trainCount, System.Action<FennoRo.RPC.TrainTroopResponse> success)
		{
			return this.TrainTroop (cardId, trainCount, success, null, null, null);
		}
		
		
		public IEnumerator TrainTroop (int cardId, int trainCount, System.Action<FennoRo.RPC.TrainTroopResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// ActionType, then a QueueTroop. An object at index 1 that is not a QueueTroop
				// throws InvalidCastException.
				ArrayList arguments = this.GetDummySuccess ("TrainTroop");
				success (
					new TrainTroopResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueTroop)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator CancelTrainTroop (int queueId, System.Action<FennoRo.RPC.CancelTrainTroopResponse> success)
		{
			return this.CancelTrainTroop (queueId, success, null, null, null);
		}
		
		
		public IEnumerator CancelTrainTroop (int queueId, System.Action<FennoRo.RPC.CancelTrainTroopResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// ActionType, then ResourceStatus. CancelQueueFacility and CancelQueueTerritory
				// read the same layout.
				ArrayList arguments = this.GetDummySuccess ("CancelTrainTroop");
				success (
					new CancelTrainTroopResponse {
						ActionType = ((int)arguments[0]), 
						ResourceStatus = ((ResourceStatus)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetCardCharacter (System.Collections.Generic.IEnumerable<int?> cardId, int? deckType, System.Action<FennoRo.RPC.GetCardCharacterResponse> success)
		{
			return this.GetCardCharacter (cardId, deckType, success, null, null, null);
		}
		
		
		public IEnumerator GetCardCharacter (System.Collections.Generic.IEnumerable<int?> cardId, int? deckType, System.Action<FennoRo.RPC.GetCardCharacterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// The Card list at 0 is returned whole; cardId and deckType do not filter it.
				ArrayList arguments = this.GetDummySuccess ("GetCardCharacter");
				success (
					new GetCardCharacterResponse {
						Card = ((List<CardCharacter>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator SellCardCharacter (System.Collections.Generic.IEnumerable<int> cardId, System.Action<FennoRo.RPC.SellCardCharacterResponse> success)
		{
			return this.SellCardCharacter (cardId, success, null, null, null);
		}
		
		
		public IEnumerator SellCardCharacter (System.Collections.Generic.IEnumerable<int> cardId, System.Action<FennoRo.RPC.SellCardCharacterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// UserPoint at 0 and ResourceSet at 1.
				ArrayList arguments = this.GetDummySuccess ("SellCardCharacter");
				success (
					new SellCardCharacterResponse {
						UserPoint = ((UserPoint)arguments[0]), 
						Resource = ((ResourceSet)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ProtectCardCharacter (System.Collections.Generic.IEnumerable<int> cardId, bool protectFlg, System.Action<FennoRo.RPC.ProtectCardCharacterResponse> success)
		{
			return this.ProtectCardCharacter (cardId, protectFlg, success, null, null, null);
		}
		
		
		public IEnumerator ProtectCardCharacter (System.Collections.Generic.IEnumerable<int> cardId, bool protectFlg, System.Action<FennoRo.RPC.ProtectCardCharacterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// The response has no fields, so there is no lookup. Without an error, this
				// succeeds even if nothing was registered.
				success (
					new ProtectCardCharacterResponse {
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ReserveSkillStock (int cardId, int skillId, System.Action<FennoRo.RPC.ReserveSkillStockResponse> success)
		{
			return this.ReserveSkillStock (cardId, skillId, success, null, null, null);
		}
		
		
		public IEnumerator ReserveSkillStock (int cardId, int skillId, System.Action<FennoRo.RPC.ReserveSkillStockResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// UserPoint at 0 and List<CardCharacter> at 1.
				ArrayList arguments = this.GetDummySuccess ("ReserveSkillStock");
				success (
					new ReserveSkillStockResponse {
						UserPoint = ((UserPoint)arguments[0]), 
						Cards = ((List<CardCharacter>)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator UnionAddSkillStock (int cardId, int stockId, System.Action<FennoRo.RPC.UnionAddSkillStockResponse> success)
		{
			return this.UnionAddSkillStock (cardId, stockId, success, null, null, null);
		}
		
		
		public IEnumerator UnionAddSkillStock (int cardId, int stockId, System.Action<FennoRo.RPC.UnionAddSkillStockResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Cards list at element 0.
				ArrayList arguments = this.GetDummySuccess ("UnionAddSkillStock");
				success (
					new UnionAddSkillStockResponse {
						Cards = ((List<CardCharacter>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetSkillStock (System.Action<FennoRo.RPC.GetSkillStockResponse> success)
		{
			return this.GetSkillStock (success, null, null, null);
		}
		
		
		public IEnumerator GetSkillStock (System.Action<FennoRo.RPC.GetSkillStockResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// SkillStock list at element 0.
				ArrayList arguments = this.GetDummySuccess ("GetSkillStock");
				success (
					new GetSkillStockResponse {
						SkillStock = ((List<SkillStock>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator CheckSkillStock (int cardId, int skillId, System.Action<FennoRo.RPC.CheckSkillStockResponse> success)
		{
			return this.CheckSkillStock (cardId, skillId, success, null, null, null);
		}
		
		
		public IEnumerator CheckSkillStock (int cardId, int skillId, System.Action<FennoRo.RPC.CheckSkillStockResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Three slots: Skill, string WarningMessage, int StockQuantity. Of these, only
				// index 2 rejects null.
				ArrayList arguments = this.GetDummySuccess ("CheckSkillStock");
				success (
					new CheckSkillStockResponse {
						Skill = ((Skill)arguments[0]), 
						WarningMessage = ((string)arguments[1]), 
						StockQuantity = ((int)arguments[2])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator DeleteSkill (int skillId, int cardId, bool chargeFlg, System.Action<FennoRo.RPC.DeleteSkillResponse> success)
		{
			return this.DeleteSkill (skillId, cardId, chargeFlg, success, null, null, null);
		}
		
		
		public IEnumerator DeleteSkill (int skillId, int cardId, bool chargeFlg, System.Action<FennoRo.RPC.DeleteSkillResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Empty response with no lookup, so no registration is needed.
				success (
					new DeleteSkillResponse {
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator BuildFacility (int villageId, int panelId, int? facilityId, bool useCp, System.Action<FennoRo.RPC.BuildFacilityResponse> success)
		{
			return this.BuildFacility (villageId, panelId, facilityId, useCp, success, null, null, null);
		}
		
		
		public IEnumerator BuildFacility (int villageId, int panelId, int? facilityId, bool useCp, System.Action<FennoRo.RPC.BuildFacilityResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Four slots: int ActionType, QueueFacility, ResourceStatus, UserPoint. A list of
				// three throws ArgumentOutOfRangeException when index 3 is read. The first three
				// casts have already run by then, but success has not been called.
				ArrayList arguments = this.GetDummySuccess ("BuildFacility");
				success (
					new BuildFacilityResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueFacility)arguments[1]), 
						ResourceStatus = ((ResourceStatus)arguments[2]), 
						UserPoint = ((UserPoint)arguments[3])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator RemoveFacility (int villageId, int panelId, System.Action<FennoRo.RPC.RemoveFacilityResponse> success)
		{
			return this.RemoveFacility (villageId, panelId, success, null, null, null);
		}
		
		
		public IEnumerator RemoveFacility (int villageId, int panelId, System.Action<FennoRo.RPC.RemoveFacilityResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// ActionType and QueueFacility, the first two slots of the BuildFacility layout.
				ArrayList arguments = this.GetDummySuccess ("RemoveFacility");
				success (
					new RemoveFacilityResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueFacility)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator CancelQueueFacility (int queueId, System.Action<FennoRo.RPC.CancelQueueFacilityResponse> success)
		{
			return this.CancelQueueFacility (queueId, success, null, null, null);
		}
		
		
		public IEnumerator CancelQueueFacility (int queueId, System.Action<FennoRo.RPC.CancelQueueFacilityResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// ActionType at 0 and ResourceStatus at 1.
				ArrayList arguments = this.GetDummySuccess ("CancelQueueFacility");
				success (
					new CancelQueueFacilityResponse {
						ActionType = ((int)arguments[0]), 
						ResourceStatus = ((ResourceStatus)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ReturnTroopsNow (int queueId, System.Action<FennoRo.RPC.ReturnTroopsNowResponse> success)
		{
			return this.ReturnTroopsNow (queueId, success, null, null, null);
		}
		
		
		public IEnumerator ReturnTroopsNow (int queueId, System.Action<FennoRo.RPC.ReturnTroopsNowResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Unit at 0 and UserPoint at 1.
				ArrayList arguments = this.GetDummySuccess ("ReturnTroopsNow");
				success (
					new ReturnTroopsNowResponse {
						Unit = ((Unit)arguments[0]), 
						UserPoint = ((UserPoint)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator FinishConstructionNow (int villageId, System.Action<FennoRo.RPC.FinishConstructionNowResponse> success)
		{
			return this.FinishConstructionNow (villageId, success, null, null, null);
		}
		
		
		public IEnumerator FinishConstructionNow (int villageId, System.Action<FennoRo.RPC.FinishConstructionNowResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Only LoginUserInfo at element 0.
				ArrayList arguments = this.GetDummySuccess ("FinishConstructionNow");
				success (
					new FinishConstructionNowResponse {
						LoginUserInfo = ((LoginUserInfo)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator CheckNewInfo (System.Action<FennoRo.RPC.CheckNewInfoResponse> success)
		{
			return this.CheckNewInfo (success, null, null, null);
		}
		
		
		public IEnumerator CheckNewInfo (System.Action<FennoRo.RPC.CheckNewInfoResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Five slots in order: NewInfoNotification, ResourceStatus, UserPoint,
				// AllianceConquerCounts, List<QueueBattle>. DungeonQueues comes last, at index 4.
				ArrayList arguments = this.GetDummySuccess ("CheckNewInfo");
				success (
					new CheckNewInfoResponse {
						Notification = ((NewInfoNotification)arguments[0]), 
						ResourceStatus = ((ResourceStatus)arguments[1]), 
						UserPoint = ((UserPoint)arguments[2]), 
						AllianceConquerInfo = ((AllianceConquerCounts)arguments[3]), 
						DungeonQueues = ((List<QueueBattle>)arguments[4])
					}
				);
			}
			yield return null;
		}
		
		
		/// <summary>
		/// messageIdC is forwarded; the long form does not use it to pick the returned id.
		/// </summary>
		public IEnumerator CheckOneLineMessage (int? messageIdC, System.Action<FennoRo.RPC.CheckOneLineMessageResponse> success)
		{
			return this.CheckOneLineMessage (messageIdC, success, null, null, null);
		}
		
		
		public IEnumerator CheckOneLineMessage (int? messageIdC, System.Action<FennoRo.RPC.CheckOneLineMessageResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// MessageIdS is read as int?, so null at index 0 gives a null id. ReloadTime at
				// index 1 must be a boxed int.
				ArrayList arguments = this.GetDummySuccess ("CheckOneLineMessage");
				success (
					new CheckOneLineMessageResponse {
						MessageIdS = ((int?)arguments[0]), 
						ReloadTime = ((int)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetOneLineMessages (int? latestMessageId, int messageCount, System.Action<FennoRo.RPC.GetOneLineMessagesResponse> success)
		{
			return this.GetOneLineMessages (latestMessageId, messageCount, success, null, null, null);
		}
		
		
		public IEnumerator GetOneLineMessages (int? latestMessageId, int messageCount, System.Action<FennoRo.RPC.GetOneLineMessagesResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Messages list at 0 and int ReloadTime at 1. latestMessageId and messageCount do
				// not trim the list, so messageCount 5 with ten registered messages still returns
				// all ten.
				ArrayList arguments = this.GetDummySuccess ("GetOneLineMessages");
				success (
					new GetOneLineMessagesResponse {
						Messages = ((List<OneLineMessage>)arguments[0]), 
						ReloadTime = ((int)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetUserPrefs (System.Action<FennoRo.RPC.GetUserPrefsResponse> success)
		{
			return this.GetUserPrefs (success, null, null, null);
		}
		
		
		public IEnumerator GetUserPrefs (System.Action<FennoRo.RPC.GetUserPrefsResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Data string at 0. It does not reflect what SetUserPrefs was given, since
				// SetUserPrefs stores nothing.
				ArrayList arguments = this.GetDummySuccess ("GetUserPrefs");
				success (
					new GetUserPrefsResponse {
						Data = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator SetUserPrefs (string data, bool? partialUpdate, System.Action<FennoRo.RPC.SetUserPrefsResponse> success)
		{
			return this.SetUserPrefs (data, partialUpdate, success, null, null, null);
		}
		
		
		public IEnumerator SetUserPrefs (string data, bool? partialUpdate, System.Action<FennoRo.RPC.SetUserPrefsResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Empty response with no lookup.
				success (
					new SetUserPrefsResponse {
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetMap (int mapX, int mapY, int? sideLength, System.Action<FennoRo.RPC.GetMapResponse> success)
		{
			return this.GetMap (mapX, mapY, sideLength, success, null, null, null);
		}
		
		
		public IEnumerator GetMap (int mapX, int mapY, int? sideLength, System.Action<FennoRo.RPC.GetMapResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// MapTile list at 0, the same for any mapX, mapY and sideLength.
				ArrayList arguments = this.GetDummySuccess ("GetMap");
				success (
					new GetMapResponse {
						MapTile = ((List<MapTile>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetMapOutline (int ix, int iy, System.Action<FennoRo.RPC.GetMapOutlineResponse> success)
		{
			return this.GetMapOutline (ix, iy, success, null, null, null);
		}
		
		
		public IEnumerator GetMapOutline (int ix, int iy, System.Action<FennoRo.RPC.GetMapOutlineResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// MapTileInfoId string at element 0.
				ArrayList arguments = this.GetDummySuccess ("GetMapOutline");
				success (
					new GetMapOutlineResponse {
						MapTileInfoId = ((string)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator SetBookmarkMap (int mapX, int mapY, string bookmarkMapName, int? bookmarkMapId, System.Action<FennoRo.RPC.SetBookmarkMapResponse> success)
		{
			return this.SetBookmarkMap (mapX, mapY, bookmarkMapName, bookmarkMapId, success, null, null, null);
		}
		
		
		public IEnumerator SetBookmarkMap (int mapX, int mapY, string bookmarkMapName, int? bookmarkMapId, System.Action<FennoRo.RPC.SetBookmarkMapResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// A single BookmarkMap at 0. GetBookmarkMap reads a List<BookmarkMap> under its
				// own name, so a bookmark set here appears there only if registered there.
				ArrayList arguments = this.GetDummySuccess ("SetBookmarkMap");
				success (
					new SetBookmarkMapResponse {
						BookmarkMap = ((BookmarkMap)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetBookmarkMap (int? bookmarkMapId, System.Action<FennoRo.RPC.GetBookmarkMapResponse> success)
		{
			return this.GetBookmarkMap (bookmarkMapId, success, null, null, null);
		}
		
		
		public IEnumerator GetBookmarkMap (int? bookmarkMapId, System.Action<FennoRo.RPC.GetBookmarkMapResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<BookmarkMap> at 0 for any bookmarkMapId, including null.
				ArrayList arguments = this.GetDummySuccess ("GetBookmarkMap");
				success (
					new GetBookmarkMapResponse {
						BookmarkMap = ((List<BookmarkMap>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator DeleteBookmarkMap (int bookmarkMapId, System.Action<FennoRo.RPC.DeleteBookmarkMapResponse> success)
		{
			return this.DeleteBookmarkMap (bookmarkMapId, success, null, null, null);
		}
		
		
		public IEnumerator DeleteBookmarkMap (int bookmarkMapId, System.Action<FennoRo.RPC.DeleteBookmarkMapResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// BookmarkMapId comes from element 0 as a boxed int, not from the argument.
				// Deleting id 7 returns whatever id was registered.
				ArrayList arguments = this.GetDummySuccess ("DeleteBookmarkMap");
				success (
					new DeleteBookmarkMapResponse {
						BookmarkMapId = ((int)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		/// <summary>
		/// Both id sequences are forwarded as given.
		/// </summary>
		public IEnumerator GetDelayQueue (System.Collections.Generic.IEnumerable<int?> cityQueueId, System.Collections.Generic.IEnumerable<int?> battleQueueId, System.Action<FennoRo.RPC.GetDelayQueueResponse> success)
		{
			return this.GetDelayQueue (cityQueueId, battleQueueId, success, null, null, null);
		}
		
		
		public IEnumerator GetDelayQueue (System.Collections.Generic.IEnumerable<int?> cityQueueId, System.Collections.Generic.IEnumerable<int?> battleQueueId, System.Action<FennoRo.RPC.GetDelayQueueResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<DelayQueue> at 0 and a nullable ReloadTime at 1. Null at index 1 gives no
				// reload time, while a boxed int gives that value.
				ArrayList arguments = this.GetDummySuccess ("GetDelayQueue");
				success (
					new GetDelayQueueResponse {
						Queue = ((List<DelayQueue>)arguments[0]), 
						ReloadTime = ((int?)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator UnionLevelUp (int baseCardId, System.Collections.Generic.IEnumerable<int> materialCardId, bool chargeFlg, System.Action<FennoRo.RPC.UnionLevelUpResponse> success)
		{
			return this.UnionLevelUp (baseCardId, materialCardId, chargeFlg, success, null, null, null);
		}
		
		
		public IEnumerator UnionLevelUp (int baseCardId, System.Collections.Generic.IEnumerable<int> materialCardId, bool chargeFlg, System.Action<FennoRo.RPC.UnionLevelUpResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Five slots: CardCharacter, int ResultType, string HelpMessage, int
				// AllianceLevel, ResourceSet.
				ArrayList arguments = this.GetDummySuccess ("UnionLevelUp");
				success (
					new UnionLevelUpResponse {
						Card = ((CardCharacter)arguments[0]), 
						ResultType = ((int)arguments[1]), 
						HelpMessage = ((string)arguments[2]), 
						AllianceLevel = ((int)arguments[3]), 
						Resource = ((ResourceSet)arguments[4])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator UnionAddSkill (int skillId, int baseCardId, int materialCardId, bool chargeFlg, System.Action<FennoRo.RPC.UnionAddSkillResponse> success)
		{
			return this.UnionAddSkill (skillId, baseCardId, materialCardId, chargeFlg, success, null, null, null);
		}
		
		
		public IEnumerator UnionAddSkill (int skillId, int baseCardId, int materialCardId, bool chargeFlg, System.Action<FennoRo.RPC.UnionAddSkillResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Like UnionLevelUp without AllianceLevel, so ResourceSet moves from index 4 to 3.
				// Reusing a UnionLevelUp list here puts an int where ResourceSet is read, which
				// throws InvalidCastException.
				ArrayList arguments = this.GetDummySuccess ("UnionAddSkill");
				success (
					new UnionAddSkillResponse {
						Card = ((CardCharacter)arguments[0]), 
						ResultType = ((int)arguments[1]), 
						HelpMessage = ((string)arguments[2]), 
						Resource = ((ResourceSet)arguments[3])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetOddsAddSkill (int baseCardId, int materialCardId, System.Action<FennoRo.RPC.GetOddsAddSkillResponse> success)
		{
			return this.GetOddsAddSkill (baseCardId, materialCardId, success, null, null, null);
		}
		
		
		public IEnumerator GetOddsAddSkill (int baseCardId, int materialCardId, System.Action<FennoRo.RPC.GetOddsAddSkillResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<AddSkill> at element 0.
				ArrayList arguments = this.GetDummySuccess ("GetOddsAddSkill");
				success (
					new GetOddsAddSkillResponse {
						Skill = ((List<AddSkill>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator SetUnitCardCharacter (int villageId, int unitId, System.Collections.Generic.IEnumerable<int?> cardId, System.Action<FennoRo.RPC.SetUnitCardCharacterResponse> success)
		{
			return this.SetUnitCardCharacter (villageId, unitId, cardId, success, null, null, null);
		}
		
		
		public IEnumerator SetUnitCardCharacter (int villageId, int unitId, System.Collections.Generic.IEnumerable<int?> cardId, System.Action<FennoRo.RPC.SetUnitCardCharacterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Card list at element 0.
				ArrayList arguments = this.GetDummySuccess ("SetUnitCardCharacter");
				success (
					new SetUnitCardCharacterResponse {
						Card = ((List<CardCharacter>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator TerritoryToVillage (int villageId, System.Action<FennoRo.RPC.TerritoryToVillageResponse> success)
		{
			return this.TerritoryToVillage (villageId, success, null, null, null);
		}
		
		
		public IEnumerator TerritoryToVillage (int villageId, System.Action<FennoRo.RPC.TerritoryToVillageResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// int ActionType, then QueueTerritory. LevelUpTerritory, RemoveTerritory and
				// VillageToTerritory read the same layout under their own names.
				ArrayList arguments = this.GetDummySuccess ("TerritoryToVillage");
				success (
					new TerritoryToVillageResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueTerritory)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator LevelUpTerritory (int villageId, System.Action<FennoRo.RPC.LevelUpTerritoryResponse> success)
		{
			return this.LevelUpTerritory (villageId, success, null, null, null);
		}
		
		
		public IEnumerator LevelUpTerritory (int villageId, System.Action<FennoRo.RPC.LevelUpTerritoryResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// ActionType at 0 and QueueTerritory at 1.
				ArrayList arguments = this.GetDummySuccess ("LevelUpTerritory");
				success (
					new LevelUpTerritoryResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueTerritory)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator RemoveTerritory (int villageId, System.Action<FennoRo.RPC.RemoveTerritoryResponse> success)
		{
			return this.RemoveTerritory (villageId, success, null, null, null);
		}
		
		
		public IEnumerator RemoveTerritory (int villageId, System.Action<FennoRo.RPC.RemoveTerritoryResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// ActionType at 0 and QueueTerritory at 1.
				ArrayList arguments = this.GetDummySuccess ("RemoveTerritory");
				success (
					new RemoveTerritoryResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueTerritory)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator VillageToTerritory (int villageId, System.Action<FennoRo.RPC.VillageToTerritoryResponse> success)
		{
			return this.VillageToTerritory (villageId, success, null, null, null);
		}
		
		
		public IEnumerator VillageToTerritory (int villageId, System.Action<FennoRo.RPC.VillageToTerritoryResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// ActionType at 0 and QueueTerritory at 1.
				ArrayList arguments = this.GetDummySuccess ("VillageToTerritory");
				success (
					new VillageToTerritoryResponse {
						ActionType = ((int)arguments[0]), 
						Queue = ((QueueTerritory)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator CancelQueueTerritory (int villageId, System.Action<FennoRo.RPC.CancelQueueTerritoryResponse> success)
		{
			return this.CancelQueueTerritory (villageId, success, null, null, null);
		}
		
		
		public IEnumerator CancelQueueTerritory (int villageId, System.Action<FennoRo.RPC.CancelQueueTerritoryResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// ActionType and ResourceStatus; the villageId argument does not pick the data.
				ArrayList arguments = this.GetDummySuccess ("CancelQueueTerritory");
				success (
					new CancelQueueTerritoryResponse {
						ActionType = ((int)arguments[0]), 
						ResourceStatus = ((ResourceStatus)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetDungeon (System.Action<FennoRo.RPC.GetDungeonResponse> success)
		{
			return this.GetDungeon (success, null, null, null);
		}
		
		
		public IEnumerator GetDungeon (System.Action<FennoRo.RPC.GetDungeonResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Six slots: List<Dungeon>, int HuntingUnitMaxNum, int HuntingUnitNum, string
				// Message, List<DungeonReport>, List<QueueBattle>. The two counts are passed on as
				// registered, so a test can give HuntingUnitNum 5 with HuntingUnitMaxNum 3.
				ArrayList arguments = this.GetDummySuccess ("GetDungeon");
				success (
					new GetDungeonResponse {
						Dungeon = ((List<Dungeon>)arguments[0]), 
						HuntingUnitMaxNum = ((int)arguments[1]), 
						HuntingUnitNum = ((int)arguments[2]), 
						Message = ((string)arguments[3]), 
						Results = ((List<DungeonReport>)arguments[4]), 
						DungeonQueues = ((List<QueueBattle>)arguments[5])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator SeeDungeonReport (int dungeonReportId, System.Action<FennoRo.RPC.SeeDungeonReportResponse> success)
		{
			return this.SeeDungeonReport (dungeonReportId, success, null, null, null);
		}
		
		
		public IEnumerator SeeDungeonReport (int dungeonReportId, System.Action<FennoRo.RPC.SeeDungeonReportResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Empty response with no lookup.
				success (
					new SeeDungeonReportResponse {
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator HuntDungeon (int dungeonId, int unitId, int huntTimeId, System.Action<FennoRo.RPC.HuntDungeonResponse> success)
		{
			return this.HuntDungeon (dungeonId, unitId, huntTimeId, success, null, null, null);
		}
		
		
		public IEnumerator HuntDungeon (int dungeonId, int unitId, int huntTimeId, System.Action<FennoRo.RPC.HuntDungeonResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// The QueueBattle at element 0 becomes DungeonQueue.
				ArrayList arguments = this.GetDummySuccess ("HuntDungeon");
				success (
					new HuntDungeonResponse {
						DungeonQueue = ((QueueBattle)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ReduceTimeDungeonHunt (System.Action<FennoRo.RPC.ReduceTimeDungeonHuntResponse> success)
		{
			return this.ReduceTimeDungeonHunt (success, null, null, null);
		}
		
		
		public IEnumerator ReduceTimeDungeonHunt (System.Action<FennoRo.RPC.ReduceTimeDungeonHuntResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<QueueBattle> at 0 and UserPoint at 1.
				ArrayList arguments = this.GetDummySuccess ("ReduceTimeDungeonHunt");
				success (
					new ReduceTimeDungeonHuntResponse {
						DungeonQueues = ((List<QueueBattle>)arguments[0]), 
						UserPoint = ((UserPoint)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetDuel (System.Action<FennoRo.RPC.GetDuelResponse> success)
		{
			return this.GetDuel (success, null, null, null);
		}
		
		
		public IEnumerator GetDuel (System.Action<FennoRo.RPC.GetDuelResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// The largest layout, twenty slots at indexes 0 to 19. These unboxed values must
				// not be null: Grade, Point and Rank at 0 to 2, RecordWin and RecordLose at 6 and
				// 7, the bools at 10, 11 and 19, and MaxCost at 15. RewardGrade at 3 and MaxRarity
				// at 16 are int? and accept null. A list of nineteen elements throws
				// ArgumentOutOfRangeException at index 19.
				ArrayList arguments = this.GetDummySuccess ("GetDuel");
				success (
					new GetDuelResponse {
						Grade = ((int)arguments[0]), 
						Point = ((int)arguments[1]), 
						Rank = ((int)arguments[2]), 
						RewardGrade = ((int?)arguments[3]), 
						Reward = ((List<RewardItem>)arguments[4]), 
						Message = ((string)arguments[5]), 
						RecordWin = ((int)arguments[6]), 
						RecordLose = ((int)arguments[7]), 
						NextDuelTime = ((string)arguments[8]), 
						CardId = ((System.Collections.Generic.List<int?>)arguments[9]), 
						CanEntry = ((bool)arguments[10]), 
						LeagueDuelVisible = ((bool)arguments[11]), 
						LeagueDuel = ((LeagueDuel)arguments[12]), 
						PermitDissolveTime = ((string)arguments[13]), 
						LimitDissolveTime = ((string)arguments[14]), 
						MaxCost = ((int)arguments[15]), 
						MaxRarity = ((int?)arguments[16]), 
						NotificationMessage = ((System.Collections.Generic.List<string>)arguments[17]), 
						DuelReport = ((List<DuelReport>)arguments[18]), 
						IsLimitedtimeDuelNoticePageConfirmed = ((bool)arguments[19])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator RegisterDuel (System.Collections.Generic.IEnumerable<int?> cardId, System.Action<FennoRo.RPC.RegisterDuelResponse> success)
		{
			return this.RegisterDuel (cardId, success, null, null, null);
		}
		
		
		public IEnumerator RegisterDuel (System.Collections.Generic.IEnumerable<int?> cardId, System.Action<FennoRo.RPC.RegisterDuelResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// string Message at 0 and bool Registered at 1.
				ArrayList arguments = this.GetDummySuccess ("RegisterDuel");
				success (
					new RegisterDuelResponse {
						Message = ((string)arguments[0]), 
						Registered = ((bool)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator DissolveDuel (System.Action<FennoRo.RPC.DissolveDuelResponse> success)
		{
			return this.DissolveDuel (success, null, null, null);
		}
		
		
		public IEnumerator DissolveDuel (System.Action<FennoRo.RPC.DissolveDuelResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Empty response with no lookup.
				success (
					new DissolveDuelResponse {
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator AcquireReward (System.Collections.Generic.IEnumerable<int> duelId, System.Action<FennoRo.RPC.AcquireRewardResponse> success)
		{
			return this.AcquireReward (duelId, success, null, null, null);
		}
		
		
		public IEnumerator AcquireReward (System.Collections.Generic.IEnumerable<int> duelId, System.Action<FennoRo.RPC.AcquireRewardResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Empty response with no lookup, for any duelId sequence.
				success (
					new AcquireRewardResponse {
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator SaveReceipt (string appleReceipt, System.Action<FennoRo.RPC.SaveReceiptResponse> success)
		{
			return this.SaveReceipt (appleReceipt, success, null, null, null);
		}
		
		
		public IEnumerator SaveReceipt (string appleReceipt, System.Action<FennoRo.RPC.SaveReceiptResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// int SaveState, then the two strings CompletedUserName and CompletedWorldName.
				ArrayList arguments = this.GetDummySuccess ("SaveReceipt");
				success (
					new SaveReceiptResponse {
						SaveState = ((int)arguments[0]), 
						CompletedUserName = ((string)arguments[1]), 
						CompletedWorldName = ((string)arguments[2])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ChargeCP (string appleReceipt, System.Action<FennoRo.RPC.ChargeCPResponse> success)
		{
			return this.ChargeCP (appleReceipt, success, null, null, null);
		}
		
		
		public IEnumerator ChargeCP (string appleReceipt, System.Action<FennoRo.RPC.ChargeCPResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// UserPoint at element 0.
				ArrayList arguments = this.GetDummySuccess ("ChargeCP");
				success (
					new ChargeCPResponse {
						UserPoint = ((UserPoint)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator TransferOfferReward (string firstOwnerId, int worldId, System.Action<FennoRo.RPC.TransferOfferRewardResponse> success)
		{
			return this.TransferOfferReward (firstOwnerId, worldId, success, null, null, null);
		}
		
		
		public IEnumerator TransferOfferReward (string firstOwnerId, int worldId, System.Action<FennoRo.RPC.TransferOfferRewardResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// UserPoint at element 0.
				ArrayList arguments = this.GetDummySuccess ("TransferOfferReward");
				success (
					new TransferOfferRewardResponse {
						UserPoint = ((UserPoint)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator PurchaseUpDeckCost (int upDeckCostIndex, int chargeItemId, System.Action<FennoRo.RPC.PurchaseUpDeckCostResponse> success)
		{
			return this.PurchaseUpDeckCost (upDeckCostIndex, chargeItemId, success, null, null, null);
		}
		
		
		public IEnumerator PurchaseUpDeckCost (int upDeckCostIndex, int chargeItemId, System.Action<FennoRo.RPC.PurchaseUpDeckCostResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// string Message at 0 and LoginUserInfo at 1, the same layout PurchaseChargeItem
				// reads.
				ArrayList arguments = this.GetDummySuccess ("PurchaseUpDeckCost");
				success (
					new PurchaseUpDeckCostResponse {
						Message = ((string)arguments[0]), 
						LoginUserInfo = ((LoginUserInfo)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator PurchaseChargeItem (int chargeItemId, System.Action<FennoRo.RPC.PurchaseChargeItemResponse> success)
		{
			return this.PurchaseChargeItem (chargeItemId, success, null, null, null);
		}
		
		
		public IEnumerator PurchaseChargeItem (int chargeItemId, System.Action<FennoRo.RPC.PurchaseChargeItemResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// string Message at 0 and LoginUserInfo at 1.
				ArrayList arguments = this.GetDummySuccess ("PurchaseChargeItem");
				success (
					new PurchaseChargeItemResponse {
						Message = ((string)arguments[0]), 
						LoginUserInfo = ((LoginUserInfo)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator ChargeCpForGooglePlay (System.Collections.Generic.IEnumerable<string> signedData, System.Collections.Generic.IEnumerable<string> signature, System.Action<FennoRo.RPC.ChargeCpForGooglePlayResponse> success)
		{
			return this.ChargeCpForGooglePlay (signedData, signature, success, null, null, null);
		}
		
		
		public IEnumerator ChargeCpForGooglePlay (System.Collections.Generic.IEnumerable<string> signedData, System.Collections.Generic.IEnumerable<string> signature, System.Action<FennoRo.RPC.ChargeCpForGooglePlayResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// UserPoint, List<string> SignedData, bool IsCharge. SignedData is the registered
				// list, not the signedData argument.
				ArrayList arguments = this.GetDummySuccess ("ChargeCpForGooglePlay");
				success (
					new ChargeCpForGooglePlayResponse {
						UserPoint = ((UserPoint)arguments[0]), 
						SignedData = ((System.Collections.Generic.List<string>)arguments[1]), 
						IsCharge = ((bool)arguments[2])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator DrawLot (int lotType, int? sellCardId, System.Action<FennoRo.RPC.DrawLotResponse> success)
		{
			return this.DrawLot (lotType, sellCardId, success, null, null, null);
		}
		
		
		public IEnumerator DrawLot (int lotType, int? sellCardId, System.Action<FennoRo.RPC.DrawLotResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// UserPoint at 0 and CardCharacter at 1. Every draw returns the same registered
				// card.
				ArrayList arguments = this.GetDummySuccess ("DrawLot");
				success (
					new DrawLotResponse {
						UserPoint = ((UserPoint)arguments[0]), 
						Card = ((CardCharacter)arguments[1])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetPushNotificationSetting (System.Action<FennoRo.RPC.GetPushNotificationSettingResponse> success)
		{
			return this.GetPushNotificationSetting (success, null, null, null);
		}
		
		
		public IEnumerator GetPushNotificationSetting (System.Action<FennoRo.RPC.GetPushNotificationSettingResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<PushNotification> at 0. SetPushNotificationSetting does not change it.
				ArrayList arguments = this.GetDummySuccess ("GetPushNotificationSetting");
				success (
					new GetPushNotificationSettingResponse {
						PushNotification = ((List<PushNotification>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator SetPushNotificationSetting (System.Collections.Generic.IEnumerable<FennoRo.RPC.PushNotification> pushNotification, System.Action<FennoRo.RPC.SetPushNotificationSettingResponse> success)
		{
			return this.SetPushNotificationSetting (pushNotification, success, null, null, null);
		}
		
		
		public IEnumerator SetPushNotificationSetting (System.Collections.Generic.IEnumerable<FennoRo.RPC.PushNotification> pushNotification, System.Action<FennoRo.RPC.SetPushNotificationSettingResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Empty response with no lookup.
				success (
					new SetPushNotificationSettingResponse {
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator Synchronize (System.Action<FennoRo.RPC.SynchronizeResponse> success)
		{
			return this.Synchronize (success, null, null, null);
		}
		
		
		public IEnumerator Synchronize (System.Action<FennoRo.RPC.SynchronizeResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// LoginUserInfo at element 0.
				ArrayList arguments = this.GetDummySuccess ("Synchronize");
				success (
					new SynchronizeResponse {
						LoginUserInfo = ((LoginUserInfo)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetResourceInfo (string version, string target, string language, System.Action<FennoRo.RPC.GetResourceInfoResponse> success)
		{
			return this.GetResourceInfo (version, target, language, success, null, null, null);
		}
		
		
		public IEnumerator GetResourceInfo (string version, string target, string language, System.Action<FennoRo.RPC.GetResourceInfoResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<ResourceInfo> at 0 for any version, target and language.
				ArrayList arguments = this.GetDummySuccess ("GetResourceInfo");
				success (
					new GetResourceInfoResponse {
						ResourceInfo = ((List<ResourceInfo>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetCardCharacterMaster (int? cardNumber, System.Action<FennoRo.RPC.GetCardCharacterMasterResponse> success)
		{
			return this.GetCardCharacterMaster (cardNumber, success, null, null, null);
		}
		
		
		public IEnumerator GetCardCharacterMaster (int? cardNumber, System.Action<FennoRo.RPC.GetCardCharacterMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<CardCharacterMaster> at 0, whatever cardNumber is.
				ArrayList arguments = this.GetDummySuccess ("GetCardCharacterMaster");
				success (
					new GetCardCharacterMasterResponse {
						CardCharacterMst = ((List<FennoRo.RPC.CardCharacterMaster>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetCardAbilityMaster (System.Action<FennoRo.RPC.GetCardAbilityMasterResponse> success)
		{
			return this.GetCardAbilityMaster (success, null, null, null);
		}
		
		
		public IEnumerator GetCardAbilityMaster (System.Action<FennoRo.RPC.GetCardAbilityMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<CardAbilityMaster> at element 0.
				ArrayList arguments = this.GetDummySuccess ("GetCardAbilityMaster");
				success (
					new GetCardAbilityMasterResponse {
						CardAbilityMst = ((List<FennoRo.RPC.CardAbilityMaster>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetFacilityMaster (int? facilityId, System.Action<FennoRo.RPC.GetFacilityMasterResponse> success)
		{
			return this.GetFacilityMaster (facilityId, success, null, null, null);
		}
		
		
		public IEnumerator GetFacilityMaster (int? facilityId, System.Action<FennoRo.RPC.GetFacilityMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<FacilityMaster> at 0, whatever facilityId is.
				ArrayList arguments = this.GetDummySuccess ("GetFacilityMaster");
				success (
					new GetFacilityMasterResponse {
						FacilityMst = ((List<FennoRo.RPC.FacilityMaster>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetSkillMaster (int? skillId, System.Action<FennoRo.RPC.GetSkillMasterResponse> success)
		{
			return this.GetSkillMaster (skillId, success, null, null, null);
		}
		
		
		public IEnumerator GetSkillMaster (int? skillId, System.Action<FennoRo.RPC.GetSkillMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<SkillMaster> at 0, whatever skillId is.
				ArrayList arguments = this.GetDummySuccess ("GetSkillMaster");
				success (
					new GetSkillMasterResponse {
						SkillMst = ((List<FennoRo.RPC.SkillMaster>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetMapTileMaster (System.Action<FennoRo.RPC.GetMapTileMasterResponse> success)
		{
			return this.GetMapTileMaster (success, null, null, null);
		}
		
		
		public IEnumerator GetMapTileMaster (System.Action<FennoRo.RPC.GetMapTileMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<MapTileMaster> at element 0.
				ArrayList arguments = this.GetDummySuccess ("GetMapTileMaster");
				success (
					new GetMapTileMasterResponse {
						MapTileMst = ((List<FennoRo.RPC.MapTileMaster>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetChargeItemMaster (System.Action<FennoRo.RPC.GetChargeItemMasterResponse> success)
		{
			return this.GetChargeItemMaster (success, null, null, null);
		}
		
		
		public IEnumerator GetChargeItemMaster (System.Action<FennoRo.RPC.GetChargeItemMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<ChargeItemMaster> at element 0.
				ArrayList arguments = this.GetDummySuccess ("GetChargeItemMaster");
				success (
					new GetChargeItemMasterResponse {
						ChargeItemMst = ((List<FennoRo.RPC.ChargeItemMaster>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetSmallMasters (System.Action<FennoRo.RPC.GetSmallMastersResponse> success)
		{
			return this.GetSmallMasters (success, null, null, null);
		}
		
		
		public IEnumerator GetSmallMasters (System.Action<FennoRo.RPC.GetSmallMastersResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// A single SmallMasters object at 0, not a list.
				ArrayList arguments = this.GetDummySuccess ("GetSmallMasters");
				success (
					new GetSmallMastersResponse {
						SmallMasters = ((FennoRo.RPC.SmallMasters)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetCpProductMaster (string deviceName, bool? androldBillingApiV3, System.Action<FennoRo.RPC.GetCpProductMasterResponse> success)
		{
			return this.GetCpProductMaster (deviceName, androldBillingApiV3, success, null, null, null);
		}
		
		
		public IEnumerator GetCpProductMaster (string deviceName, bool? androldBillingApiV3, System.Action<FennoRo.RPC.GetCpProductMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// Four slots: a bool? at 0 that accepts null, List<CpProductMaster>,
				// CampaignMessage, MaintenanceMessage.
				ArrayList arguments = this.GetDummySuccess ("GetCpProductMaster");
				success (
					new GetCpProductMasterResponse {
						SollerenSmartictUnregistered = ((bool?)arguments[0]), 
						CpProductMst = ((List<FennoRo.RPC.CpProductMaster>)arguments[1]), 
						CampaignMessage = ((string)arguments[2]), 
						MaintenanceMessage = ((string)arguments[3])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetLotCardMaster (int lotType, System.Action<FennoRo.RPC.GetLotCardMasterResponse> success)
		{
			return this.GetLotCardMaster (lotType, success, null, null, null);
		}
		
		
		public IEnumerator GetLotCardMaster (int lotType, System.Action<FennoRo.RPC.GetLotCardMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<LotCardMaster> at 0, whatever lotType is.
				ArrayList arguments = this.GetDummySuccess ("GetLotCardMaster");
				success (
					new GetLotCardMasterResponse {
						LotCardMst = ((List<FennoRo.RPC.LotCardMaster>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		public IEnumerator GetUnitUnlockMaster (System.Action<FennoRo.RPC.GetUnitUnlockMasterResponse> success)
		{
			return this.GetUnitUnlockMaster (success, null, null, null);
		}
		
		
		public IEnumerator GetUnitUnlockMaster (System.Action<FennoRo.RPC.GetUnitUnlockMasterResponse> success, FennoRo.RPC.RpcoderErrorHandler error, System.Action throwIfCancelRequested, System.Action<float> reportProgress)
		{
			if (!this.HandleError (error)) {
				// List<UnitUnlockMaster> at element 0.
				ArrayList arguments = this.GetDummySuccess ("GetUnitUnlockMaster");
				success (
					new GetUnitUnlockMasterResponse {
						UnitUnlockMaster = ((List<UnitUnlockMaster>)arguments[0])
					}
				);
			}
			yield return null;
		}
		
		
		/// <summary>
		/// Reports the stored error and tells the caller whether to skip its success path. A
		/// per-call handler takes priority over the ErrorHandler property. With an error set,
		/// GetMap(1, 2, null, onSuccess, h, null, null) invokes h and not ErrorHandler, while
		/// GetMap(1, 2, null, onSuccess) invokes ErrorHandler. With no error set, it returns false
		/// and calls nothing.
		/// </summary>
		bool HandleError (RpcoderErrorHandler errorHandler) {
			if (this.IsError) {
				if (errorHandler != null) {
					// Passes the three stored error fields. The error itself stays set, so the
					// next call reports it again.
					errorHandler(this.error.ErrorType, this.error.Message, this.error.TargetScene);
				} else {
					// Reached by every short overload, since each passes a null handler.
					// ErrorHandler must be assigned here, or invoking it throws
					// NullReferenceException.
					this.ErrorHandler(this.error.ErrorType, this.error.Message, this.error.TargetScene);
				}
				// True means the error path was taken. Callers then skip GetDummySuccess, so a
				// missing registration cannot surface while an error is set.
				return true;
			}
			return false;
		}
		#endregion
	}
}
