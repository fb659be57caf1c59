/*
 * Names each tutorial guide element: messages and balloons on the base screen and panels, notices
 * for full waiting or running queues, and explanations by the tutorial character. Most character
 * explanations pair a full form with a Balloon form for the same step. Dungeon hunting has only a
 * Balloon form.
 */
namespace FennoRo.ViewModels
{
    /// <summary>
    /// No value is given explicitly, so numbers follow declaration order from 0, with
    /// LocationMessage 0 and WarningMessage 9. Inserting or moving an entry shifts every later
    /// value.
    /// </summary>
    public enum TutorialName
    {
        // 基地画面の案内メッセージ
        LocationMessage,
        // 基地画面の案内バルーン
        LocationIndicator,
        // パネル詳細の案内メッセージ
        PanelMessage,
        // 選択肢パネルの案内バルーン（選択肢で選んでくださいモード）
        SelectionIndicator,
        // 選択肢パネルの案内バルーン（選択肢で中身を見てくださいモード）
        SelectionOutlinePanelIndicator,
        // 下の決定ボタンの案内バルーン
        DecisionIndicator,
        // 兵士説得パネルの案内バルーンと兵士設定の案内バルーン
        ConfirmButtonIndicator,
        // 待機中のクエストが埋まっているときに出てくる案内メッセージ
        WaitingQueueMessage,
        // 実行中のクエストが埋まっているときに出てくる案内メッセージ
        FinishedQueueMessage,
        // 警告アイコンの出た部隊編成の警告ウィンドウ開いたときの案内メッセージ
        WarningMessage,

        // チュートリアルキャラの説明（ユニット設定）
        SetupUnitSelect,
        // 吹き出し状態でチュートリアルキャラの説明（ユニット設定）
        SetupUnitSelectBalloon,
        // チュートリアルキャラの説明（ダンジョン探索）
        DungeonSearch,
        // 吹き出し状態でチュートリアルキャラの説明（ダンジョン探索）
        DungeonSearchBalloon,
        // 吹き出し状態でチュートリアルキャラの説明（ダンジョン狩り）
        DungeonHuntingBalloon,
        // チュートリアルキャラの説明（探索時間選択）
        DungeonTimeSelect,
        // 吹き出し状態でチュートリアルキャラの説明（探索時間選択）
        DungeonTimeSelectBalloon,
        // チュートリアルキャラの説明（ユニット配置）
        DungeonUnitDispatch,
        // 吹き出し状態でチュートリアルキャラの説明（ユニット配置）
        DungeonUnitDispatchBalloon,
        // チュートリアルキャラの説明（ユニット編成）
        DungeonUnitEdit,
        // 吹き出し状態でチュートリアルキャラの説明（ユニット編成）
        DungeonUnitEditBalloon,
    }
}
