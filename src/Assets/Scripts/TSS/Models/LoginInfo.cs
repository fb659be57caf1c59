/*
 * Keeps login state flags and the login token. The token is cached in memory in front of a reader
 * chosen once per instance: the editor reader inside the Unity editor, the Android reader
 * elsewhere.
 */
namespace FennoRo.Models
{
	public class LoginInfo
	{
		string _loginToken;

		ILoginToken loginTokenReader = UnityEngine.Application.isEditor ? (ILoginToken)new EditorLoginTokenReader() : new AndroidLoginTokenReader();

		/// <summary>
		/// 最初のログイン時のユーザーIDです。
		/// </summary>
		public string FirstOwnerID { get; set; }

		// ログイン状態かどうかを表示するフラグ.
		public bool IsLogin { get; set; }

		// Push通知のトークン
		public string DeviceToken { get; set; }

		// アクティベートされているかのフラグ.
		public bool IsActivated { get; set; }

		/// <summary>
		/// 読み取り専用の過去ワールドを閲覧しているかのフラグ.
		/// </summary>
		public bool IsHistoryMode { get; set; }

		/// <summary>
		/// 読み取り専用の過去ワールドを最初にアクセスしたか.
		/// </summary>
		public bool IsShowFirstHistory { get; set; }

		// ログイントークンを保持しているプロパティ
		public string LoginToken
		{
			get
			{
				// Storage is read only while the cached token is null or empty, so an empty stored
				// token is read again on every get.
				if (string.IsNullOrEmpty(_loginToken))
				{
					_loginToken = loginTokenReader.Read();
				}

				return _loginToken;
			}
			// Storage is written before the memory copy is updated.
			set { loginTokenReader.Write(value); _loginToken = value; }
		}
	}
}
