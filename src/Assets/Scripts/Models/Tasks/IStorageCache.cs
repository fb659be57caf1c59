namespace FennoRo.Models.Tasks
{

    /// <summary>
    /// 初回Load時に構造体を取得する {@link NkInitModel.Value}
    /// </summary>
    public interface IStorageCache<T>
    {
		/// <summary>
		/// Read and Write handle the whole T at once; Version is kept beside it.
		/// </summary>
		T Read();
        void Write(T obj);
        /// <summary>
        /// データの最新バージョンが必要な場合はこちらにject
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// 一応Cacheの削除を用意した
        /// </summary>
        void Clear();
    }
}
