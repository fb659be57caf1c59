namespace FennoRo.Models
{
    /// <summary>
    /// Add is 0 and so the default of an unset value.
    /// </summary>
    public enum QueueUpdateType
    {
        /// <summary>
		/// 追加
        /// </summary>
        Add = 0,

        /// <summary>
		/// 削除
        /// </summary>
        Remove = 1,

        /// <summary>
		/// 置き換え
        /// </summary>
        Replace = 2
    }
}
