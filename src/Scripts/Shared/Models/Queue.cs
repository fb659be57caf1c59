/*
 * Keeps client-side lists of timed server operations, one list per queue kind, and completes them
 * as time passes. A game loop calls Update with the current time. Items whose time has run out are
 * finished through the subclass's OnOperationFinished hook and removed. Items carrying a
 * ReloadTime switch the queue into a delayed mode, where CheckDelay asks the server which of them
 * are still pending. Every list change reported to listeners goes through RaiseUpdated, which
 * fires BeforeUpdated and then Updated. TerritoryQueue and TroopQueue send the server requests
 * that create or cancel items, and apply each finished operation's effect to the game model.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using FennoRo.RPC;
using FennoRo.Models.Tasks;
using Solleren.IteratorTasks;
using System.Diagnostics;

namespace FennoRo.Models
{
    public abstract class Queue<T> : IEnumerable<T> where T : IQueueItem
    {
        private readonly List<T> _list = new List<T>();
        /// <summary>
        /// Time after which CheckDelay may next ask the server; it is only read while _isDelayed is
        /// set.
        /// </summary>
        private System.DateTime _reloadTime;
        /// <summary>
        /// Set by Update when any item has a positive ReloadTime, and cleared only when the server
        /// reports no delayed items left.
        /// </summary>
        private bool _isDelayed = false;

        protected abstract void OnOperationFinished(T finishedItem);

        protected Queue() { }

        public event Action<QueueUpdateType, IEnumerable<T>> Updated;
        protected event Action<QueueUpdateType, IEnumerable<T>> BeforeUpdated;

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public QueueType QueueType { get; protected set; }

        protected GameModel Game { get; set; }

        /// <summary>
        /// Runs only in delayed mode, once now has passed _reloadTime. It collects every item with
        /// a ReloadTime, sends their ids to the server, and on a successful reply finishes those
        /// the server no longer lists. On an error nothing changes, and the next attempt waits for
        /// the already advanced _reloadTime.
        /// </summary>
        private void CheckDelay(DateTime now)
        {
            if (_isDelayed)
            {
                var delta = now - _reloadTime;
                if (delta.Ticks > 0)
                {
                    var delayedList = new List<T>();
                    foreach (var item in _list)
                    {
                        if (item.ReloadTime != null)
                            delayedList.Add(item);
                    }

                    //Set reloadTime here to prevent multiple call to GetDelayQueue.
                    if (delayedList.Count > 0)
                        _reloadTime = now.AddSeconds(delayedList[0].ReloadTime.Value);
                    else
                        _reloadTime = now.AddSeconds(10);

                    var queueIds = new List<int?>();
                    foreach (var item in delayedList)
                        queueIds.Add(item.QueueId);

                    // Battle queues send the ids as the second argument and all other queue types
                    // as the first; the unused slot gets an empty list.
                    var isBattle = QueueType == QueueType.Battle;
                    Game.StartTask(Game.Api.GetDelayQueueAsync(
                        isBattle ? new List<int?>() : queueIds, 
                        isBattle ? queueIds : new List<int?>()).OnComplete(t => {
                        if (t.Error == null)
                        {
                            var delayedQueue = t.Result.Queue;
                            // An empty reply means nothing is still delayed, so delayed mode ends
                            // and every collected item is finished.
                            if (delayedQueue == null || delayedQueue.Count == 0)
                            {
                                _isDelayed = false;
                                FinishQueueItems(delayedList);
                            }
                            else
                            {
                                // The next poll time comes from the server and is counted from
                                // Game.Now, not from the now passed to Update.
                                _reloadTime = Game.Now.AddSeconds(t.Result.ReloadTime.Value);
                                var toBeRemoved = new List<T>();
                                foreach (var item in delayedList)
                                {
                                    // isFinished is true when the server still lists the item;
                                    // only items missing from the reply are finished. Example:
                                    // delayed ids 4 and 7 with a reply listing 7 finishes and
                                    // removes only 4.
                                    var isFinished = false;
                                    foreach (var x in delayedQueue)
                                    {
                                        if (x.QueueId == item.QueueId)
                                            isFinished = true;
                                    }

                                    if (!isFinished)
                                        toBeRemoved.Add(item);
                                }
                                FinishQueueItems(toBeRemoved);
                            }
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Calls the subclass hook for each item before taking it out of the list, then raises a
        /// single Remove event for the whole batch; an empty list raises nothing.
        /// </summary>
        private void FinishQueueItems(List<T> toBeRemoved)
        {
            if (toBeRemoved.Count > 0)
            {
                foreach (var item in toBeRemoved)
                {
                    OnOperationFinished(item);
                    _list.Remove(item);
                }

                RaiseUpdated(QueueUpdateType.Remove, toBeRemoved);
            }
        }

        /// <summary>
        /// Meant to be called repeatedly with the current time. Delay polling runs first, then
        /// items are scanned for expiry.
        /// </summary>
        public void Update(DateTime now)
        {
            // since JavascriptCallback may cause a exception before Login,
            // change queue here
            if (!Game.LoginInfo.IsLogin)
                return;

            CheckDelay(now);
            // Expired items are collected first and removed afterwards, because _list cannot
            // change while it is being enumerated.
            var toBeRemoved = new List<T>();
            int? delayTime = null;
            foreach (var item in _list)
            {
                // An item expires only when its remaining time is negative and its ReloadTime is
                // null or zero. An item with a ReloadTime above zero is never removed here, even
                // when overdue, and is left to CheckDelay.
                if (item.GetRemainingTime(now).Ticks < 0
                    && (item.ReloadTime == null || item.ReloadTime == 0))
                {
                    toBeRemoved.Add(item);
                }
                else if (item.ReloadTime != null
                    && item.ReloadTime > 0)
                {
                    // last one is correct
                    delayTime = item.ReloadTime;
                }
            }

            // Delayed mode starts only once, so while it is active later ReloadTime values do not
            // move _reloadTime. Example: a ReloadTime of 5 at 12:00:00 sets the first poll for
            // 12:00:05.
            if (delayTime != null && !_isDelayed)
            {
                _isDelayed = true;
                _reloadTime = now.AddSeconds((double)delayTime);
            }

            FinishQueueItems(toBeRemoved);
        }

        /// <summary>
        /// Linear search by id; returns default(T), which is null for reference-type items, when
        /// nothing matches.
        /// </summary>
        public T Get(int queueId)
        {
            foreach (var item in _list)
                if (item.QueueId == queueId)
                    return item;
            return default(T);
        }

        /// <summary>
        /// Replaces the contents without a Remove event for the old items, so listeners see only
        /// one Add event for the new ones.
        /// </summary>
        public void Init(IEnumerable<T> items)
        {
            _list.Clear();
            AddRange(items);
        }

        /// <summary>
        /// Raises no event, so listeners are not told that the list emptied.
        /// </summary>
        public void Clear() {
            _list.Clear ();
        }

        public void Add(T item)
        {
            _list.Add(item);
            RaiseUpdated(QueueUpdateType.Add, new T[] { item });
        }

        /// <summary>
        /// Listeners receive the caller's sequence itself, not a copy, so any handler that
        /// enumerates it walks the caller's sequence again.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                _list.Add(item);
            }
            RaiseUpdated(QueueUpdateType.Add, items);
        }

        /// <summary>
        /// Matches by QueueId and overwrites the first hit, raising Replace. When no item has that
        /// id it falls back to Add, which raises Add instead.
        /// </summary>
        public void Replace(T item)
        {
            for (int i = 0; i < _list.Count; ++ i)
            {
                if (_list[i].QueueId == item.QueueId)
                {
                    _list[i] = item;
                    RaiseUpdated(QueueUpdateType.Replace, new T[] { item });
                    return;
                }
            }
            Add(item);
        }

        public void ReplaceRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Replace(item);
            }
        }

        /// <summary>
        /// A null id is ignored.
        /// </summary>
        public void Remove(int? queueId)
        {
            if (queueId != null)
            {
                Remove((int)queueId);
            }
        }

        /// <summary>
        /// Removes without calling OnOperationFinished, so an item removed this way never applies
        /// its finish effect.
        /// </summary>
        public void Remove(int queueId)
        {
            var item = Get (queueId);
            if (item == null)
                return;
            _list.Remove(item);
            RaiseUpdated(QueueUpdateType.Remove, new T[] { item });
        }

        /// <summary>
        /// A null id never matches, because the null check fails for every item, so the result is
        /// default(T).
        /// </summary>
        public T GetById(int? queueId)
        {
            foreach (var item in this)
            {
                if (item.QueueId == queueId.GetValueOrDefault() && queueId != null)
                {
                    return item;
                }
            }
            return default(T);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// BeforeUpdated handlers, which only subclasses can attach, run before the public Updated
        /// handlers. Each delegate is copied to a local first, so an unsubscribe between the null
        /// check and the call cannot leave a null delegate.
        /// </summary>
        private void RaiseUpdated(QueueUpdateType type, IEnumerable<T> items)
        {
            var before = BeforeUpdated;
            if (before != null)
                before(type, items);

            var updated = Updated;
            if (updated != null)
                updated(type, items);
        }
    }

    public class TerritoryQueue : Queue<QueueTerritory>
    {
        public TerritoryQueue(GameModel gameModel)
        {
            Game = gameModel;
            QueueType = QueueType.Territory;
        }

        /// <summary>
        /// Dispatches by OperationKindId, and kinds not listed finish with no side effect. Both
        /// conversions between territory and village resynchronize the game state.
        /// </summary>
        protected override void OnOperationFinished(QueueTerritory item)
        {
            switch(item.OperationKindId){
            case (int)QueueOperationKind.LevelUp:
                //村レベルアップ完了
                LevelUpVillageFinished(item);
                break;
            case (int)QueueOperationKind.RemoveTerritory:
                //領地削除完了
                RemoveTerritoryFinished(item);
                break;
            case (int)QueueOperationKind.TerritoryToVillage:
                ReloadVillageAndMap();
                break;
            case (int)QueueOperationKind.VillageToTerritory:
                ReloadVillageAndMap();
                break;
            }
        }

        /// <summary>
        /// Always starts a full synchronize. Only when the Map scene is loaded does it also request
        /// the map again at the current tile point.
        /// </summary>
        private void ReloadVillageAndMap()
        {
            Game.StartTask(Game.SynchronizeAsync());

            if (UnityEngine.Application.loadedLevelName == "Map")
            {
                var point = Game.Map.CurrentTilePoint;
                Game.Map.GetMap((int)point.X, (int)point.Y);
            }
        }

        /// <summary>
        /// Returns the first item for the village, or null.
        /// </summary>
        public QueueTerritory GetByVillageID (int villageId)
        {
            foreach (var item in this) {
                if (item.VillageId == villageId) {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Shows the indicator until the reply arrives. On success the new queue item is added and
        /// the cost is subtracted straight from the current resource object; on error nothing is
        /// charged.
        /// </summary>
        public void TerritoryToVillage(int villageId)
        {
            GameModel.Current.IndicatorController.BeginIndicator();
            Game.StartTask(Game.Api.TerritoryToVillageAsync(villageId).OnComplete(t => {
                GameModel.Current.IndicatorController.EndIndicator();
                if (t.Error == null)
                {
                    var queue = t.Result.Queue;
                    Add (queue);
                UnityEngine.Debug.Log(queue.QueueId+":"+queue.OperationKindId+":"+queue.VillageId);

                    var resource = GameModel.Current.City.ResourceStatus.CurrentResource;
                    var cost = GameModel.Current.Master.GetFacilityMaster(201).GetFacilityLevelMaster(1).BuildCost;
                    resource.Money -= cost.Money;
                    resource.Mana -= cost.Mana;
                    resource.Crystal -= cost.Crystal;
                }
            }));
        }

        /// <summary>
        /// Fame is charged before the request and refunded on error. Example: with fame 100 and a
        /// cost of 30, 70 is shown at once and goes back to 100 if the call fails.
        /// </summary>
        public void LevelUpVillage(int villageId, int costFame)
        {
            var resource = Game.City.ResourceStatus;
            resource.Fame.Current -= costFame;
            Game.City.UpdateResource(resource);

            GameModel.Current.IndicatorController.BeginIndicator();
            Game.StartTask(Game.Api.LevelUpTerritoryAsync(villageId).OnComplete(t => {
                GameModel.Current.IndicatorController.EndIndicator();
                if (t.Error == null)
                {
                    var queue = t.Result.Queue;
                    Add (queue);
                }
                else
                {
                    resource.Fame.Current += costFame;
                    Game.City.UpdateResource(resource);
                }
            }));
        }

        /// <summary>
        /// Unlike TerritoryToVillage, no indicator is shown and no cost is charged on the client.
        /// </summary>
        public void VillageToTerritory(int villageId)
        {
            Game.StartTask(Game.Api.VillageToTerritoryAsync(villageId).OnComplete(t => {
                if (t.Error == null)
                {
                    var queue = t.Result.Queue;
                    Add (queue);
                    UnityEngine.Debug.Log(queue.QueueId+":"+queue.OperationKindId+":"+queue.VillageId);
                }
            }));
        }

        public void RemoveTerritory(int villageId)
        {
            Game.StartTask(Game.Api.RemoveTerritoryAsync (villageId).OnComplete(t => {
                if (t.Error == null)
                {
                    var queue = t.Result.Queue;
                    Add (queue);
                    UnityEngine.Debug.Log(queue.QueueId+":"+queue.OperationKindId+":"+queue.VillageId);
                }
            }));
        }

        /// <summary>
        /// The local item is removed, raising Remove, before the server is asked. The city's
        /// resources are replaced with those in the reply only on success. First throws
        /// InvalidOperationException when no item belongs to the village.
        /// </summary>
        public void CancelQueue (int villageId)
        {
            // Find queue id
            int queueId =
                this
                    .Where (x => x.VillageId == villageId)
                    .Select (x => x.QueueId)
                    .First ();
            Remove (queueId);

            Game.StartTask (Game.Api.CancelQueueTerritoryAsync (villageId).OnComplete (t => {
                if (t.Error == null) {
                    Game.City.UpdateResource (t.Result.ResourceStatus);
                }
            }));
        }

        /// <summary>
        /// Runs as a finish hook; if the village's tile is not on the loaded world map, the level
        /// change is skipped.
        /// </summary>
        public void LevelUpVillageFinished(QueueTerritory item)
        {
            var tile = Game.Map.WorldMap.GetByVillageId(item.VillageId);
            if (tile != null)
            {
                var village = tile.Village;
                village.VillageLevel = village.VillageLevel + 1;
            }
        }

        /// <summary>
        /// Drops the tile and adds any ReturnFame to the city's fame in place, without calling
        /// UpdateResource.
        /// </summary>
        public void RemoveTerritoryFinished(QueueTerritory item)
        {
            Game.Map.WorldMap.RemoveMapTile(item.VillageId);

            if (item.ReturnFame != null)
            {
                var resource = Game.City.ResourceStatus;
                resource.Fame.Current += (int)item.ReturnFame;
            }
        }
    }

    public class TroopQueue : Queue<QueueTroop>
    {
        public TroopQueue(GameModel game)
        {
            Game = game;
            QueueType = QueueType.Troop;
        }

        /// <summary>
        /// Only TrainTroops items have a finish effect; items of other kinds are removed with none.
        /// </summary>
        protected override void OnOperationFinished(QueueTroop finishedItem)
        {
            switch (finishedItem.OperationKindId)
            {
                case (int)QueueOperationKind.TrainTroops:
                    TrainFinished(finishedItem);
                    break;
            }
        }

        /// <summary>
        /// Adds the trained troops to the card and moves its HP by the change in the troop HP
        /// bonus, with each side floored separately. Example: ratio 50 gives 0.5; with base HP 100
        /// and a count going from 10 to 15, HP loses 500 and gains 750, for a net of +250. The card
        /// is then stored back and a sync is started.
        /// </summary>
        private void TrainFinished(QueueTroop item)
        {
            var cardAndMaster = Game.Card.Cards.GetCardAndMaster((int)item.CardId);

            var card = cardAndMaster.Card;
            var currentCount = card.TroopCount;
            card.TroopCount += item.TroopCount;

            var newCount = card.TroopCount;

            var ratio = Game.User.TroopEffectRatio.Hp * 0.01;
            var baseHp = cardAndMaster.Master.BaseMaxHp;

            card.Hp -= (int)Math.Floor(currentCount * ratio * baseHp);
            card.Hp += (int)Math.Floor(newCount * ratio * baseHp);

            Game.Card.Cards.Replace(card);

            Game.StartTask(Game.SynchronizeAsync());
        }

        /// <summary>
        /// A card may have only one training item, and fewer than ten training items may exist at
        /// once. Example: with nine other cards training the result is true, and with ten it is
        /// false.
        /// </summary>
        public bool CanTrain(int cardId)
        {
            int count = 0;
            foreach (var item in this)
            {
                if (item.CardId == cardId && item.OperationKindId == (int)QueueOperationKind.TrainTroops)
                    count++;
            }
            if (count != 0) return false;

            count = 0;
            foreach (var item in this)
            {
                if (item.OperationKindId == (int)QueueOperationKind.TrainTroops)
                    count++;
            }
            return count < 10;
        }

        public bool CheckTraining(int cardId)
        {
            foreach (var item in this)
            {
                if (item.CardId == cardId && item.OperationKindId == (int)QueueOperationKind.TrainTroops)
                    return true;
            }

            return false;
        }

        public QueueTroop GetByCardID(int cardId)
        {
            foreach (var item in this)
            {
                if (item.CardId == cardId && item.OperationKindId == (int)QueueOperationKind.TrainTroops)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Starts the request and returns the same task so the caller can follow it. The
        /// caller-given mana is charged and the item added only on success.
        /// </summary>
        public Task<TrainTroopResponse> TrainTroop(int cardID, int productNum, int useMana)
        {
            var task = Game.Api.TrainTroopAsync(cardID, productNum).OnComplete(t => {
                if (t.Error == null)
                {
                    GameModel.Current.City.AddMana(-useMana);
                    Add(t.Result.Queue);
                }
            });
            Game.StartTask(task);
            return task;
        }

        /// <summary>
        /// Unlike CancelQueue, the item is removed only after the server accepts the cancel, and
        /// the resources are taken from the reply.
        /// </summary>
        public void CancelTrainTroop(int queueId)
        {
            GameModel.Current.IndicatorController.BeginIndicator();
            Game.StartTask(Game.Api.CancelTrainTroopAsync(queueId).OnComplete(t => {
                GameModel.Current.IndicatorController.EndIndicator();
                if (t.Error == null)
                {
                    Remove(queueId);
                    GameModel.Current.City.UpdateResource(t.Result.ResourceStatus);
                }
            }));
        }
    }
}
