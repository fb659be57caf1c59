namespace FennoRo.Map
{
    /// <summary>
    /// 村とか領地とか砦とか抽出する種類
    /// </summary>
    public enum VillageType
    {
        /// <summary>
		/// 城
        /// </summary>
        CODE_VILLAGE_ATTRIBUTE_CASTLE = 0,

        /// <summary>
		/// 村
        /// </summary>
        CODE_VILLAGE_ATTRIBUTE_VILLAGE = 1,

        /// <summary>
		/// 砦
        /// </summary>
        CODE_VILLAGE_ATTRIBUTE_FORT = 2,

        /// <summary>
		/// 領地
        /// </summary>
        CODE_VILLAGE_ATTRIBUTE_TERRITORY = 3,

        /// <summary>
		/// 要塞
        /// </summary>
        CODE_VILLAGE_ATTRIBUTE_CITADEL = 4,
    }
}
