/*
 * Works out whether a facility panel can be built or upgraded, and how, from the city's facility
 * queue and the master data. CheckCanBuild is the entry point. It records the facility and the
 * level master to build, and switches to a rebuild target when the level is at its maximum. It
 * then stores one BuildStates value and CanBuildFacility. The charge and resource checks read the
 * masters that call leaves behind, and use the rebuild pair whenever CanRebuild is set, so
 * CheckCanBuild has to run before CheckSufficiency.
 */
using System;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Views;

public class FacilityBuildHelper
{
    /// <summary>
    /// Each value is its own bit, but the code here only ever assigns one value at a time and
    /// compares with ==, so states are not combined.
    /// </summary>
    [Flags]
    public enum BuildStates
    {
        None = 1 << 0,
        CanFreeBuild = 1 << 1, //建設可能
        CanChargeBuild = 1 << 2,	//課金建設可能
        IsBuildQueueMax = 1 << 3,	
        IsDestroying = 1 << 4,
        IsLevelMax = 1 << 5,
        IsBuildCountMax = 1 << 6
    }

    public FacilityMaster CurrentFacilityMaster{ get; private set; }
    public FacilityLevelMaster CurrentFacilityLevelMaster{ get; private set; }
    public FacilityMaster RebuildFacilityMaster{ get; private set; }
    public FacilityLevelMaster RebuildFacilityLevelMaster { get; private set; }

    public Facility CurrentFacility{ get; private set; }
    public BuildStates BuildState { get; private set; }
    /// <summary>
    /// Read from the queue on every access, for the stored facility's village and panel, so it is
    /// only usable once CheckCanBuild has stored a non-null facility.
    /// </summary>
    public int CurrentLevel { get { return GameModel.Current.City.FacilityQueue.GetCurrentLevel(CurrentFacility.VillageId, CurrentFacility.PanelId) ; } }
    public bool IsFirstBuild{ get; private set; }
    public bool IsCurrentBuilding{ get; private set; }
    public bool CanBuildFacility{ get; private set; }
    public bool IsSufficientResources{ get; private set; }

    public FacilityBuildHelper()
    {
        // None is 1, so the enum's default of 0 would match no named state; this puts the helper
        // at None from the start.
        this.BuildState = BuildStates.None;
    }

    public void Init()
    {
        CurrentFacility = null;
        CurrentFacilityLevelMaster = null;
    }

    public void CheckCanBuild(Facility facility, FacilityMaster master)
    {
        var cityModel = GameModel.Current.City;
        // Must be assigned before CheckIsFirstBuildAndIsCurrentBuilding, which matches queue items
        // against this property rather than against its argument.
        CurrentFacility = facility;
        CurrentFacilityMaster = master;
        CurrentFacilityLevelMaster = CurrentFacilityMaster.GetFacilityLevelMaster(1);

        var nextState = BuildStates.None;
        // Reset before any state is computed, because CanChargeBuild picks the rebuild level
        // master whenever this flag is true.
        CanRebuild = false;

        CheckIsFirstBuildAndIsCurrentBuilding(facility);

        if (facility != null)
        {
            // 建設前の施設(更地等)なら再建築可能施設を使用する
            if (CurrentFacility.IsRebuildPreparation)
            {
                if (CurrentFacilityMaster.RebuildFacilityId.HasValue)
                {
                    // The level 1 master read above still comes from the original master; the
                    // branches below overwrite it except when the rebuild path is taken.
                    CurrentFacilityMaster = GameModel.Current.Master.GetFacilityMaster(CurrentFacilityMaster.RebuildFacilityId);
                }
            }
            int level = cityModel.FacilityQueue.GetCurrentLevel(facility.VillageId, facility.PanelId);
            if (CurrentFacilityMaster.MaxLevel > level)
            {
                // For example, at level 3 of a facility with MaxLevel 5, the level 4 master
                // becomes the one checked for charge building and costs.
                int nextLevel = level + 1;
                CurrentFacilityLevelMaster = CurrentFacilityMaster.GetFacilityLevelMaster(nextLevel);

                nextState = GetBuildState(facility, cityModel);
            }
            else
            {
                if (CurrentFacilityMaster.RebuildFacilityId.HasValue)
                {
                    // Set before GetBuildState so the charge check inside it uses the rebuild
                    // level master; a maxed facility is thus judged as a level 1 build of its
                    // rebuild target.
                    CanRebuild = true;
                    RebuildFacilityMaster = GameModel.Current.Master.GetFacilityMaster(CurrentFacilityMaster.RebuildFacilityId);
                    RebuildFacilityLevelMaster = RebuildFacilityMaster.GetFacilityLevelMaster(1);
                    nextState = GetBuildState(facility, cityModel);
                }
                else
                {
                    // Left null here; CheckSufficiency then falls back to the master's level 1
                    // entry.
                    CurrentFacilityLevelMaster = null;
                    nextState = BuildStates.IsLevelMax;
                }
            }
        }
        else //更地の場合
        {
            // An empty lot keeps CanRebuild false, so the charge check here uses the level 1
            // master of the given master.
            if (CanBuildByFacilityQueueLimit())
            {
                if (CanChargeBuild())
                {
                    nextState = BuildStates.CanChargeBuild;
                }
                else
                {
                    nextState = BuildStates.CanFreeBuild;
                }
            }
            else
            {
                nextState = BuildStates.IsBuildQueueMax;
            }
        }
        
        this.BuildState = nextState;
        // True only for the two buildable states; IsDestroying, IsBuildQueueMax and IsLevelMax all
        // leave it false.
        CanBuildFacility = CanBuildByFacilityQueueLimit() && (BuildState == BuildStates.CanChargeBuild || BuildState == BuildStates.CanFreeBuild);
    }

