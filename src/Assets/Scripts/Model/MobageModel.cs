/*
 * Holds the signed-in platform user ID and routes platform requests to the game API. Purchases,
 * invite sending and login-info updates each save GameModel.Current.HtmlBaseURL, reset the HTML
 * and API base URLs, start an API task with the user ID and its hash, and write the saved URL back
 * in the completion handler. Login flows store caller callbacks in fields. onLoginComplete,
 * onLoginRequired and LoginCancel invoke the matching stored callbacks and then clear them, so
 * each registered callback runs at most once. Some UI entry points only set a guard flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.Models.Tasks;
using FennoRo.RPC;

namespace FennoRo.Models
{
	public class MobageModel
	{
		/// <summary>
		/// PlayerPrefs key under which pending invite IDs build up as one comma-separated string.
		/// </summary>
		public const string sendInviteMobage = "SendInviteMobage";
		private GameModel _game;
		/// <summary>
		/// Set by the first SendInviteForMobage call, and while it is true later calls return at
		/// once.
		/// </summary>
		private bool isShowInviteWindow = false;
		private bool isSentInvite = false;
		/// <summary>
		/// Invitee IDs that SentInviteMobageNative joins into the stored list, set back to null
		/// after each send.
		/// </summary>
		private List<string> sentInviteData=null;
		/// <summary>
		/// Guard flag for ShowTokushoDialog that works the same way as isShowInviteWindow.
		/// </summary>
		private bool isShowTokushoDialog = false;
		/// <summary>
		/// Callbacks from CheckLoginStatus and ShowLoginDialog wait here until a login event fires.
		/// A new registration replaces the pending ones, and they are cleared once they have run.
		/// </summary>
		private Action checkLoginStatusComplete = null;
		private Action checkLoginStatusRequired = null;
		private Action<string> showLoginDialogComplete = null;
		private Action showLoginDialogRequired = null;
		private Action showLoginDialogCancel = null;
		
		public MobageModel(GameModel game)
		{
			_game = game;
		}
		
		/// <summary>
		/// Becomes true once a user ID is set through the MobageUserID setter or onLoginComplete.
		/// </summary>
		public bool HasMobageUserID
		{
			get { return mobageUserID != null; }
		}
		
		private string mobageUserID
		{
			get;
			set;
		}
		
		public string MobageUserID
		{
			get { return mobageUserID; }
			set { mobageUserID = value; }
		}

		public MobageSettingData MobageSettingData {
			get;
			set;
		}

		public void MobageInitialize()
		{
		}

		public enum AuthorizationResponseStatus
		{
			Success,
			AuthorizeTokenFailed,
			AuthorizeMobageNativeFailed,
		}

		public void Authorization(string loginToken, Action<AuthorizationResponseStatus, string> onComplete)
		{
		}
		
		/// <summary>
		/// The base URL stays reset until the task completes and the saved value is written back,
		/// so code that runs in between sees the reset URL. int.Parse throws if the stored user ID
		/// is missing or not numeric.
		/// </summary>
		public void BuyCP(string itemID,Action<UserPoint> onComplete)
		{
			string userHash = GetUserHash();
			string gameServerURL = GameModel.Current.HtmlBaseURL;
			
			GameModel.Current.ResetHtmlAndAPIBaseURL();
			_game.StartTask(_game.Api.CreateTransactionMobageNativeAsync(int.Parse(mobageUserID), userHash, GameModel.Current.World.WorldId, itemID)
										.OnComplete(t => {
														//リセットしたURLを戻しておく
														GameModel.Current.HtmlBaseURL = gameServerURL;
										}));
		}
		
		public string GetUserHash()
		{
			return CreateUserHash(MobageUserID);
		}
		
		/// <summary>
		/// Hashes the UTF-8 bytes of userId plus a fixed suffix with SHA-1 and returns 40 uppercase
		/// hex characters, two for each byte, so byte 0x0A becomes "0A". A null userId concatenates
		/// as empty, which leaves only the suffix to hash.
		/// </summary>
		public string CreateUserHash(string userId)
		{
			string md5Text = userId + "SECURE_WORD_PLACEHOLDER";
			byte[] hash = System.Text.Encoding.UTF8.GetBytes(md5Text);
			System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1Managed();
			byte[] sha1_hash = sha1.ComputeHash(hash);
			StringBuilder sha1txt = new StringBuilder();
			foreach (byte value in sha1_hash)
			{
				sha1txt.AppendFormat("{0:X2}", value);
			}
			return sha1txt.ToString();
		}
		
		public void Logout()
		{
			// Logs out without success or cancel callbacks.
			Logout(null, null);
		}
		
		public void Logout(Action onSuccess, Action onCancel)
		{
		}

		public void ShowCommunityDialog()
		{	
		}

		public void SendInviteForMobage(string show) {
			if (isShowInviteWindow == false) {
				isShowInviteWindow = true;
			} else {
				return;
			}
		}


		/// <summary>
		/// Appends the current batch to any list already stored under the key with a comma between
		/// them, saves it, and sends the whole list. For example, a stored "1,2" and a batch {3}
		/// give "1,2,3". The key is deleted only after a successful response, so a failed send
		/// keeps the IDs for the next attempt.
		/// </summary>
		private void SentInviteMobageNative() {
			string sendInviteMobageDisplayed = string.Empty;
			if (PlayerPrefs.HasKey(sendInviteMobage)) {
				sendInviteMobageDisplayed = PlayerPrefs.GetString(sendInviteMobage) + ",";
			}
			sendInviteMobageDisplayed += string.Join(",", sentInviteData.ToArray());
			PlayerPrefs.SetString(sendInviteMobage, sendInviteMobageDisplayed);
			PlayerPrefs.Save();
			
			string gameServerURL = GameModel.Current.HtmlBaseURL;
			GameModel.Current.ResetHtmlAndAPIBaseURL();
			GameModel.Current.ResumeTasks();
			_game.StartTask(_game.Api.SendInviteMobageNativeAsync(int.Parse(mobageUserID), GetUserHash(), sendInviteMobageDisplayed)
				.OnComplete(response => {
							//リセットしたURLを戻しておく
							GameModel.Current.HtmlBaseURL = gameServerURL;
							
							if (response.Error == null) {
								PlayerPrefs.DeleteKey(sendInviteMobage);
								PlayerPrefs.Save();
								// The base URL is reset again so the completion page URL can be
								// built from it, then set back to the value saved before the
								// request.
								GameModel.Current.ResetHtmlAndAPIBaseURL();
								string url = string.Format("{0}/invitation/invitation_complete.php?mobage_user_id={1}&user_id_hash={2}&invite_cnt={3}&already_cnt={4}&present_cnt={5}",
										GameModel.Current.HtmlBaseURL,
										mobageUserID,
										GetUserHash(),
										response.Result.InviteCnt,
										response.Result.AlreadyCnt,
										response.Result.PresentCnt);
								GameModel.Current.WebViewController.Open(url);
								
								GameModel.Current.HtmlBaseURL = gameServerURL;
							}
						}));
			Debug.Log("Friends: " + sendInviteMobageDisplayed);
			// This state is cleared right after the task starts, not after it finishes.
			isSentInvite = false;
			sentInviteData=null;
		}


		public void ShowAboutDialog()
		{
		}

		public void ShowTokushoDialog()
		{
			if (isShowTokushoDialog == false) {
				isShowTokushoDialog = true;
			} else {
				return;
			}
		}

		/// <summary>
		/// Only stores the callbacks, which run later when onLoginComplete or onLoginRequired is
		/// called.
		/// </summary>
		public void CheckLoginStatus(Action loginComplete, Action loginRequired)
		{
			checkLoginStatusComplete = loginComplete;
			checkLoginStatusRequired = loginRequired;
		}

		private void ClearLoginStatusDelegate()
		{
			checkLoginStatusComplete = null;
			checkLoginStatusRequired = null;
		}

		public void ShowLoginDialog(Action<string> loginComplete, Action loginRequired)
		{
			ShowLoginDialog (loginComplete, loginRequired, null);
		}

		public void ShowLoginDialog(Action<string> loginComplete, Action loginRequired, Action loginCancel)
		{
			showLoginDialogComplete = loginComplete;
			showLoginDialogRequired = loginRequired;
			showLoginDialogCancel = loginCancel;
		}

		private void ClearLoginDialogDelegate()
		{
			showLoginDialogComplete = null;
			showLoginDialogRequired = null;
			showLoginDialogCancel = null;
		}

		/// <summary>
		/// The user ID is stored before any callback runs, so callbacks can read it. The dialog
		/// callback runs before the status callback.
		/// </summary>
		public void onLoginComplete(string userId)
		{
			Debug.Log("LoginComplete!! userId: " + userId);
			mobageUserID = userId;
			if (showLoginDialogComplete != null) {
				showLoginDialogComplete(userId);
				ClearLoginDialogDelegate ();
			}
			if (checkLoginStatusComplete != null) {
				checkLoginStatusComplete ();
				ClearLoginStatusDelegate ();
			}
		}

		public void onLoginRequired() 
		{
			Debug.Log ("-------------------onLoginRequired");
			if (showLoginDialogRequired != null) {
				showLoginDialogRequired ();
				ClearLoginDialogDelegate ();
			}
			if (checkLoginStatusRequired != null) {
				checkLoginStatusRequired ();
				ClearLoginStatusDelegate ();
			}
		}

		public void LoginCancel()
		{
			Debug.Log("-------------------LoginCancel");
			if (showLoginDialogCancel != null) {
				showLoginDialogCancel ();
			}
			// Dialog callbacks are cleared even when no cancel handler was given, while callbacks
			// from CheckLoginStatus stay pending.
			ClearLoginDialogDelegate ();
		}
		/// <summary>
		/// Uses the userId passed in, not the stored one, and hashes it with CreateUserHash. On
		/// success the server's new login token replaces the current one before onSuccess runs, and
		/// RpcoderException failures go to onError.
		/// </summary>
		public void UpdateLoginInfo(string userId, Action onSuccess, Action<RpcoderException> onError)
		{
			string gameServerURL = GameModel.Current.HtmlBaseURL;
			GameModel.Current.ResetHtmlAndAPIBaseURL ();
			_game.StartTask (_game.Api.UpdateLoginInfoMobageNativeAsync (int.Parse (userId), CreateUserHash (userId), _game.LoginInfo.LoginToken, GameModel.Current.World.WorldId)
				.OnComplete (t => {
										//リセットしたURLを戻しておく
										GameModel.Current.HtmlBaseURL = gameServerURL;
										if (t.Error == null) {
											_game.LoginInfo.LoginToken = t.Result.NewLoginToken;	// ログイントークンを更新しておく
											if (onSuccess != null) {
												onSuccess();
											}
										}
		}).OnError<RpcoderException>(t => {
										if (onError != null) {
											onError(t);
										}
		}));
		}

		/// <summary>
		/// Empties the current login token and clears the web view cache.
		/// </summary>
		public void ClearLoginToken()
		{
			GameModel.Current.LoginInfo.LoginToken = string.Empty ;
			GameModel.Current.WebViewController.ClearWebCache ();
		}
	}
}
