using Solleren.IteratorTasks;

namespace FennoRo.Models
{
	public interface IPushNotification
	{
		/// <summary>
		/// The device token comes through a Task. When GetStartWorldAndScene returns false, the out
		/// values are not meant to be used.
		/// </summary>
		Task<string> GetDeviceToken();

		/// <summary>
		/// プッシュ通知から遷移したシーン名を取得する
		/// </summary>
		/// <param name="worldId">ワールドID</param>
		/// <param name="sceneName">シーン名</param>
		/// <returns>true:取得OK, false:取得失敗</returns>
		bool GetStartWorldAndScene(out int worldId, out string sceneName);

		/// <summary>
		/// 初動起動時の情報をクリア
		/// </summary>
		void Clear();
	}
}
