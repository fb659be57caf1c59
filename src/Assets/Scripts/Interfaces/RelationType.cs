namespace FennoRo.Map
{
    /// <summary>
    /// Free is 0, the default of an unset field, while the coded relations run from 1 to 5.
    /// </summary>
    public enum RelationType
    {
        /// <summary>
        /// 空き地（関係なし）
        /// </summary>
        Free = 0,

        /// <summary>
        /// 自軍
        /// </summary>
        CODE_MAP_RELATION_TYPE_OWN = 1,

        /// <summary>
        /// 同盟・友好領地
        /// </summary>
        CODE_MAP_RELATION_TYPE_ALLIANCE = 2,

        /// <summary>
        /// 不可侵条約領地
        /// </summary>
        CODE_MAP_RELATION_TYPE_NONAGGRESSION = 3,
		
        /// <summary>
		/// NPC領地
        /// </summary>
        CODE_MAP_RELATION_TYPE_NPC = 4,

        /// <summary>
		/// 敵対領地
        /// </summary>
        CODE_MAP_RELATION_TYPE_ENEMY = 5,
    }

}
