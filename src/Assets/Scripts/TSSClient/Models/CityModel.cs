/*
 * Tracks the villages, facility queue and resource status of one GameModel. The constructor
 * subscribes to VillageSet.Loaded and hands the matching unsubscription to Disposer. On each
 * interval tick the class re-raises ResourceUpdated, checks whether the fame refresh time has
 * passed, and advances the facility queue. The current village id falls back lazily to the castle.
 * A load that leaves no current village resets the selection and reports an error through
 * Game.HandleRpcoderException. UpdateResource replaces the whole resource status and schedules the
 * next fame synchronization.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.Models.Tasks;
using UnityEngine;

namespace FennoRo.Models
{
    public class CityModel : ModelBase
    {
        /// <summary>
        /// -1 means no village has been chosen; the getter resolves it to the home base on first
        /// read.
        /// </summary>
        int _currentVillageId = -1;
        VillageSet _villages;
        FacilityQueue _facilityQueue;

        public CityModel(GameModel game) : base(game)
        {
            _villages = new VillageSet();
            _facilityQueue = new FacilityQueue(_villages, game);

            _villages.Loaded += OnVillageLoaded;
            Disposer.Add(() => _villages.Loaded -= OnVillageLoaded);
        }

        public event Action<Village> CurrentVillegeChanged;

        public event Action<ResourceStatus> ResourceUpdated;

        override protected IEnumerable<IDisposable> RegisterIntervalUpdate(IUpdater updater)
        {
            yield return updater.RegisterIntervalUpdate(30, Update);
            yield return updater.RegisterIntervalUpdate(30, () => _facilityQueue.Update(Game.Now));
        }

        public VillageSet Villages
        {
            get
            {
                return _villages;
            }
        }

        public FacilityQueue FacilityQueue
        {
            get
            {
                return _facilityQueue;
            }
        }
        
        public int CurrentVillageId
        {
            get
            {
                // A read can assign the id through the setter and so raise CurrentVillegeChanged.
                // If no castle exists, the id stays -1 and no event fires.
                if (_currentVillageId == -1)
                {
                    CurrentVillageId = HomeBaseVillageId;
                }
                return _currentVillageId;
            }
            set
            {
                _currentVillageId = value;
                if (_currentVillageId == -1) return;
                if (CurrentVillegeChanged != null)
                {
                    CurrentVillegeChanged(CurrentVillage);
                }
            }
        }

        public Village CurrentVillage
        {
            get
            {
                return Villages.GetById(CurrentVillageId);
            }
        }

        public bool CheckHasFacirity(int villageId, int facilityId)
        {
            var v = Villages.GetById(villageId);
            return v != null ? v.Facility.Any(x => x.FacilityId == facilityId) : false;
        }

        public int HomeBaseVillageId
        {
            get
            {
                // Returns the first castle in the set's enumeration order, or -1 when there are no
                // villages or no castle.
                if (Villages.FirstOrDefault() != null)
                {
                    foreach (var village in Villages)
                    {
                        if (village.IsCastle)
                        {
                            return village.VillageId;
                        }
                    }
                }
                return -1;
            }
        }

        private void OnVillageLoaded(IEnumerable<Village> villages)
        {
            if (CurrentVillage == null)
            {
                // 自分の拠点がレスポンスに含まれなかった場合
                // 最初の城に切り替える
                CurrentVillageId = HomeBaseVillageId;

                var ex = new RpcoderException("RETENTION", TermDefinition.Instance.IsMissingVillage, null);
                Game.HandleRpcoderException(new[] { ex });
            }
            // The home base is looked up in the freshly loaded batch; its ExtensionFlg unlocks the
            // village extension advice.
            var homebase = villages.FirstOrDefault(x => x.VillageId == HomeBaseVillageId);
            if (homebase != null && homebase.ExtensionFlg == true)
            {
                GameModel.Current.Advice.UnlockVillageExtension();
            }
        }

        /// <summary>
        /// 城の拡張を作りかけなのも含めて、次に建てる城のインデックスを返す
        /// </summary>
        /// <returns></returns>
        public int? GetNextVillageIndex()
        {
            // Example: one village of type 2 plus one queued operation of kind 206 gives index 2.
            // If the master list has 3 entries the result is 2; if it has 2, the result is null.
            var facilityList = GameModel.Current.Master.RequireFameForVillageMaster;
            int villageIndex = 0;

            // 城拡張をカウント
            foreach (var v in GameModel.Current.City.Villages)
            {
                if (v.VillageType == 2)
                {
                    villageIndex++;
                }
            }

            // 作り中をカウント
            foreach (var t in GameModel.Current.Map.TerritoryQueue)
            {
                if (t.OperationKindId == 206)
                {
                    villageIndex++;
                }
            }

            return villageIndex < facilityList.Count ?
                (int?)villageIndex :
                null;
        }

        public ResourceStatus ResourceStatus
        {
            get { return _resourceStatus; }
        }
        private ResourceStatus _resourceStatus;

        /// <summary>
        /// Needs a status set earlier by UpdateResource, because _resourceStatus starts unset.
        /// </summary>
        public void AddMana(int mana)
        {
            _resourceStatus.CurrentResource.Mana += mana;
            RaiseUpdateResource();
        }

        /// <summary>
        /// A null resource is stored but raises nothing and leaves the fame date unchanged.
        /// Otherwise the fame refresh is set NextTime seconds after Game.Now.
        /// </summary>
        public void UpdateResource(ResourceStatus resource)
        {
            _resourceStatus = resource;
            if (_resourceStatus != null)
            {
                _resourceStatus.Touch(GameModel.Current.Now);
                RaiseUpdateResource();
                updateFameDate = Game.Now.AddSeconds(resource.Fame.NextTime);
            }
        }

        public void RaiseUpdateResource()
        {
            if (_resourceStatus != null && ResourceUpdated != null)
                ResourceUpdated(_resourceStatus);
        }

        void Update()
        {
            RaiseUpdateResource();
            UpdateFame();
        }

        DateTime? updateFameDate;

        /// <summary>
        /// Once Game.Now is past updateFameDate, the date is cleared so the sync starts only once.
        /// The next date is set when UpdateResource runs again. Example: with NextTime 90, the sync
        /// starts on the first tick more than 90 seconds later.
        /// </summary>
        void UpdateFame()
        {
            if (Game.LoginInfo.IsLogin == false)
            {
                return;
            }

            if (updateFameDate.HasValue == false)
            {
                return;
            }

            var current = Game.Now;
            var res = DateTime.Compare(current, updateFameDate.Value);

            if (res > 0)
            {
                updateFameDate = null;
                Game.StartBackgroundTask(Game.SynchronizeAsync());
            }
        }
    }
}
