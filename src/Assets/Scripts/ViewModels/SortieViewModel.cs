/*
 * Holds the dispatch panel's selection (village, unit tab, target tile) and the troop statuses and
 * permission flags fetched from the server, and announces changes through events. Setting
 * CurrentVillageId raises SelectedVillageChanged; setting CurrentTabNo raises SelectedUnitChanged
 * and then StatusChanged. LoadStatus fetches statuses for the current village and tile, turns the
 * flags into IsDispatch and IsReinforcement, then raises StatusLoaded and StatusChanged. Arrival
 * times come from the straight-line distance between the unit's village and the tile.
 */
using System;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Models.Tasks;
using UnityEngine;

namespace FennoRo.ViewModels
{
    public class SortieViewModel : IDisposable
    {
        public SortieViewModel(GameModel game)
        {
            _game = game;
            _card = game.Card;
            _city = game.City;
        }
		
		/// <summary>
		/// A server code, where 0 means allowed. LoadStatus copies that result into IsDispatch, and
		/// ReinforcementFlg into IsReinforcement in the same way.
		/// </summary>
		public int DispatchFlg{ get; set; }
		
		public int ReinforcementFlg{ get; set; }
		
		public bool IsDispatch{get;set;}
		
		public bool IsReinforcement{get;set;}
		
        public int CurrentVillageId
        {
            get { return _currentVillageId; }
            set
            {
                _currentVillageId = value;
                // The handler receives CurrentVillage looked up from the new id. It fires even
                // when the value is unchanged.
                var handler = SelectedVillageChanged;
                if (handler != null)
                    handler(CurrentVillage);
            }
        }
		
        public int CurrentTileX { get; set; }
        public int CurrentTileY { get; set; }

        public int? TgtVillageId { get; set; }

        public Village CurrentVillage
        {
            get { return _city.Villages.GetById(CurrentVillageId); }
        }

        public int CurrentTabNo
        {
            get { return _currentTabNo; }
            // Any assignment, including the current value, raises both events again.
            // SortieView.Reload relies on this.
            set
            {
                _currentTabNo = value;
                var handler = SelectedUnitChanged;
                if (handler != null)
                    handler(CurrentUnit);
                RaiseStatusChanged();
            }
        }

        /// <summary>
        /// Looked up again on every read from the current village's units. A tab index at or beyond
        /// the count gives null.
        /// </summary>
        public Unit CurrentUnit
        {
            get
            {
                var units = _card.Units.GetByVillageId(CurrentVillageId);
                var unit = CurrentTabNo < units.Count ? units[CurrentTabNo] : null;
                return unit;
            }
        }

        /// <summary>
        /// Set by the last successful LoadStatus; null before that.
        /// </summary>
        public string WarningTroopAllianceMember { get; private set; }

        /// <summary>
        /// Null until a load succeeds or when there is no current unit. Otherwise it is the loaded
        /// status whose UnitId matches, or null if none does.
        /// </summary>
        public UnitTroopStatus CurrentUnitTroopStatus
        {
            get
            {
                if (_loadedStatuses == null)
                    return null;
                if (CurrentUnit == null)
                    return null;
                foreach (var ust in _loadedStatuses)
                {
                    if (ust.UnitId == CurrentUnit.UnitId)
                        return ust;
                }
                return null;
            }
        }

        public TimeSpan GetArrivalRequiredTimeOfCurrentUnit()
        {
            return GetArrivalRequiredTime(CurrentUnitTroopStatus,
                CurrentTileX, CurrentTileY);
        }

        /// <summary>
        /// Expects non-null data. Hours are distance divided by UnitMove, times the user's travel
        /// ratio as a percentage. For a village at (0,0), tile (3,4), UnitMove 5 and ratio 100, the
        /// result is 5/5 = 1 hour. A UnitMove of 0 or less gives zero.
        /// </summary>
        public static TimeSpan GetArrivalRequiredTime(UnitTroopStatus data, int tileX, int tileY)
        {
            var unit = GameModel.Current.Card.Units.GetById(data.UnitId);
            var village = GameModel.Current.City.Villages.GetById(unit.VillageId);
            var arrowVector = new Vector2(tileX - village.VillageX, tileY - village.VillageY);
            float time = data.UnitMove <= 0 ? 0f : arrowVector.magnitude / (float)data.UnitMove;
            time *= (GameModel.Current.User.TravelTimeRatioOfTroops * 0.01f);
            var span = TimeSpan.FromHours(time);
            return span;
        }

        /// <summary>
        /// A zero or negative span leaves the current game time unchanged.
        /// </summary>
        public static string GetArrivalTimeString(TimeSpan span)
        {
            var time = GameModel.Current.Now;
            if (span.Ticks > 0)
                time += span;
            return string.Format("{0:yyyy/MM/dd HH:mm:ss}", time);
        }

        public string GetArrivalTimeStringOfCurrentUnit()
        {
            var span = GetArrivalRequiredTime(CurrentUnitTroopStatus,
                CurrentTileX, CurrentTileY);
            return GetArrivalTimeString(span);
        }

        public void DispatchUnit(int moveType)
        {
            // Sends the request with no completion callback.
            _card.BattleQueue.DispatchUnit(
                CurrentUnit.UnitId,
                moveType,
                CurrentTileX,
                CurrentTileY,
                null
            );
        }

        /// <summary>
        /// The indicator starts here and ends when the task completes, whether or not it failed. On
        /// error nothing else changes, so the previous flags, statuses and warning remain.
        /// </summary>
        public void LoadStatus()
        {
            GameModel.Current.IndicatorController.BeginIndicator();
            _game.StartTask(
                _game.Api.GetUnitTroopStatusAsync(
                    CurrentVillageId,
                    CurrentTileX,
                    CurrentTileY
                ).OnComplete(t =>
                {
                    GameModel.Current.IndicatorController.EndIndicator();
                    if (t.Error == null)
                    {
                        _loadedStatuses = t.Result.UnitTroopStatus;
						DispatchFlg = t.Result.CanDispatchFlg;
						ReinforcementFlg = t.Result.CanReinforceFlg;
						if(DispatchFlg == 0){ IsDispatch = true;}else{ IsDispatch = false; }
						if(ReinforcementFlg == 0){ IsReinforcement = true;}else{ IsReinforcement = false; }
                        WarningTroopAllianceMember = t.Result.TroopAllianceMemberMessage;
                        var handler1 = StatusLoaded;
                        if (handler1 != null)
                            handler1(CurrentUnitTroopStatus, CurrentTileX, CurrentTileY);
                        RaiseStatusChanged();
                    }
                })
            );
        }

        void RaiseStatusChanged()
        {
            var handler = StatusChanged;
            if (handler != null)
                handler(CurrentUnitTroopStatus, CurrentTileX, CurrentTileY);
        }

        public void Dispose()
        {
        }

        GameModel _game;
        CardModel _card;
        CityModel _city;
        int _currentVillageId;
        int _currentTabNo;

        IEnumerable<UnitTroopStatus> _loadedStatuses;

        public event Action<Village> SelectedVillageChanged;
        public event Action<Unit> SelectedUnitChanged;
        public event Action<UnitTroopStatus, int, int> StatusLoaded;
        public event Action<UnitTroopStatus, int, int> StatusChanged;
    }
}