    /// <summary>
    /// Charge building wins over free building whenever both are possible, and a pending
    /// destruction on the panel overrides whatever the queue checks produced.
    /// </summary>
    BuildStates GetBuildState(Facility facility, CityModel cityModel)
    {
        var nextState = BuildStates.None;
        if (CanBuildByFacilityQueueLimit())
        {
            if (CanChargeBuild())
            {
                nextState = BuildStates.CanChargeBuild;
            }
            else
            {
                nextState = BuildStates.CanFreeBuild;
            }
        }
        else
        {
            nextState = BuildStates.IsBuildQueueMax;
        }
        if (cityModel.FacilityQueue.CheckDestroying(facility.VillageId, facility.PanelId))
        {
            nextState = BuildStates.IsDestroying;
        }
        return nextState;
    }

    /// <summary>
    /// 施設キューの制限数以内か 
    /// </summary>
    /// <returns></returns>
    public bool CanBuildByFacilityQueueLimit()
    {
        // Checks the city's current village, not the facility's own village; a free slot or an
        // available charged slot is enough on its own.
        var cityModel = GameModel.Current.City;
        var villageId = cityModel.CurrentVillageId;
        var canBuildByFacilityQueueLimit = cityModel.FacilityQueue.CheckBuildOrExtendByFree(villageId);
        return canBuildByFacilityQueueLimit || CanChargeBuild();
    }
        

    bool CanChargeBuild()
    {
        return CanRebuild ? CanChargeBuild(RebuildFacilityLevelMaster) : CanChargeBuild(CurrentFacilityLevelMaster);
    }

    /// <summary>
    /// True only when the queue can be extended by charge, the add-queue charge item exists and is
    /// on sale, and a level master is present; a null level master always gives false.
    /// </summary>
    bool CanChargeBuild(FacilityLevelMaster levelMaster)
    {
        var cityModel = GameModel.Current.City;
        var villageId = cityModel.CurrentVillageId;
        var isBuildExtendByCharge = cityModel.FacilityQueue.CheckBuildOrExtendByCharge(villageId);

        var addQueue = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_QUEUE);
        var isAddQueue = (addQueue != null && addQueue.IsSold && levelMaster != null);

        return isBuildExtendByCharge && isAddQueue;        
    }

    /// <summary>
    /// An empty build queue counts as a first build, even for an empty lot. In a non-empty queue
    /// the first item with a matching panel id sets both flags, and no match leaves both false.
    /// </summary>
    void CheckIsFirstBuildAndIsCurrentBuilding(Facility facility)
    {
        var cM = GameModel.Current.City;

        bool isFirstBuild = false;
        bool isCurrentBuilding = false;

        var buildItems = cM.FacilityQueue.GetBuildItem(cM.CurrentVillageId);

        if (buildItems.Count > 0)
        {
            if (facility == null)
            {
                isFirstBuild = false;
            }
            else
            {
                foreach (var queueFacilityItem in buildItems)
                {
                    if(queueFacilityItem.PanelId == this.CurrentFacility.PanelId)
                    {
                        isFirstBuild = cM.FacilityQueue.CheckIsFirstBuild(queueFacilityItem.QueueId);
                        isCurrentBuilding = queueFacilityItem.IsBuildItem;
                        break;
                    }
                }
            }
        }
        else
        {
            isFirstBuild = true;
        }

        this.IsFirstBuild = isFirstBuild;
        this.IsCurrentBuilding = isCurrentBuilding;
    }

    /// <summary>
    /// 資源チェック
    /// </summary>
    /// <param name="resources">mana, money, crystal, </param>
    /// <returns></returns>
    public bool CheckSufficiency(ResourceStatus resources)
    {
        return CanRebuild ? CheckSufficiency(resources, RebuildFacilityMaster, RebuildFacilityLevelMaster) : CheckSufficiency(resources, CurrentFacilityMaster, CurrentFacilityLevelMaster);
    }

    /// <summary>
    /// Build costs are read from the level master after the fallback with no null check, so the
    /// arguments must lead to a level master; the result is also kept in IsSufficientResources.
    /// </summary>
    bool CheckSufficiency(ResourceStatus resources, FacilityMaster master, FacilityLevelMaster levelMaser)
    {
        if (levelMaser == null && master != null)
        {
            levelMaser = master.FacilityLevelMst.Find(x => x.Level == 1); //研究所のマスター取得のために追加
        }
        IsSufficientResources = resources.CheckSufficiency(GameModel.Current.Now,
                                                levelMaser.BuildCost.Mana, levelMaser.BuildCost.Money, levelMaser.BuildCost.Crystal);

        return IsSufficientResources;
    }

    /// <summary>
    /// Set only by CheckCanBuild: true when the facility is at its maximum level and its master
    /// names a rebuild facility.
    /// </summary>
    public bool CanRebuild
    {
        get;
        private set;
    }
}
