/// <summary>
/// 入力イベント用ハンドラ
/// </summary>
public delegate void InputEventHandler(FennoRo.Input.InputEvent result);
