/*
 * Describes one game world as a client sees it: its ID and name, a comment, the base URL, the game
 * version, the period text, a set of registration and play flags, the master version, end-date
 * data, deletion and maintenance comments, and whether invites are allowed. ToString turns all
 * seventeen fields into one JSON object in declaration order and nests MasterVersion through
 * JsonExtensions.ToJson. Parse and ParseList rebuild worlds from JSON text through the LitJson
 * mapper. The flags are independent booleans, and no code here keeps them consistent with each
 * other.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// ワールド情報
    /// </summary>
    public class GameWorld {
        public GameWorld() {}
        /// <summary>
        /// Each of the seventeen arguments is assigned to the matching property in order.
        /// MasterVersion is kept by reference rather than copied.
        /// </summary>
        public GameWorld(int worldId, string worldName, string worldComment, string baseUrl, string gameVersion, string worldPeriod, bool currentFlg, bool beforeRegistFlg, bool registFlg, bool isMaxRegistCount, bool takingOverFlg, MasterVersion masterVersion, string worldEndDate, bool isWorldEndDateVisible, string reasonForDeletion, string maintenanceComment, bool canInvite) {
            this.WorldId = worldId;
            this.WorldName = worldName;
            this.WorldComment = worldComment;
            this.BaseUrl = baseUrl;
            this.GameVersion = gameVersion;
            this.WorldPeriod = worldPeriod;
            this.CurrentFlg = currentFlg;
            // BeforeRegistFlg and RegistFlg are separate flags. The constructor stores both as
            // given and does not derive one from the other.
            this.BeforeRegistFlg = beforeRegistFlg;
            this.RegistFlg = registFlg;
            this.IsMaxRegistCount = isMaxRegistCount;
            this.TakingOverFlg = takingOverFlg;
            this.MasterVersion = masterVersion;
            this.WorldEndDate = worldEndDate;
            this.IsWorldEndDateVisible = isWorldEndDateVisible;
            this.ReasonForDeletion = reasonForDeletion;
            this.MaintenanceComment = maintenanceComment;
            this.CanInvite = canInvite;
        }
        /// <summary>
        /// ワールドのID
        /// </summary>
        public int WorldId { get; set; }

        /// <summary>
        /// ワールドの名称
        /// </summary>
        public string WorldName { get; set; }

        /// <summary>
        /// サーバのコメント
        /// </summary>
        public string WorldComment { get; set; }

        /// <summary>
        /// ベースURL
        /// </summary>
        public string BaseUrl { get; set; }

        /// <summary>
        /// 現在のゲームパッケージのバージョン
        /// </summary>
        public string GameVersion { get; set; }

        /// <summary>
        /// ワールド期間 “ゲーム開始日～ゲーム終了日” 終了日がない場合は”ゲーム開始日～“が返る
        /// </summary>
        public string WorldPeriod { get; set; }

        /// <summary>
        /// プレイ対象のワールドかどうかのフラグ True: プレイ対象のワールド False: プレイ対象外のワールド
        /// </summary>
        public bool CurrentFlg { get; set; }

        /// <summary>
        /// 公開かどうかのフラグ True: 公開前のワールド（バナー表示・登録ボタンは存在しない、登録済みである場合は遊べてはいけない）
        /// </summary>
        public bool BeforeRegistFlg { get; set; }

        /// <summary>
        /// 登録可能かどうかのフラグ True: 登録可能
        /// </summary>
        public bool RegistFlg { get; set; }

        /// <summary>
        /// 登録人数が上限に達しているかどうかのフラグ True: 上限に達している
        /// </summary>
        public bool IsMaxRegistCount { get; set; }

        /// <summary>
        /// 前ワールドからのストーリーを引き継いで遊べるかどうか
        /// </summary>
        public bool TakingOverFlg { get; set; }

        /// <summary>
        /// ワールドのマスターバージョン
        /// </summary>
        public MasterVersion MasterVersion { get; set; }

        /// <summary>
        /// ワールド終了予定期日
        /// </summary>
        public string WorldEndDate { get; set; }

        /// <summary>
        /// ワールド終了予定期日の表示設定
        /// </summary>
        public bool IsWorldEndDateVisible { get; set; }

        /// <summary>
        /// ワールド終了理由のコメント
        /// </summary>
        public string ReasonForDeletion { get; set; }

        /// <summary>
        /// メンテナンス用のコメント
        /// </summary>
        public string MaintenanceComment { get; set; }

        /// <summary>
        /// 招待URLから招待可能かどうか
        /// </summary>
        public bool CanInvite { get; set; }


        #region Utility

        /// <summary>
        /// Writes one key per property in declaration order. Only the deletion reason and the
        /// maintenance comment get a null check; all other strings and the MasterVersion are passed
        /// to ToJson as they are.
        /// </summary>
        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"world_id\":"+ JsonExtensions.ToJson(this.WorldId));
            parameters.Add("\"world_name\":"+ JsonExtensions.ToJson(this.WorldName));
            parameters.Add("\"world_comment\":"+ JsonExtensions.ToJson(this.WorldComment));
            parameters.Add("\"base_url\":"+ JsonExtensions.ToJson(this.BaseUrl));
            parameters.Add("\"game_version\":"+ JsonExtensions.ToJson(this.GameVersion));
            parameters.Add("\"world_period\":"+ JsonExtensions.ToJson(this.WorldPeriod));
            parameters.Add("\"current_flg\":"+ JsonExtensions.ToJson(this.CurrentFlg));
            parameters.Add("\"before_regist_flg\":"+ JsonExtensions.ToJson(this.BeforeRegistFlg));
            parameters.Add("\"regist_flg\":"+ JsonExtensions.ToJson(this.RegistFlg));
            parameters.Add("\"is_max_regist_count\":"+ JsonExtensions.ToJson(this.IsMaxRegistCount));
            parameters.Add("\"taking_over_flg\":"+ JsonExtensions.ToJson(this.TakingOverFlg));
            // MasterVersion is a nested object, and its text comes entirely from
            // JsonExtensions.ToJson.
            parameters.Add("\"master_version\":"+ JsonExtensions.ToJson(this.MasterVersion));
            // WorldEndDate is written even when IsWorldEndDateVisible is false; the visibility
            // flag follows it as a separate key.
            parameters.Add("\"world_end_date\":"+ JsonExtensions.ToJson(this.WorldEndDate));
            parameters.Add("\"is_world_end_date_visible\":"+ JsonExtensions.ToJson(this.IsWorldEndDateVisible));
            // When ReasonForDeletion or MaintenanceComment is null, the output holds the JSON
            // literal null. For example, a world with no deletion reason gets
            // "reason_for_deletion":null.
            parameters.Add("\"reason_for_deletion\":" +(this.ReasonForDeletion != null ? JsonExtensions.ToJson(this.ReasonForDeletion) : "null"));
            parameters.Add("\"maintenance_comment\":" +(this.MaintenanceComment != null ? JsonExtensions.ToJson(this.MaintenanceComment) : "null"));
            parameters.Add("\"can_invite\":"+ JsonExtensions.ToJson(this.CanInvite));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static GameWorld Parse(string json) {
            // The typed null picks the GameWorld overload of Create and supplies no field values.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((GameWorld) null);
        }

        public static System.Collections.Generic.List<GameWorld> ParseList(string json) {
            // The same pattern works for a whole list: the typed null picks the List<GameWorld>
            // overload.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<GameWorld>) null);
        }
        #endregion // Utility
    }
}
