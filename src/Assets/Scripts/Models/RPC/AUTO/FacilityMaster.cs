/*
 * Holds one facility's master data and decides, per village, whether that facility can be built.
 * UpdateCanBuild must run first: it checks the dependence groups (required or excluded facilities)
 * and the count limit against each village's Facility list. It then stores one result per village
 * in _canBuildByVillageId, narrowed by CanBuildHome for the first village and by CanBuildBase for
 * the rest. CheckMaxCount fills _isMaxBuild as a side effect, and CanBuild combines both maps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FennoRo.Models;
using FennoRo.RPC;

namespace FennoRo.RPC
{
    public class FacilityMaster
    {
        /// <summary>
        /// These two values are matched against DependenceFacilityMasterGroup.DependenceType in
        /// CheckCanBuild. A group with any other type matches no case and never blocks building.
        /// </summary>
        public const int Exclusive = 0;
        public const int Indispensable = 1;
        /// <summary>
        /// Position, in the villages sequence given to UpdateCanBuild, of the village treated as
        /// home; every later position counts as a base.
        /// </summary>
        private const int HomeBaseIndex = 0;
        /// <summary>
        /// Written only by SetCanBuildWithBaseIndex, so reading a village that never went through
        /// UpdateCanBuild throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, bool> _canBuildByVillageId = new Dictionary<int, bool>();
        /// <summary>
        /// Set by CheckMaxCount to true once that village on its own holds MaxCount or more
        /// matching facilities. Entries persist across later updates until the same village is
        /// counted again.
        /// </summary>
        private Dictionary<int, bool> _isMaxBuild = new Dictionary<int, bool>();
        /// <summary>
        /// Lazy cache for FacilityForRebuild; null means not computed yet.
        /// </summary>
        private bool? facilityForRebuild = null;

        public FacilityMaster()
        {
        }

        public FacilityMaster(int facilityId, string facilityName, int? groupId, int maxLevel, int maxCount, int? rebuildFacilityId, string comment, int displayOrder, bool canBuildHome, bool canBuildBase, bool inBuildMenu, bool isMaterial, bool shouldReload, List<DependenceFacilityMasterGroup> dependenceFacilityGroupMst, List<FacilityLevelMaster> facilityLevelMst)
        {
            this.FacilityId = facilityId;
            this.FacilityName = facilityName;
            this.GroupId = groupId;
            this.MaxLevel = maxLevel;
            this.MaxCount = maxCount;
            this.RebuildFacilityId = rebuildFacilityId;
            this.Comment = comment;
            this.DisplayOrder = displayOrder;
            this.CanBuildHome = canBuildHome;
            this.CanBuildBase = canBuildBase;
            this.InBuildMenu = inBuildMenu;
            this.IsMaterial = isMaterial;
            this.ShouldReload = shouldReload;
            this.DependenceFacilityGroupMst = dependenceFacilityGroupMst;
            this.FacilityLevelMst = facilityLevelMst;
        }

        /// <summary>
        /// True when some facility master names this facility as its RebuildFacilityId. If master
        /// data is not loaded yet, it returns false without caching, so a later call computes
        /// again; once computed, the answer is kept for the object's lifetime.
        /// </summary>
        public bool FacilityForRebuild
        {
            get
            {
                if (GameModel.Current.Master.Facilities.Data == null)
                {
                    return false;
                }

                if (facilityForRebuild != null)
                {
                    return (bool)facilityForRebuild;
                }

                // A linear scan over all facility masters, run at most once per instance because
                // of the cache.
                foreach (FacilityMaster data in GameModel.Current.Master.Facilities.Data)
                {
                    if (FacilityId == data.RebuildFacilityId && (data.RebuildFacilityId != null))
                    {
                        facilityForRebuild = true;
                        return (bool)facilityForRebuild;
                    }
                }

                facilityForRebuild = false;
                return (bool)facilityForRebuild;
            }
        }

        public int FacilityId { get; set; }

        public string FacilityName { get; set; }

        public int? GroupId { get; set; }

        public int MaxLevel { get; set; }

        public int MaxCount { get; set; }

        public int? RebuildFacilityId { get; set; }

        public string Comment { get; set; }

        public int DisplayOrder { get; set; }

        public bool CanBuildHome { get; set; }

        public bool CanBuildBase { get; set; }

        public bool InBuildMenu { get; set; }

        public bool IsMaterial { get; set; }

        public bool ShouldReload { get; set; }

        public List<DependenceFacilityMasterGroup> DependenceFacilityGroupMst { get; set; }

        public List<FacilityLevelMaster> FacilityLevelMst { get; set; }

        /// <summary>
        /// A village counts as buildable only if its stored result is true and it is not at its own
        /// count limit. This matters on the pooled path, where a village already holding MaxCount
        /// copies can still carry a true result.
        /// </summary>
        public bool CanBuild(int villageId)
        {
            return GetCanBuildByVillageId(villageId) && !IsMaxBuildByVillageId(villageId);
        }

        public bool GetCanBuildByVillageId(int villageId)
        {
            // Direct indexer with no fallback; UpdateCanBuild must have recorded this village
            // first.
            return _canBuildByVillageId[villageId];
        }

        public bool IsMaxBuildByVillageId(int villageId)
        {
            bool isMax;
            // A village with no entry counts as not at the limit.
            return _isMaxBuild.TryGetValue(villageId, out isMax) && isMax;
        }

        /// <summary>
        /// いずれかの村で建築可能かどうかを返します
        /// </summary>
        public bool GetCanBuildAny()
        {
            // Returns false when no village has been recorded yet, or when every recorded village
            // is false.
            return _canBuildByVillageId.Values.Any(x => true == x);
        }

        /// <summary>
        /// Takes one of three paths: a pooled dependence check across villages, a per-village
        /// dependence check, or a plain count check when there are no dependence groups. Villages
        /// are handled in enumeration order, and the first one yielded gets the home rule.
        /// </summary>
        public void UpdateCanBuild(IEnumerable<Village> villages)
        {
            // A null or empty group list skips the dependence checks entirely and uses the else
            // branch.
            if (DependenceFacilityGroupMst != null && 0 < DependenceFacilityGroupMst.Count)
            {
                // Turns true as soon as any dependence entry in any group has LocalFlg false. The
                // inner break only leaves the inner loop, so the check after it stops the group
                // loop too.
                bool isFindLocal = false;

                foreach (var group in DependenceFacilityGroupMst)
                {
                    foreach (var dependenceFacilityMst in group.DependenceFacilityMst)
                    {
                        if (!dependenceFacilityMst.LocalFlg)
                        {
                            isFindLocal = true;
                            break;
                        }
                    }
                    if (isFindLocal)
                        break;
                }
                // On the pooled path one result applies to every village. Required facilities may
                // sit in any village, and the count limit in CheckMaxCount is then measured over
                // the total across villages.
                if (isFindLocal)
                {
                    // 他の村にまたがって条件が存在するため、全村の施設をまとめて建設可能か判定

                    var facilities = new List<Facility>();
                    // Facilities are appended village by village, so each village's entries stay
                    // adjacent, which the per-village counting in CheckMaxCount relies on.
                    foreach (var v in villages)
                    {
                        foreach (var f in v.Facility)
                        {
                            facilities.Add(f);
                        }
                    }

                    var canBuild = CheckCanBuild(facilities);
                    var villageIndex = 0;
                    // villages is enumerated a second time, with the index restarting at 0 so the
                    // first village again gets the home rule.
                    foreach (var v in villages)
                    {
                        SetCanBuildWithBaseIndex(v.VillageId, canBuild, villageIndex++);
                    }
                }
                else
                {
                    // 村ごとに処理する場合
                    var villageIndex = 0;
                    foreach (var v in villages)
                    {
                        // Each village is judged only on its own facilities, so both the
                        // dependence checks and the count limit are per village.
                        var canBuild = CheckCanBuild(v.Facility);
                        SetCanBuildWithBaseIndex(v.VillageId, canBuild, villageIndex++);
                    }
                }
            }
            else
            {
                // Without dependence groups, only the material flag and the count limit decide.
                var villageIndex = 0;
                // DependenceFacilityGroupMst が null or 0のとき
                foreach (var v in villages)
                {
                    // Material facilities are never buildable on this path, whatever their count.
                    if (IsMaterial == true)
                    {
                        // マテリアルの場合常に建築不可能
                        SetCanBuildWithBaseIndex(v.VillageId, false, villageIndex++);
                    }
                    else
                    {
                        // 最大数が存在する場合、それ以上は建築不可能
                        var canBuild = !CheckMaxCount(v.Facility);
                        SetCanBuildWithBaseIndex(v.VillageId, canBuild, villageIndex++);
                    }
                }
            }
        }

        private void SetCanBuildWithBaseIndex(int villageId, bool canBuild, int index)
        {
            // For example, index 0 with CanBuildHome false stores false even when canBuild is
            // true, while index 2 with CanBuildBase true stores canBuild unchanged.
            _canBuildByVillageId[villageId] = canBuild && (index == HomeBaseIndex && CanBuildHome || index != HomeBaseIndex && CanBuildBase);
        }

        private bool CheckCanBuild(IEnumerable<Facility> facilities)
        {
            // Every group must pass, and the first failing group returns false. This is only
            // reached with a non-empty DependenceFacilityGroupMst, since UpdateCanBuild checks
            // that first.
            foreach (var required in DependenceFacilityGroupMst)
            {
                switch (required.DependenceType)
                {
                    case Indispensable:
                        if (!CheckNecessity(facilities, required))
                        {
                            return false;
                        }
                        break;
                    case Exclusive:
                        if (!CheckExclusive(facilities, required))
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        private bool CheckExclusive(IEnumerable<Facility> facilities, DependenceFacilityMasterGroup group)
        {
            // Hitting the count limit blocks building before the exclusion list is examined.
            if (CheckMaxCount(facilities))
            {
                return false;
            }

            // Any existing facility whose id is listed in the group, at any level, blocks
            // building; if two ids are listed, neither may exist.
            foreach (var dependenceFacilityMst in group.DependenceFacilityMst)
            {
                var num = 0;
                foreach (var facility in facilities)
                {
                    if (facility.FacilityId == dependenceFacilityMst.FacilityId)
                        num++;
                }
                if (num > 0)
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckNecessity(IEnumerable<Facility> facilities, DependenceFacilityMasterGroup group)
        {
            // As in CheckExclusive, the count limit fails the group first.
            if (CheckMaxCount(facilities))
            {
                return false;
            }

            //必要条件となる施設のどれかを建てれば良い
            var necessity = false;

            // The group passes when at least one listed entry meets both its level rule and its
            // count rule.
            foreach (var dependenceFacilityMst in group.DependenceFacilityMst)
            {
                //必要レベルに達した要素施設が存在するか
                var isMatchLevel = false;
                // Level and count are checked separately. With level 3 and count 2 required, two
                // facilities of that id at levels 3 and 1 pass: one meets the level and two exist
                // in total.
                foreach (var facility in facilities)
                {
                    if (facility.FacilityId == dependenceFacilityMst.FacilityId)
                    {
                        if (facility.FacilityLevel >= dependenceFacilityMst.LevelRequired)
                        {
                            isMatchLevel = true;
                            break;
                        }
                    }

                }

                //要素施設の軒数を数える
                var isFuldCount = false;
                var num = 0;
                foreach (var facility in facilities)
                {
                    if (facility.FacilityId == dependenceFacilityMst.FacilityId)
                    {
                        num++;
                    }
                }

                //軒数は足りている？
                if (num >= dependenceFacilityMst.CountRequired)
                {
                    isFuldCount = true;
                }


                if (isMatchLevel && isFuldCount)
                {
                    necessity = true;
                    break;
                }
            }

            return necessity;
        }

        /// <summary>
        /// Returns true when the given facilities together hold MaxCount or more entries that count
        /// toward this master. An entry counts when it has the same FacilityId while GroupId is
        /// null, or otherwise when its master shares this GroupId. Along the way it records each
        /// village's own result in _isMaxBuild.
        /// </summary>
        private bool CheckMaxCount(IEnumerable<Facility> facilities)
        {
            // Rebuild targets are never limited here, and _isMaxBuild is left untouched for them.
            if (FacilityForRebuild)
            {
                return false;
            }

            var num = 0;
            bool isMax = false;
            // When VillageId changes, villageStartNum keeps the running total, so num -
            // villageStartNum is that village's own count. This assumes a village's facilities are
            // adjacent: a village that shows up again later starts counting afresh and overwrites
            // its entry.
            var villageId = 0;
            var villageStartNum = 0;
            foreach (var facility in facilities)
            {
                if (villageId != facility.VillageId)
                {
                    villageId = facility.VillageId;
                    villageStartNum = num;
                }

                if (!GroupId.HasValue)
                {
                    if (facility.FacilityId == FacilityId)
                        num++;
                }
                else
                {
                    // Group matching looks up the global master of each placed facility; a master
                    // whose GroupId is null never equals a set GroupId.
                    var facilityMaster = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
                    if (facilityMaster.GroupId == GroupId)
                        num++;
                }

                // Example with MaxCount 2 and pooled facilities village 1: A, A, then village 2:
                // A. num reaches 3, village 1 is marked at max (2 - 0), village 2 is not (3 - 2 =
                // 1), and isMax is true. With MaxCount 0, any non-empty list is at max, while an
                // empty list returns false.
                if (num >= MaxCount)
                {
                    isMax = true;
                }
                _isMaxBuild[villageId] = num - villageStartNum >= MaxCount;
            }
            return isMax;
        }

        /// <summary>
        /// DependenceFacilityGroupMst may be null and is then written as null. FacilityLevelMst has
        /// no check and must be set. The cached rebuild flag and the per-village maps are not
        /// written.
        /// </summary>
        public override string ToString()
        {
            var a = new List<string>();
            a.Add("\"facility_id\":" + JsonExtensions.ToJson(this.FacilityId));
            a.Add("\"facility_name\":" + JsonExtensions.ToJson(this.FacilityName));
            a.Add("\"group_id\":" + ((this.GroupId != null) ? JsonExtensions.ToJson(this.GroupId) : "null"));
            a.Add("\"max_level\":" + JsonExtensions.ToJson(this.MaxLevel));
            a.Add("\"max_count\":" + JsonExtensions.ToJson(this.MaxCount));
            a.Add("\"rebuild_facility_id\":" + ((this.RebuildFacilityId != null) ? JsonExtensions.ToJson(this.RebuildFacilityId) : "null"));
            a.Add("\"comment\":" + JsonExtensions.ToJson(this.Comment));
            a.Add("\"display_order\":" + JsonExtensions.ToJson(this.DisplayOrder));
            a.Add("\"can_build_home\":" + JsonExtensions.ToJson(this.CanBuildHome));
            a.Add("\"can_build_base\":" + JsonExtensions.ToJson(this.CanBuildBase));
            a.Add("\"in_build_menu\":" + JsonExtensions.ToJson(this.InBuildMenu));
            a.Add("\"is_material\":" + JsonExtensions.ToJson(this.IsMaterial));
            a.Add("\"should_reload\":" + JsonExtensions.ToJson(this.ShouldReload));
            a.Add("\"dependence_facility_group_mst\":" + ((this.DependenceFacilityGroupMst != null) ? ("[" + string.Join(",", this.DependenceFacilityGroupMst.Select((DependenceFacilityMasterGroup i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]") : "null"));
            a.Add("\"facility_level_mst\":[" + string.Join(",", this.FacilityLevelMst.Select((FacilityLevelMaster i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]");
            return "{" + string.Join(",", a.ToArray()) + "}";
        }

        public static FacilityMaster Parse(string json)
        {
            return JsonExtensions.Create<FacilityMaster>(LitJson.Solleren.JsonMapper.ToObject(json), (FacilityMaster)null);
        }

        public static List<FacilityMaster> ParseList(string json)
        {
            return JsonExtensions.Create<List<FacilityMaster>>(LitJson.Solleren.JsonMapper.ToObject(json), (List<FacilityMaster>)null);
        }

        /// <summary>
        /// Empty is 0, so a default-initialised int FacilityId compares equal to Empty.
        /// </summary>
        public enum FacilityIdDefinitions
        {
            Empty = 0,
            Resource_Money = 100,
            Resource_Money2 = 101,
            Resource_Money3 = 102,
            Resource_Mana = 110,
            Resource_Mana2 = 111,
            Resource_Mana3 = 112,
            Resource_Crystal = 120,
            Resource_Barren = 130,
            Castle = 200,
            Fort = 201,
            Fire_Altar = 202,
            Water_Altar = 203,
            Wind_Altar = 204,
            Earth_Altar = 205,
            Inn = 206,
            Private_House = 207,
            Mana_Tree = 208,
            Storehouse = 209,
            Market = 210,
            Mews = 211,
            Blacksmith = 212,
            Protector_Factory = 213,
            Life_Fountain = 214,
            Battery = 215,
            Laboratory = 216,
            Fame_Facility = 217,
            Rampart = 218,
            Territory = 219,
            Light_Altar = 220,
            Dark_Altar = 221,
            Guild = 222,
            Big_Private_House = 223,
            Store = 224,
            Magic_Square = 225,
            Obelisk = 226,
            Mana_Mining_Place = 227,
            Bar = 228,
            Jewelry = 229,
            Mana_Altar = 230,
            Restaurant = 231,
            Farm = 232,
            Field = 233,
            Magic_Store = 234,
            Casino = 235,
            Spell_Book_Store = 236,
            Apartment_House = 237,
            Magical_Farm = 238,
            Mana_Refinery = 239,
            Magic_Refinery = 240,
        }
    }
}
