namespace FennoRo.CameraBehavior
{
	/// <summary>
	/// 拡大機能を持つカメラ用のインターフェイス
	/// </summary>
	interface IZoomCamera
	{
		/// <summary>
		/// カメラを移動させる
		/// </summary>
		void Move();

		/// <summary>
		/// 目標とする倍率を指定する
		/// </summary>
		/// <param name="magnification">倍率</param>
		void SetTargetMagnification(float magnification);

		/// <summary>
		/// カメラに倍率を設定する
		/// </summary>
		/// <param name="magnification">倍率</param>
		void SetMagnification(float magnification);

		/// <summary>
		/// カメラの現在の倍率が最大化チェック
		/// </summary>
		/// <returns>最大の場合、trueを返却する</returns>
		bool IsMagnificationMax();

		/// <summary>
		/// カメラの現在の倍率が最小化チェック
		/// </summary>
		/// <returns>最小の場合、trueを返却する</returns>
		bool IsMagnificationMin();

		/// <summary>
		/// カメラの倍率を取得する
		/// </summary>
		/// <returns>倍率</returns>
		float GetMagnification();

		/// <summary>
		/// カメラ移動終了チェック
		/// </summary>
		/// <returns>カメラ移動終了の場合は、trueを返却する</returns>
		bool IsEnd();
	}
}
