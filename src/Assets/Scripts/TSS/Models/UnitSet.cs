/*
 * Holds the player's units, which are filled from sync responses, and answers lookups by village,
 * unit and card. Each unit has three card slots. SetUnitCardCharacter sends a new slot assignment
 * to the server. On success it clears those cards from the units in _game.Card.Units, writes them
 * into the target unit and refreshes the returned card records. Validate settles units that look
 * moving but are absent from the battle queue. Troop and morale helpers read card data through
 * _game.Card.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FennoRo.RPC;
using FennoRo.Models.Tasks;

namespace FennoRo.Models
{
	public class UnitSet : EntitySet<Unit>
	{
		private GameModel _game;


		public UnitSet(GameModel game)
			: base()
		{
			_game = game;
		}

		// 隊は同期レスポンスから Init で埋まる。個別に取得する API はないので、持っているものを返す。
		protected override IEnumerator Load(Action<IList<Unit>> Loaded, Action OnError)
		{
			// A null cache gives an empty list. Loaded is called before the returned routine,
			// which does no work.
			Loaded(new List<Unit>(Cache ?? new Unit[0]));
			return Util.EmptyRoutine();
		}

		public void Validate(IEnumerable<QueueBattle> queue)
		{
		    // A moving unit whose id is not in the queue goes back to a stay state: a reinforcing
		    // unit becomes StayOther and any other move type becomes Stay. Units already staying
		    // are skipped.
		    foreach (var unit in this)
		    {
		        if (!unit.IsMoving() ||
		            queue.Any(x => x.UnitId == unit.UnitId)) continue;

		        unit.MoveType = unit.MoveType == (int) Models.UnitSet.MoveType.ReInforcement
		            ? (int) MoveType.StayOther
		            : (int) MoveType.Stay;
		    }
		}

		public void RemoveCard(int cardId)
		{
			// Clears every slot holding cardId across the cached units, editing them in place.
			var cache = Cache;
			foreach (var unit in cache)
			{
				if (unit.FrontCardId == cardId)
				{
					unit.FrontCardId = null;
				}
				if (unit.MiddleCardId == cardId)
				{
					unit.MiddleCardId = null;
				}
				if (unit.BackCardId == cardId)
				{
					unit.BackCardId = null;
				}
			}
		}

		public List<Unit> GetByVillageId(int villageId)
		{
			// Keeps the set's enumeration order, which GetIndex relies on.
			var result = new List<Unit>();
			foreach (var unit in this)
			{
				if (unit.VillageId == villageId)
				{ 
					result.Add(unit); 
				}
			}
			return result;
		}

		private Unit GetByUnitId(int unitId)
		{
			foreach (var item in this)
			{
				if (item.UnitId == unitId)
				{
					return item;
				}
			}
			return null;
		}

		public Unit GetByCardId(int cardId)
		{
			// Returns the first unit holding the card in any slot, or null.
			foreach (var item in this)
			{
				if (item.FrontCardId == cardId ||
					item.MiddleCardId == cardId || 
					item.BackCardId == cardId)
				{
					return item;
				}
			}
			return null;
		}

        #region 隊の移動状態を操作する

	    //移動状態を設定する.
		public void SetUnitMoveType(int unitId, MoveType moveType)
		{
			// Unknown ids are ignored. Replace writes the changed unit back into the set.
			var unit = GetById(unitId);
		    if (unit == null) return;

			unit.MoveType = (int)moveType;
			Replace(unit);
		}

		public bool CheckCostAndTroopCount(int unitId)
		{
			return true;
		}

		public enum CanDispatchFlg
		{
			Possible,
			ImpossibleAllianceVillage,
			ImpossibleProtect,
			ImpossibleHoliday,
			ImpossibleBeginner,
			ImpossibleNonaggression,
			ImpossibleAdjoin,
			ImpossibleEnemyUserFall,
			ImpossibleEnemyAllianceFall,
			ImpossibleMyUserFall,
			ImpossibleAllianceFall
		}

		public enum CanReinforceFlg
		{
			Possible,
			ImpossibleVacant,
			ImpossibleAlliance,
			ImpossibleLimit
		}

		public int GetTotalVillageTroopCount(int villageId)
		{
			// Adds up the troop count that GetTotalCost reports for each unit's cards and ignores
			// the cost. A village with no units gives 0.
			var units = GetByVillageId(villageId);
			var totalTroop = 0;
			foreach (var unit in units)
			{
				int troopCount;
				double totalCost;
				_game.Card.Cards.GetTotalCost(unit.CardIds, out totalCost, out troopCount);
				totalTroop += troopCount;
			}
			return totalTroop;
		}

	    #endregion

	    #region 隊にカードをセットする

		public void SetUnitCardCharacter(int villageId, int unitId, int?[] cardIds, Action onSuccess)
		{
			// If the slots are unchanged, no request is sent and onSuccess runs at once.
			if (Equals(unitId, cardIds))
			{
				if (onSuccess != null) onSuccess();
				return;
			}
			GameModel.Current.IndicatorController.BeginIndicator();
			var task = _game.Api.SetUnitCardCharacterAsync(villageId, unitId, new List<int?>(cardIds));
			_game.StartTask(
				task.OnComplete(
					t =>
					{
						// The indicator ends whether or not the request failed. On failure nothing
						// else changes and onSuccess is not called.
						GameModel.Current.IndicatorController.EndIndicator();
						if (t.Error != null) return;

						var unit = GetByUnitId(unitId);
						// Each new card is cleared from the units in _game.Card.Units before the
						// assignment below, so a card taken from another unit leaves its old slot.
						foreach (var id in cardIds)
						{
							if (id != null)
							{
								_game.Card.Units.RemoveCard((int)id);
							}
						}
						unit.CardIds = cardIds;

						// Card records returned by the server replace the cached ones.
						foreach (var card in t.Result.Card)
						{
							_game.Card.Cards.Replace(card);
						}

						if (onSuccess != null) onSuccess();
					}
				)
			);
		}

		public bool Equals(int unitId, int?[] cardIds)
		{
			var unit = GetByUnitId(unitId);
			return Equals(unit.CardIds, cardIds);
		}

		public bool Equals(int?[] srcCardIds, int?[] dstCardIds)
		{
			// Compares the three slots pairwise with nullable equality, so two empty slots match.
			// Both arrays need at least three entries.
			return srcCardIds[0] == dstCardIds[0] &&
				srcCardIds[1] == dstCardIds[1] &&
				srcCardIds[2] == dstCardIds[2];
		}

		// Indexの取得は1スタート
		public int GetIndex(int unitId)
		{
			// Gives the unit's position among its village's units in set order, or 0 when the unit
			// is unknown. Example: village units 10, 12, 15 give GetIndex(12) = 2.
			var unit = GetByUnitId(unitId);
			if (unit == null)
			{
				return 0;
			}
			var units = GetByVillageId(unit.VillageId);
			for (var i = 0; i < units.Count; ++i)
			{
				if (units[i].UnitId == unitId)
				{
					return i + 1;
				}
			}

			return 0;
		}

		public bool IsAllUnitMemberMoralMax(int unitId)
		{
			// True unless some assigned card that exists has morale below 100. An unknown unit or
			// empty slots give true.
			var unit = GetByUnitId(unitId);

			if (unit != null && unit.CardIds != null)
			{
				foreach (var cardId in unit.CardIds)
				{
					if (cardId != null)
					{
						var card = _game.Card.Cards.GetById((int)cardId);
						if (card != null && _game.Card.Cards.GetNowMorale(card.CardId) < 100)
						{
							return false;
						}
					}
				}
			}

			return true;
		}
		#endregion

		public bool IsProducingTroops(Unit unit)
		{
			// True as soon as one assigned card has an entry in the troop queue.
			foreach (var cardId in unit.CardIds)
			{
				if (cardId != null)
				{
					var t = _game.Card.TroopQueue.GetByCardID((int)cardId);

					if (t != null)
					{
						return true;
					}
				}
			}
			return false;
		}

		//移動状態
		public enum MoveType
		{
			/// <summary>
			/// Unit.MoveType stores these values as raw ints.
			/// </summary>
			Stay = 0, //待機中
			ReInforcement = 301, //増援中
			Attack = 302, //出撃中
			UnitReturn = 304, //帰還中
			StayOther = 305, //他村駐留中
			Dungeon = 307  // ダンジョン挑戦中
		}
	}
}
