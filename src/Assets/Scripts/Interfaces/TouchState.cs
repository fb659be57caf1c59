namespace FennoRo.Input
{
	/// <summary>
	/// Nil comes first and is therefore 0, the default of an unset TouchState.
	/// </summary>
	public enum TouchState
	{
		Nil,	// 未正義のまま
		Press,	// 画面を押下した際に送信される
		PressOut,	// Pressからドラッグせずに指が離れた場合に送信される
		Tap,	// 画面をタップした際に送信される
		DoubleTap,	// 画面をダブルタップした際に送信される
		Drag,	// ドラッグしている間、座標イベントが送信される
		Drop,	// ドラッグしている指が離れた際に送信される
		Flick,	// 画面をフリックした際に送信される
		PinchIn,	// 2点ドラッグ(縮小)した際に送信される
		PinchOut,	// 2点ドラッグ(拡大)した際に送信される
	}
}
