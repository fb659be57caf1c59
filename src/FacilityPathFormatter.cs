/*
 * Builds paths, relative to the resource folders, for a facility's material, prefab and
 * map-resource prefab by appending the ID to a fixed folder.
 */
namespace FennoRo
{
    /// <summary>
    /// マテリアルのパスをリソース配置に合わせて作成する実装です
    /// </summary>
    internal static class FacilityPathFormatter
    {
        /// <summary>
        /// マテリアルパスのformatを取得します
        /// </summary>
        /// <param name="facilityId">施設の種類ID</param>
        /// <returns>マテリアルをロードするためのパス</returns>
        public static string GetMaterialPath(int? facilityId)
        {
            // A facility ID of 12 gives "Facility/Materials/12". A null int? concatenates as
            // nothing, leaving only the folder and trailing slash.
            string path = "Facility/Materials/" + facilityId;
            return path;
        }

        /// <summary>
        /// プレハブの存在するパスを作成します
        /// </summary>
        /// <param name="facilityId">施設のID</param>
        /// <returns>プレハブが配置されているパス</returns>
        public static string GetPrefabPath(int? facilityId)
        {
            string path = "Facility/Prefabs/" + facilityId;
            return path;
        }

        /// <summary>
        /// マップリソースのプレハブが存在するパスを作成します
        /// </summary>
        /// <param name="facilityId">施設のID</param>
        /// <returns>プレハブが配置されているパス</returns>
        public static string GetMapResourcePrefabPath(int? facilityId)
        {
            // The Resource subfolder keeps map-resource prefabs apart from facility prefabs with
            // the same ID.
            string path = "Facility/Prefabs/Resource/" + facilityId;
            return path;
        }
    }
}
