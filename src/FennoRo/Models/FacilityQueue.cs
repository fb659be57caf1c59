/*
 * Keeps facility build, level-up, rebuild and removal operations as queue items, and keeps each
 * village's facilities, population and resources in step with them. Build, Extend and Rebuild go
 * through BuildInternal, which waits for facility master data and then runs BuildInternalSync.
 * That method deducts the cost, adds a placeholder item, calls the API, and then either swaps in
 * the server's item or refunds the cost. When the base queue reports a finished item,
 * OnOperationFinished sends it to BuildFinished or DestroyFinished, which change level and
 * population. Around each queue update, rebuild-preparation flags are recomputed and the master's
 * list of buildable facilities is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FennoRo.Models.Tasks;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.Models;

using UnityEngine;

namespace FennoRo.Models
{
	public class FacilityQueue : Queue<QueueFacility>
	{
		/// <summary>
		/// 拠点セット.
		/// </summary>
		private VillageSet _villages;
		
		/// <summary>
		/// 撤去処理を行っているアイテム数.
		/// </summary>
		private int _temporaryDestroyItemNum;
		
		/// <summary>
		/// 初期化.
		/// </summary>
		/// <param name="villages"></param>
		/// <param name="game"></param>
		public FacilityQueue(VillageSet villages, GameModel game)
		{
			this._villages = villages;
			this.Game = game;
			this.QueueType = QueueType.Facility;
			// Both handlers are attached here: after every queue change the buildable-facility
			// list is refreshed, and before one the rebuild-preparation flags are recomputed from
			// the queue's contents.
			Updated += OnUpdated;
			BeforeUpdated += OnBeforeUpdated;
		}
		
		private void OnBeforeUpdated(QueueUpdateType type, IEnumerable<QueueFacility> items)
		{
			CheckRebuildPreparation ();
		}

		/// <summary>
		/// アイテムが更新された場合の処理
		/// </summary>
		/// <param name="type"></param>
		/// <param name="items"></param>
		private void OnUpdated(QueueUpdateType type, IEnumerable<QueueFacility> items)
		{
			Game.Master.UpdateCanBuildFacility(this._villages);
		}

		/// <summary>
		/// アイテム処理の完了時の処理
		/// </summary>
		/// <param name="finishedItem"></param>
		protected override void OnOperationFinished(QueueFacility finishedItem)
		{
			// Only Build, LevelUp, Rebuild and Remove have handlers; an item of any other kind
			// finishes with no local change.
			switch((QueueOperationKind)finishedItem.OperationKindId) {
			case QueueOperationKind.Build:
			case QueueOperationKind.LevelUp:
			case QueueOperationKind.Rebuild:
				BuildFinished(finishedItem);
				break;
			case QueueOperationKind.Remove:
				DestroyFinished(finishedItem);
				break;
			}
		}

		/// <summary>
		/// 建設の完了.
		/// </summary>
		/// <param name="q"></param>
		private void BuildFinished(QueueFacility q)
		{
			Village village = _villages.GetById(q.VillageId);
			if (village == null) {
				UnityEngine.Debug.LogWarning("Invalid:" + q);
				return;
			}
			Facility f = village.GetFacility(q.PanelId);
			// The level is raised before population is added, so the lookup uses the new level.
			// Example: level 4 becomes 5, and level 5's population is added.
			f.FacilityLevel += 1;
			FacilityMaster master = Game.Master.GetFacilityMaster(f.FacilityId);
			// Going past MaxLevel only happens after StartRebuild has not swapped the facility. In
			// that case the population of the rebuild target's level 1 is added. Example: with
			// MaxLevel 5, level 6 adds the target's level-1 population.
			if (f.FacilityLevel > master.MaxLevel) {
				var fMaster = Game.Master.GetFacilityMaster(master.RebuildFacilityId);
				village.Population += fMaster.GetFacilityLevelMaster(1).Population;
			} else {
				village.Population += master.GetFacilityLevelMaster(f.FacilityLevel).Population;
			}
			// A rebuild replaces the old facility, so its whole population up to its max level is
			// taken away. If PastFacilityId has no master, the current master is used instead.
			// Example: new level 1 adds 10 and the past total is 30, so the net change is -20.
			if ((QueueOperationKind)q.OperationKindId == QueueOperationKind.Rebuild) {
				var fMaster = Game.Master.GetFacilityMaster(f.PastFacilityId);
				var pastTotal = 0;
				if (fMaster != null) {
					pastTotal = fMaster.GetTotalPopulation(fMaster.MaxLevel);
				} else {
					pastTotal = master.GetTotalPopulation(master.MaxLevel);
				}
				village.Population -= pastTotal;
			}
			
			// If the panel still has other build items and the facility has just reached MaxLevel,
			// StartRebuild switches it to the rebuild target at level 0, so the next item raises
			// it to level 1.
			if (GetBuildItem(village.VillageId, q.PanelId).Any(
					x => (x.QueueId != q.QueueId))) {
				// キューに次のアイテムが存在する場合
				if (f.FacilityLevel == master.MaxLevel) {
					StartRebuild(village, f);
				}
			} else {
				// キューが空の場合
				f.IsBuilding = false;
				f.IsRebuilding = false;
			}
			// Facilities whose master sets ShouldReload start a full synchronization as a
			// background task.
			if (master.ShouldReload) {
				Game.StartTask(Game.SynchronizeAsync());
			}
		}

		/// <summary>
		/// 降格開始.
		/// </summary>
		/// <param name="village"></param>
		/// <param name="facility"></param>
		private void StartRebuild(Village village, Facility facility)
		{
			// Returns with nothing changed when the master, its RebuildFacilityId or the target
			// master is missing; the facility then keeps its id and level.
			var master = Game.Master.GetFacilityMaster(facility.FacilityId);
			if (master == null) {
				return;
			}
			if (!master.RebuildFacilityId.HasValue) {
				return;
			}
			var rebuildMaster = Game.Master.GetFacilityMaster(master.RebuildFacilityId.Value);
			if (rebuildMaster == null) {
				return;
			}
			facility.IsRebuilding = true;
			facility.IsRebuildPreparation = false;
			facility.IsBuilding = false;
			// Swaps in the target id and keeps the old one in PastFacilityId. Cancel and the build
			// error path read PastFacilityId to restore the facility at the old master's MaxLevel.
			facility.FacilityId = rebuildMaster.FacilityId;
			// キューを使って処理するためレベル0に戻す.
			facility.FacilityLevel = 0;
			facility.PastFacilityId = master.FacilityId;
			village.UpdateFacility(facility);
		}

		/// <summary>
		/// 撤去の完了.
		/// </summary>
		/// <param name="q"></param>
		private void DestroyFinished(QueueFacility q) {
			Village village = _villages.GetById(q.VillageId);
			if (village == null) {
				UnityEngine.Debug.LogWarning("Invalid:" + q);
				return;
			}
			Facility f = village.GetFacility(q.PanelId);
			FacilityMaster master = Game.Master.GetFacilityMaster(f.FacilityId);
			// The population of every level up to the current one is taken away before the
			// facility leaves the village. A sync is then started.
			village.Population -= master.GetTotalPopulation(f.FacilityLevel);
			village.RemoveFacility(q.PanelId);
			Game.StartTask(Game.SynchronizeAsync());
		}

		/// <summary>
		/// 指定されたアイテムが最後の施設建設アイテムであるかを判定.
		/// </summary>
		/// <param name="queueId"></param>
		/// <returns></returns>
		public bool CheckLastBuild(int queueId)
		{
			QueueFacility queue = GetById(queueId);
			var buildItems = GetBuildItem(queue.VillageId, queue.PanelId);

			// Returns false when any other build item on the same panel has a higher QueueId. The
			// placeholder id int.MaxValue therefore always counts as last. Example: with ids 10
			// and 12, 12 is last and 10 is not.
			foreach(var q in buildItems){
				if(q.QueueId > queueId){
					
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 指定されたアイテムがパネルの最初の施設建設アイテムであるかを判定.
		/// </summary>
		/// <param name="queueId"></param>
		/// <returns></returns>
		public bool CheckFirstBuildOnPanel(int queueId)
		{
			QueueFacility queue = GetById(queueId);
			var buildItems = GetBuildItem(queue.VillageId, queue.PanelId);

			// "First" means first in the queue's enumeration order, not the lowest QueueId;
			// GetBuildItem keeps that order.
			var firstItem = buildItems.FirstOrDefault();
			if (firstItem != null && firstItem.QueueId == queueId) {
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// 指定されたアイテムが拠点の最初の施設建設アイテムであるかを判定.
		/// </summary>
		/// <param name="queueId"></param>
		/// <returns></returns>
		public bool CheckIsFirstBuild(int queueId)
		{
			QueueFacility queue = GetById(queueId);
			// Same check as CheckFirstBuildOnPanel, but across every build item of the village
			// instead of one panel.
			var buildItems = GetBuildItem(queue.VillageId);
			
			var firstItem = buildItems.FirstOrDefault();
			if (firstItem != null && firstItem.QueueId == queueId) {
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// キャンセル時のレベルを取得.
		/// </summary>
		/// <param name="queueId"></param>
		/// <returns></returns>
		public int GetCurrentLevel(int queueId)
		{
			QueueFacility queue = GetById(queueId);
			
			var buildItems = this.GetOrderedItems(queue.VillageId, queue.PanelId);
			
			// count ends as the item's 1-based position in QueueId order. It is compared by
			// reference; if the item is not found, count is the list size plus one.
			var count = 1;
			foreach(var q in buildItems){
				if((object)q == (object)queue){
					break;
				}
				count++;
			}
			
			Facility facility = _villages.GetById(queue.VillageId).GetFacility(queue.PanelId);
			int currentLevel = count + facility.FacilityLevel;
			FacilityMaster master = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
			// Levels past MaxLevel belong to the rebuild target, so MaxLevel is taken off once.
			// Example: level 4, MaxLevel 5, third item: 3+4=7, giving 2.
			if (currentLevel > master.MaxLevel) {
				currentLevel -= master.MaxLevel;
			}
			return currentLevel;
		}

		/// <summary>
		/// キャンセル時のレベルを取得.
		/// </summary>
		/// <param name="villageId"></param>
		/// <param name="panelId"></param>
		/// <returns></returns>
		public int GetCurrentLevel(int villageId, int panelId)
		{
			var buildItems = GetOrderedItems(villageId, panelId);
			// Counts every pending build item on the panel, giving the level once all of them
			// finish. Example: level 2 with 2 items gives 4.
			var count = buildItems.Count;

			Facility facility = _villages.GetById(villageId).GetFacility(panelId);
			int currentLevel = count + facility.FacilityLevel;
			FacilityMaster master = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
			if (currentLevel > master.MaxLevel) {
				currentLevel -= master.MaxLevel;
			}
			return currentLevel;
		}

		/// <summary>
		/// 指定したパネルの建設アイテムのリストをキューIDでソートして返す.
		/// </summary>
		/// <param name="panelId"></param>
		/// <returns></returns>
		private List<QueueFacility> GetOrderedItems(int villageId, int panelId)
		{
			var buildItems = GetBuildItem(villageId, panelId);
			// The list is newly built, so sorting it does not reorder the queue itself.
			buildItems.Sort((QueueFacility x, QueueFacility y) => {
				return x.QueueId.CompareTo(y.QueueId);
			});
			return buildItems;
		}
		
		/// <summary>
		/// 指定したパネルの建設アイテムのリストを返す.
		/// </summary>
		/// <param name="panelId"></param>
		/// <returns></returns>
		private List<QueueFacility> GetBuildItem(int villageId, int panelId)
		{
			// Keeps items of the given village and panel whose kind is Build, LevelUp or Rebuild;
			// Remove items are left out.
			var result = new List<QueueFacility>();
			foreach (var item in this) {
				if (item.VillageId != villageId) {
					continue;
				}
				QueueOperationKind kind = (QueueOperationKind)item.OperationKindId;
				switch (kind) {
				case QueueOperationKind.Build:
				case QueueOperationKind.LevelUp:
				case QueueOperationKind.Rebuild:
					break;
				default:
					continue;
				}
				if (item.PanelId == panelId) {
					result.Add(item);
				}
			}
			return result;
		}
		
		/// <summary>
		/// 指定した拠点の建設アイテムのリストを返す.
		/// </summary>
		/// <param name="villageId"></param>
		/// <returns></returns>
		public List<QueueFacility> GetBuildItem(int villageId)
		{
			// Same filter as the panel overload without the panel check. The free and paid slot
			// checks count this list.
			var result = new List<QueueFacility>();
			foreach (var item in this) {
				if (item.VillageId != villageId) {
					continue;
				}
				QueueOperationKind kind = (QueueOperationKind)item.OperationKindId;
				switch (kind) {
				case QueueOperationKind.Build:
				case QueueOperationKind.LevelUp:
				case QueueOperationKind.Rebuild:
					break;
				default:
					continue;
				}
				result.Add(item);
			}
			return result;
		}
		
		/// <summary>
		/// 指定した拠点のアイテムのリストを完了予定日時でソートして返す.
		/// </summary>
		/// <param name="villageId"></param>
		/// <returns></returns>
		public List<QueueFacility> GetOrderedItems(int villageId)
		{
			var result = new List<QueueFacility>();
			foreach (var item in this) {
				if (item.VillageId != villageId) {
					continue;
				}
				result.Add(item);
			}
			// Unlike the panel overload, every kind is included, Remove too. The list is ordered
			// by the ReserveDate value, not by QueueId.
			result.Sort((QueueFacility x, QueueFacility y) => {
				return x.ReserveDate.CompareTo(y.ReserveDate);
			});
			return result;
		}
		
		/// <summary>
		/// 指定した拠点のキューにアイテムが存在する場合にはtrueを返す.
		/// </summary>
		/// <param name="villageId"></param>
		/// <returns></returns>
		public bool HasItem(int villageId)
		{
			// True for any item of the village, whatever its kind.
			foreach (var item in this) {
				if (item.VillageId == villageId) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 施設を建設できるかを判定. (追加時には無料の確認が入っているので、キューの空きだけを確認する).
		/// </summary>
		/// <returns></returns>
		public bool CheckBuildOrExtendByFree(int villageId)
		{
			// Build items include the int.MaxValue placeholder while its request is pending.
			// Example: 0 or 1 items means a free slot is open.
			return GetBuildItem(villageId).Count < 2;
		}

		/// <summary>
		/// 施設を建設できるかを判定.
		/// </summary>
		/// <returns></returns>
		public bool CheckBuildOrExtendByCharge(int villageId)
		{
			int i = GetBuildItem(villageId).Count;
			// Paid slots cover 2 to 4 build items. Example: 2, 3 or 4 items pass, 5 fails, and
			// fewer than 2 goes to the free check.
			return i < 5 && i >= 2;
		}

		/// <summary>
		/// 現在の施設が建設中であるかを判定する.
		/// </summary>
		/// <param name="panelId"></param>
		/// <returns></returns>
		public bool CheckBuilding(int villageId, int panelId)
		{
			return GetBuildItem(villageId, panelId).Count > 0;
		}

		/// <summary>
		/// 現在の施設が撤去中であるかを判定する.
		/// </summary>
		/// <param name="panelId"></param>
		/// <returns></returns>
		public bool CheckDestroying(int villageId, int panelId)
		{
			// Looks only at Remove items already in the queue, not removal requests still waiting
			// for the API.
			foreach(var item in GetDestroyingItem (villageId))
			{
				if (item.PanelId == panelId) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// 指定した拠点の撤去中の施設が存在するかを判定する.
		/// </summary>
		/// <param name="villageId"></param>
		/// <returns></returns>
		public bool CheckDestroyingByVillageId(int villageId)
		{
			// Adds removal requests sent but not yet answered, so the check holds before their
			// queue items arrive.
			return GetDestroyingItem(villageId).Count + this._temporaryDestroyItemNum > 0;
		}
		
		/// <summary>
		/// 指定した拠点の撤去アイテムのリストを返す.
		/// </summary>
		/// <param name="villageId"></param>
		/// <returns></returns>
		private List<QueueFacility> GetDestroyingItem(int villageId)
		{
			var result = new List<QueueFacility>();
			foreach (var item in this) {
				if (item.VillageId != villageId) {
					continue;
				}
				QueueOperationKind kind = (QueueOperationKind)item.OperationKindId;
				switch (kind) {
				case QueueOperationKind.Remove:
					break;
				default:
					continue;
				}
				result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// 建築キューの進行を繰り上げる.
		/// </summary>
		/// <param name="canceledItem">キャンセルしたキュー情報.</param>
		private void AdvanceBuildQueue(QueueFacility canceledItem)
		{
			// Only build items shift later ones; cancelling a removal changes no times.
			if (canceledItem.IsBuildItem) {
				var l = new List<QueueFacility>();
				var start = Game.Now;
				foreach (var item in this.GetBuildItem (canceledItem.VillageId)) {
					// Items created after the cancelled one are collected to be moved earlier. For
					// the others, start moves to the latest reserve time that is before the
					// cancelled item's and after now.
					if ( item.QueueId != canceledItem.QueueId 
					  && item.GetCreateDate () > canceledItem.GetCreateDate () ) {
						// 同じ拠点の建築アイテムを抽出.
						l.Add (item);
					} else if (item.GetReserveDate () < canceledItem.GetReserveDate () && item.GetReserveDate () > start) {
						start = item.GetReserveDate ();	// 前の建築の完了から開始
					}
				}
				// Example: now 10:00, A reserved 10:30, cancelled B 11:00, and C created after B
				// at 11:20. start is 10:30, span is 30 minutes, so C moves to 10:50.
				var span = DateTime.Parse(canceledItem.ReserveDate) - start;
				foreach (var item in l) {
					// 建設中の項目をキャンセルした場合はitem.GetCreateDate() - spanになる
					item.CreateDate = string.Empty + (item.GetCreateDate () - span);
					item.ReserveDate = string.Empty + (item.GetReserveDate () - span);
				}
			}
		}

		/// <summary>
		/// 建設 / 撤去のキャンセル.
		/// </summary>
		public void Cancel(int queueId)
		{
			// The local changes are made first while the item is still queued, because
			// CheckFirstBuildOnPanel and the count below look for it.
			var q = GetById(queueId);
			var village = _villages.GetById(q.VillageId);
			switch ((QueueOperationKind)q.OperationKindId)
			{
			case QueueOperationKind.Build:
				village.RemoveFacility(q.PanelId);
				break;
			case QueueOperationKind.LevelUp:
				var f = village.GetFacility(q.PanelId);
				// Only the panel's first build item is the one under way; cancelling a later one
				// leaves the facility marked as building.
				if (CheckFirstBuildOnPanel(q.QueueId)) {
					f.IsBuilding = false;
				}
				village.UpdateFacility(f);
				break;
			case QueueOperationKind.Rebuild:
				var f2 = village.GetFacility(q.PanelId);
				f2.IsRebuilding = false;
				f2.IsRebuildPreparation = false;
				var items = this.GetOrderedItems(q.VillageId, q.PanelId);
				// A count of 1 means the cancelled rebuild is the panel's only build item, so the
				// facility goes back to its past id at that master's MaxLevel.
				if (items.Count == 1) {
					f2.IsBuilding = false;
					var hasPast = f2.PastFacilityId.HasValue;
					f2.FacilityId = f2.PastFacilityId ?? f2.FacilityId;
					if (hasPast) {
						f2.FacilityLevel = Game.Master.GetFacilityMaster (f2.PastFacilityId).MaxLevel;
					}
					f2.PastFacilityId = null;
				}
				village.UpdateFacility(f2);
				break;
			case QueueOperationKind.Remove:
				var f3 = village.GetFacility(q.PanelId);
				f3.IsDestroying = false;
				village.UpdateFacility(f3);
				break;
			}

			// Later items are shifted while the cancelled item still carries its dates, and only
			// then is it removed.
			AdvanceBuildQueue (q);
			Remove(queueId);
			// Local state is already changed when the request is sent; on success the server's
			// resource status is applied.
			Game.StartTask(Game.Api.CancelQueueFacilityAsync(queueId).OnComplete(t => {
				if(t.Error == null) {
					Game.City.UpdateResource(t.Result.ResourceStatus);
				}
			}));
		}

		/// <summary>
		/// アイテムの上限数を増やして建設を開始する.
		/// </summary>
		public void Build(int villageId, int panelId, int facilityId, bool useCp)
		{
			// A level-0 placeholder facility is placed on the panel so it shows construction right
			// away. If the build request fails, the error path removes it.
			this.BuildInternal (villageId, panelId, facilityId, useCp, false, false);
			this.CreateDummyFacility (villageId, panelId, facilityId);
		}

		/// <summary>
		/// 建設中表示用の仮の施設を生成する.
		/// </summary>
		/// <param name="villageId">Village identifier.</param>
		/// <param name="panelId">Panel identifier.</param>
		/// <param name="facilityId">Facility identifier.</param>
		private void CreateDummyFacility(int villageId, int panelId, int facilityId)
		{
			var dummy = new Facility (villageId, panelId, facilityId, 0, true, false, false, null);
			_villages.GetById (villageId).UpdateFacility(dummy);
		}

		private void BuildInternal(int villageId, int panelId, int facilityId, bool useCp, bool isLevelUp, bool isRebuild)
		{
			// The build is deferred until the facility master data is ready, because
			// BuildInternalSync reads level masters and costs.
			this.Game.Master.AwaitFacilities().OnComplete (_ => {
				this.BuildInternalSync(villageId, panelId, facilityId, useCp, isLevelUp, isRebuild);
			});
		}

		/// <summary>
		/// 建設 (1つ目のキューアイテムから繰り上げ).
		/// </summary>
		private void BuildInternalSync(int villageId, int panelId, int facilityId, bool useCp, bool isLevelUp, bool isRebuild)
		{
			// If both isLevelUp and isRebuild are set, LevelUp wins.
			var operationKind = (int)QueueOperationKind.Build;
			if (isLevelUp) {
				operationKind = (int)QueueOperationKind.LevelUp;
			} else if (isRebuild) {
				operationKind = (int)QueueOperationKind.Rebuild;
			}

			// A rebuild always costs level 1 of the target; other builds cost the level after the
			// current one. Example: extending level 3 charges level 4.
			var level = 1;
			var village = Game.City.Villages.GetById(villageId);
			var facility = village.Facility.Find(x => x.PanelId == panelId);
			if (facility != null && !isRebuild)
			{
				level = facility.FacilityLevel + 1;
			}
			var levelMaster = Game.Master.GetFacilityMaster (facilityId).GetFacilityLevelMaster(level);
			// リソース計算
			ResourceSet cost = levelMaster.BuildCost;
			// The cost is taken locally before the API answers; the error branch adds the same
			// amounts back.
			Game.City.ResourceStatus.CurrentResource.Money -= cost.Money;
			Game.City.ResourceStatus.CurrentResource.Mana -= cost.Mana;
			Game.City.ResourceStatus.CurrentResource.Crystal -= cost.Crystal;

			// キュー処理
			int? toFacilityId = isLevelUp ? (int?)null : facilityId;
			var fMaster = GameModel.Current.Master.GetFacilityMaster (facilityId);
			if (fMaster != null) {
				var creaDate = GameModel.Current.Now.ToString();
				var now = GameModel.Current.Now;
				// The new item starts when the last build item of the village, in ReserveDate
				// order, finishes; otherwise it starts now. Example: last 12:00, TimeRequired 600
				// gives 12:10.
				var items = GetOrderedItems (villageId).FindAll(
					x => {
						return x.IsBuildItem == true;
					});
				if(items.Count > 0){
					now = DateTime.Parse(items.Last().ReserveDate);
				}
				var reserveDate = now.AddSeconds(fMaster.GetFacilityLevelMaster(level).TimeRequired).ToString();
				// The placeholder's QueueId is int.MaxValue so it can be removed by id when the
				// API answers.
				var q = new QueueFacility (int.MaxValue, creaDate, reserveDate, operationKind, villageId, panelId, null);
				Add (q);
			}

			// API要求
			if (useCp) {
				Game.IndicatorController.BeginIndicator ();
			}
			// The placeholder is removed whatever the result. It is then replaced by the server's
			// item, or the cost and facility state are rolled back.
			Game.StartTask(Game.Api.BuildFacilityAsync(villageId, panelId, toFacilityId, useCp).OnComplete(t => {
				Remove (int.MaxValue);	// 仮のアイテムを削除
				if (useCp) {
					Game.IndicatorController.EndIndicator ();
				}
				if(t.Error == null){
					var res = t.Result;
					// If the panel has no facility by the time the answer arrives, the placeholder
					// facility is created again before the server's item is added.
					var f = Game.City.Villages.GetById(res.Queue.VillageId).Facility.Find(x => x.PanelId == res.Queue.PanelId);
					if(f == null){	// 拠点が推移する前に生成されたもの対応.
						this.CreateDummyFacility(villageId, panelId, facilityId);
					}
					Add(res.Queue);
					Game.City.UpdateResource(res.ResourceStatus);
					if(res.UserPoint != null){
						Game.User.UserPoint = res.UserPoint;
					}
				}else{
					// エラー時はリソース戻し
					Game.City.ResourceStatus.CurrentResource.Money += cost.Money;
					Game.City.ResourceStatus.CurrentResource.Mana += cost.Mana;
					Game.City.ResourceStatus.CurrentResource.Crystal += cost.Crystal;
					var village2 = Game.City.Villages.GetById (villageId);
					facility = village2.Facility.Find(
						x => x.PanelId == panelId
					);
					// A level-0 facility that is not rebuilding came from a new build and is
					// removed. Otherwise, a level-0 facility with a past id goes back to the old
					// master at its MaxLevel.
					if (facility != null) {
						if (!facility.IsRebuilding && facility.FacilityLevel == 0) {
							village2.RemoveFacility (panelId);
						} else {
							var useFacId = (facility.PastFacilityId.HasValue && facility.FacilityLevel == 0);
							facility.FacilityId = useFacId ? facility.PastFacilityId.Value : facility.FacilityId;
							if (useFacId) {
								facility.FacilityLevel = Game.Master.GetFacilityMaster (facility.PastFacilityId).MaxLevel;
							}
							facility.PastFacilityId = null;
							village2.UpdateFacility (facility);
						}
						facility.IsRebuilding = false;
						facility.IsBuilding = false;
					}
				}
			}));
		}

		/// <summary>
		/// 拡張.
		/// </summary>
		public void Extend(int villageId, int panelId, bool useCp)
		{
			var village = _villages.GetById(villageId);
			var facility = village.GetFacility(panelId);
			// The facility is marked as building at once, while the API call is still pending.
			this.BuildInternal(villageId, panelId, facility.FacilityId, useCp, true, false);
			facility.IsBuilding = true;
			village.UpdateFacility(facility);
		}

		/// <summary>
		/// 降格.
		/// </summary>
		public void Rebuild(int villageId, int panelId, int facilityId, bool useCp)
		{
			var village = _villages.GetById(villageId);
			var facility = village.GetFacility(panelId);
			// If the panel has no build items, the facility switches to the target now. Otherwise
			// it stays in preparation until BuildFinished or CheckStartRebuid starts it.
			facility.IsRebuildPreparation = true;
			var isFirstItem = this.GetBuildItem(villageId, panelId).Count == 0;
			if (isFirstItem) {
				StartRebuild(village, facility);
			}
			this.BuildInternal(villageId, panelId, facilityId, useCp, false, true);
		}

		/// <summary>
		/// ローカルの撤去アイテム数を初期化する.
		/// </summary>
		public void ClearTemporaryDestroyItemNum()
		{
			this._temporaryDestroyItemNum = 0;
		}

		/// <summary>
		/// 撤去.
		/// </summary>
		public void Destroy(int villageId, int panelId)
		{
			var village = _villages.GetById(villageId);
			var facility = village.GetFacility(panelId);
			// The counter goes up before the request and down in the callback on both success and
			// error, so CheckDestroyingByVillageId covers the gap.
			this._temporaryDestroyItemNum += 1; // 削除API要求開始
			Game.IndicatorController.BeginIndicator ();
			Game.StartTask(Game.Api.RemoveFacilityAsync(villageId, panelId).OnComplete(t => {
				Game.IndicatorController.EndIndicator ();
				if(t.Error == null){
					Add(t.Result.Queue);
				}else{
					facility.IsDestroying = false;
				}
				this._temporaryDestroyItemNum -= 1; // 削除API要求完了
			}));
			// The destroying flag is set locally at once; the error branch clears it again.
			facility.IsDestroying = true;
			village.UpdateFacility(facility);
		}

		/// <summary>
		/// 即時完成.
		/// </summary>
		/// <param name="villageId">Village identifier.</param>
		public void FinishConstructionNow(int villageId)
		{
			// The time is measured before the request so the round-trip span can be passed with
			// the returned login info.
			var requestTime = DateTime.Now;
			Game.IndicatorController.BeginIndicator ();
			Game.StartTask(Game.Api.FinishConstructionNowAsync(villageId).OnComplete(t => {
				Game.IndicatorController.EndIndicator ();
				if(t.Error == null){
					var t_span = DateTime.Now - requestTime;
					Game.SetLoginUserInfo(t.Result.LoginUserInfo, t_span);
				}
			}));
		}

		/// <summary>
		/// 建設キューに未処理の降格があるかを調べて、準備中にする.
		/// </summary>
		private void CheckRebuildPreparation()
		{
			// 未処理の降格を解除
			foreach (var queue in this) {
				// First pass: the preparation flag is cleared on every panel that has any queued
				// item.
				var f = GameModel.Current.City.Villages.GetById(queue.VillageId).GetFacility(queue.PanelId);
				if (f != null) {
					f.IsRebuildPreparation = false;
				}
			}
			// 降格を準備中にする
			var panelIdCheckList = new List<QueueFacility>();
			foreach (QueueFacility queue in this) {
				// 施設ごとのキューの先頭の場合はスルー
				if (panelIdCheckList.Find(x => x.VillageId == queue.VillageId && x.PanelId == queue.PanelId) == null) {
					panelIdCheckList.Add(queue);
					continue;
				}
				// それでも降格なら準備中にする
				if ((QueueOperationKind)queue.OperationKindId == QueueOperationKind.Rebuild) {
					var v = GameModel.Current.City.Villages.GetById(queue.VillageId)
						.GetFacility((int)queue.PanelId);
					v.IsRebuildPreparation = true;
				}
			}
		}

		/// <summary>
		/// 未処理の降格を開始する.
		/// </summary>
		public void CheckStartRebuid()
		{
			var panelIdCheckList = new List<QueueFacility>();
			foreach (QueueFacility queue in this) {
				// Only the first item of each village and panel counts here; when that item is a
				// Rebuild, its facility is switched to the target at level 0.
				if (panelIdCheckList.Find(x => x.VillageId == queue.VillageId && x.PanelId == queue.PanelId) == null) {
					if ((QueueOperationKind)queue.OperationKindId == QueueOperationKind.Rebuild) {
						var v = GameModel.Current.City.Villages.GetById(queue.VillageId);
						var fac = v.GetFacility(queue.PanelId);
						StartRebuild(v, fac);
					}
					panelIdCheckList.Add(queue);
				}
			}
		}

	}
}
