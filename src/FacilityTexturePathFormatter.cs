/*
 * Builds the resource path of a facility type's texture by appending its ID, so an ID of 3 gives
 * "Facility/Textures/3".
 */
namespace FennoRo
{
    /// <summary>
    /// テクスチャーのパスをリソース配置に合わせて作成する実装です
    /// </summary>
    internal static class FacilityTexturePathFormatter
    {
        /// <summary>
        /// テクスチャー取得の処理を行います
        /// </summary>
        /// <param name="facilityId">施設の種類ID</param>
        /// <returns>テクスチャー取得のためのパス</returns>
        public static string GetTexturePath(int facilityId)
        {
            string path = "Facility/Textures/" + facilityId;
            return path;
        }
    }
}
