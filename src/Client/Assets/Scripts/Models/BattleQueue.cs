/*
 * Holds the in-flight battle queue entries and reacts when the base queue reports one finished.
 * Battle kinds start a game sync and reset the unit to Stay; unit returns only reset the unit. The
 * control methods send dispatch, cancel and instant-return requests through Game.Api. On the
 * response they add or remove entries and update unit move types. The query methods filter entries
 * by operation kind, or by who is attacking whom, ordered by reserve date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using UnityEngine;

namespace FennoRo.Models
{
	public class BattleQueue : Queue<QueueBattle>
	{
		/// <summary>
		/// True while a sync started by BattleQueueFinished is pending, so finishes that arrive in
		/// the meantime start no second sync.
		/// </summary>
		private bool _isSynchronizing = false;

		public BattleQueue(GameModel game)
		{
			Game = game;
			QueueType = QueueType.Battle;
		}

		protected override void OnOperationFinished(QueueBattle finishedItem)
		{
			// Kinds not listed fall to default and are ignored.
			switch ((QueueOperationKind)finishedItem.OperationKindId)
			{
				case QueueOperationKind.Attack:
				case QueueOperationKind.AidCastle:
				case QueueOperationKind.ReInforcement:
				case QueueOperationKind.Dungeon:
					BattleQueueFinished(finishedItem);
					break;
				case QueueOperationKind.UnitReturn:
					UnitReturnFinished(finishedItem);
					break;
			default:
				break;
			}
		}
		
		public bool HasItem()
		{
			return this.Any();
		}

		//-------------------------AS3_MainMenubase.queueData.getListで提供していた関数
        public IEnumerable<QueueBattle> GetOrderedItems(QueueOperationKind operationKindId)
		{
			// Ascending by ReserveDate, so the earliest reserved entry comes first.
			return this.Where(x => x.OperationKindId == ((int)operationKindId)).OrderBy(x => x.ReserveDate);
		}

		/// <param name="target">DispatchTarget.EnemyToPlayerならは敵がプレイヤーをを攻撃中、DispatchTarget.PlayerToEnemyは敵拠点への攻撃中 </param>
        public IEnumerable<QueueBattle> GetOrderedItems(DispatchTarget target)
		{
            // 敵から自分にリーダー攻撃
            switch (target)
            {
                // 敵から自分で攻撃中、移動中
                case DispatchTarget.EnemyToPlayer:
			        // Only Attack entries count here. The three targets split them by which of
			        // DispatchUser and TargetUser are set.
			        return this.Where(x => x.OperationKindId == (int)QueueOperationKind.Attack)
					    .Where(x => x.DispatchUser != null && x.TargetUser == null).OrderBy(x => x.ReserveDate);

			    // 敵から自分へ部下攻撃（追撃）移動中、攻撃中、帰還中
                case DispatchTarget.EnemyToLeader:
				    return this.Where(x => x.OperationKindId == (int)QueueOperationKind.Attack)
					    .Where(x => x.DispatchUser != null && x.TargetUser != null).OrderBy(x => x.ReserveDate);

			    // 自分から敵へ　攻撃中
                case DispatchTarget.PlayerToEnemy:
				    return this.Where(x => x.OperationKindId == (int)QueueOperationKind.Attack)
					    .Where(x => x.DispatchUser == null).OrderBy(x => x.ReserveDate);
            }
            // Any other DispatchTarget value yields null, not an empty sequence, so callers must
            // check for it.
            return null;
		}
		
        /// <summary>
        /// Returns the first entry in enumeration order whose UnitId matches, or null.
        /// </summary>
        public QueueBattle GetByUnitID(int unitId)
        {
            foreach (var item in this)
            {
                if (unitId == item.UnitId)
                {
                    return item;
                }
            }
            return null;
        }

        #region Process
        private void BattleQueueFinished(QueueBattle item)
		{
			// 同一時刻に終了した戦闘キューがあったら何もしない
			var timeOverlap = this.Any(x => 
				(item.GetReserveDate() - x.GetReserveDate()).TotalSeconds != 0 && 
				Math.Abs((x.GetReserveDate() - item.GetReserveDate()).TotalSeconds) < 5);

			// For example, if another entry's reserve date is 3 seconds from this one, the
			// difference is nonzero and under 5. The method then returns without syncing or
			// resetting the unit. An identical date, including the item's own, does not count.
			if (timeOverlap)
				return;
			
			if (!_isSynchronizing)
			{
				_isSynchronizing = true;
				Game.StartBackgroundTask(Game.SynchronizeAsync().OnComplete(t =>
					{
                    // The map is reloaded at the current tile only when the Map scene is loaded.
                    if (Application.loadedLevelName == "Map")
                    {
                        Point p = Game.Map.CurrentTilePoint;
                        Game.Map.GetMap((int)p.X, (int)p.Y);
                    }
                    if (item.OperationKindId == (int)QueueOperationKind.Dungeon)
                    {
                        Game.Dungeon.DungeonClearDelay();
                    }				
						_isSynchronizing = false;
					}));
			}
			// This runs whether or not a new sync was started, so the unit is reset even while an
			// earlier sync is still pending.
			Game.Card.Units.SetUnitMoveType(item.UnitId,UnitSet.MoveType.Stay);
		}
		
        private void UnitReturnFinished(QueueBattle item)
		{
                Game.Card.Units.SetUnitMoveType(item.UnitId,UnitSet.MoveType.Stay);								
        }
        #endregion
		
		#region Control
        public void DispatchUnit(int unitId, int moveType, int targetX, int targetY, Action<QueueBattle> callback)
		{
			// On success, every non-null card id in the unit gets TouchNowHpAndMorale, then the
			// server's entry is added and passed to callback. On error, the unit returns to Stay
			// and callback is not invoked.
			Game.StartTask(Game.Api.DispatchUnitAsync(unitId, moveType, targetX, targetY).OnComplete(t =>
			{
				if (t.Error == null)
				{
					var queue = t.Result.Queue;
					var unit = Game.Card.Units.GetById(unitId);
					foreach (var id in unit.CardIds)
					{
						if (id == null)
							continue;
						
						Game.Card.Cards.TouchNowHpAndMorale(id.Value);
					}
						
					
					this.Add(queue);

					if (callback != null)
						callback(queue);
				}
				else
				{		// 出陣失敗
					Game.Card.Units.SetUnitMoveType(unitId, UnitSet.MoveType.Stay);
				}
			}));
		}

        public void CancelQueueBattle(int queueId)
		{			
			// queueId must exist, because UnitId is read from GetById. The entry is removed before
			// the request. On success, the server's new entry is added and its unit is marked
			// UnitReturn.
			var unitId = this.GetById(queueId).UnitId;
			this.Remove(queueId);              // リストから一回消す
			Game.StartTask(Game.Api.CancelQueueBattleAsync(queueId).OnComplete(t =>
			{
				if (t.Error == null)
				{
					var queue = t.Result.Queue;
					this.Add(queue);
					Game.Card.Units.SetUnitMoveType(queue.UnitId,UnitSet.MoveType.UnitReturn);
				}
				else
				{
					Game.Card.Units.SetUnitMoveType(unitId,UnitSet.MoveType.Stay);
				}
			}));
		}

        public void ReturnTroopsNow(int queueId)
        {
            var item = GetById(queueId);
            if (item != null)
            {
                // Only UnitReturn entries can be returned instantly. A missing id or any other
                // kind does nothing.
                if (item.OperationKindId == ((int)QueueOperationKind.UnitReturn))
                {
                    GameModel.Current.IndicatorController.BeginIndicator();
                    Game.StartTask(Game.Api.ReturnTroopsNowAsync(queueId).OnComplete(t =>
                    {
                        // The indicator is ended before the error check, so it also closes on
                        // failure.
                        GameModel.Current.IndicatorController.EndIndicator();
                        if (t.Error == null)
                        {
                            if (t.Result.Unit != null)
                            {
                                Game.Card.Units.Replace(t.Result.Unit);
                            }
                            // The server's user point total replaces the local one, and the entry
                            // is removed from the current game's battle queue.
                            GameModel.Current.User.UserPoint = t.Result.UserPoint;
                            GameModel.Current.Card.BattleQueue.Remove(queueId);
                            ReturnTroopsSuccessPopup();
                        }
                    }));
                }
            }
        }

        void ReturnTroopsSuccessPopup()
        {
            GameModel.Current.ShowDialog(TermDefinition.Instance.ReturnTroopsNowSuccess,
                new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close,
                    _obj => { GameModel.Current.CloseDialog(); }), null);
        }
		#endregion
	}
}
