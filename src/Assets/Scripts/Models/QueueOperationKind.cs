namespace FennoRo.Models
{
	/// <summary>
	/// Explicit codes grouped by hundreds: 201 to 207 for the build queue, 301 to 304 and 307 for
	/// the march queue, 505 for training. Keep the numbers fixed when reordering members.
	/// </summary>
	public enum QueueOperationKind
    {

		//掲載キュー

        /// <summary>
		/// 建造
        /// </summary>
        Build = 201,
        
		/// <summary>
		/// レベルアップ
        /// </summary>
        LevelUp = 202,

        /// <summary>
		/// 削除・撤去
        /// </summary>
        Remove = 203,

        /// <summary>
		/// 城を領地へ
        /// </summary>
        RemoveTerritory = 204,

        /// <summary>
		/// 村を領地へ
        /// </summary>
        VillageToTerritory = 205,

        /// <summary>
		/// 領地を村へ
        /// </summary>
        TerritoryToVillage = 206,

        /// <summary>
		/// 建て替え
        /// </summary>
        Rebuild        = 207,



        //進軍キュー

        /// <summary>
		/// 待機
        /// </summary>
        ReInforcement = 301,


        /// <summary>
		/// 侵攻（侵食/拠点制圧）
        /// </summary>
        Attack        = 302,

        AidCastle     = 303,      //城への援軍


        /// <summary>
		/// 部隊長交代リターン用
        /// </summary>
        UnitReturn    = 304,      //部隊長交代リターン用


        //訓練キュー

        /// <summary>
		/// 訓練施設、開発用
        /// </summary>
        TrainTroops   = 505,

        /// <summary>
		/// ダンジョン用
        /// </summary>
        Dungeon       = 307,


	}
}
