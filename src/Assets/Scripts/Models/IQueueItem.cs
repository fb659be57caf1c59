namespace FennoRo.RPC
{
    // アイテム表示にジョブキュー形式を使用しているもの
    // ⇒建造物や敵軍などの領土や戦場内に存在するものには使用しない
    // ※ジョブキュー形式をコード上で実装する場合、必要となる可能性が高いため
    public interface IQueueItem
    {
        // キューID
        int QueueId { get; }

        // キューの実行開始日時
        string CreateDate { get; }

        // キューの実行終了日時
        string ReserveDate { get; }

        // 処理種別のID
        // ※部隊は"ChangeOrganization(編成変更)"、"Dispatch(派遣)"、"Home(帰還)"、"Disemployment(解雇)"からIDを指定（実行中かは"QueueId"で判定）
        int OperationKindId { get; }

        // 短縮時間（単位：秒）
        // ※存在しない場合は"null"
        int? ReloadTime { get; }
    }
}
