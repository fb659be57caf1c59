/*
 * Holds the card-related state of one GameModel. The constructor creates the card, unit,
 * troop-queue, battle-queue and union objects from the same game, and the class exposes them
 * read-only. RegisterIntervalUpdate advances both queues to Game.Now on the updater's interval.
 * Troop limits combine free village room, the global training maximum and the mana currently held.
 * Combat power sums HP, MP, attack and speed taken from stored, troop-bonus or limit values. The
 * village and unit being edited are tracked as ids, with -1 meaning none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.Models.Tasks;
using FennoRo.RPC;

#pragma warning disable 618

namespace FennoRo.Models
{
	public class CardModel : ModelBase
	{
		/// <summary>
		/// -1 means no unit is being edited; the setter raises no event for this value.
		/// </summary>
		private int _EditingUnitId = -1;
		/// <summary>
		/// Stays -1 until ResetEditingVillageId picks a village.
		/// </summary>
		private int _EditingVillageId = -1;
		private UnionModel _union;
		private CardSet _cards;
		private UnitSet _units;
		private TroopQueue _troopQueue;
		private BattleQueue _battleQueue;

		public CardModel (GameModel game): base (game) {
			_cards = new CardSet (game);
			_units = new UnitSet (game);
			_troopQueue = new TroopQueue (game);
			_battleQueue = new BattleQueue (game);
			_union = new UnionModel (game);
		}

		public event Action EditingUnitIdUpdated;

		public UnionModel Union {
			get { return _union; }
		}

		/// <summary>
		/// Each yielded IDisposable is a registration handle from the updater, and each
		/// registration moves one queue forward to the game's current time.
		/// </summary>
		override protected IEnumerable<IDisposable> RegisterIntervalUpdate (IUpdater updater) {
		    yield return updater.RegisterIntervalUpdate(30, () => _troopQueue.Update(Game.Now));
		    yield return updater.RegisterIntervalUpdate(30, () => _battleQueue.Update(Game.Now));
		}

		public CardSet Cards {
			get { return _cards; }
		}

		public UnitSet Units {
			get { return _units; }
		}

		public TroopQueue TroopQueue {
			get { return _troopQueue; }
		}

		public BattleQueue BattleQueue {
			get { return _battleQueue; }
		}


		public int EditingUnitId {
			get { return _EditingUnitId; }
			// The value is stored before the -1 check, so assigning -1 clears the selection
			// silently. Listeners only hear about real unit ids, and assigning the same id again
			// raises the event again.
			set {
				_EditingUnitId = value;
			    if (_EditingUnitId == -1) return;
				if (EditingUnitIdUpdated != null) {
					EditingUnitIdUpdated ();
				}
			}
		}

	    public int EditingVillageId {
	        get { return _EditingVillageId; }
	        set { _EditingVillageId = value; }
	    }

        /// <summary>
        /// Re-selecting the same village keeps an already chosen unit. Example: with village 3 and
        /// unit 12, calling with 3 keeps unit 12. Calling with 5 selects the first unit of village
        /// 5, or -1 if that village has none.
        /// </summary>
        public void ResetEditingVillageId(int villageId)
		{
			var prev_id = EditingVillageId;
			EditingVillageId = villageId;
			if (prev_id != EditingVillageId || EditingUnitId == -1)
			{
				EditingUnitId = GetDefaultUnitId(EditingVillageId);
			}
		}

		/// <summary>
		/// Takes the first unit in the order returned by GetByVillageId. An empty village gives -1,
		/// which reaches the EditingUnitId setter and raises no event.
		/// </summary>
		int GetDefaultUnitId (int VillageId) {
			var list = Units.GetByVillageId (VillageId);
			return list.Count > 0 ? list [0].UnitId : -1;
		}

		public int MaxCardNum { get; set; }

	    public bool IsDuel { get; set; }

		public bool CanTroop (int cardId)
		{
			return GetMaxTroopCount (cardId) > 0;
		}

		/// <summary>
		/// Troop room for a card without counting mana. A card already in a unit uses the free room
		/// of that unit's village; any other card uses the largest VillageTroopMax. The result is
		/// then cut so the card's TroopCount plus it stays within TrainTroopCountMax, and floored
		/// at 0. Example: free room 40, TroopCount 80, maximum 100 gives 100 - 80 = 20.
		/// </summary>
		int GetMaxTroopCountWithoutMana (int cardId)
		{
			// Returns 0 until the master data is loaded, so CanTroop is false in that state.
			if (Game.Master.SmallMasters.Data == null) {
				return 0;
			}

			int maxVillageTroopCount = 0;
			var unit = Units.GetByCardId (cardId);
			var card = Game.Card.Cards.GetById (cardId);
			if (unit != null) {
				var village = Game.City.Villages.GetById (unit.VillageId);
				maxVillageTroopCount = GetMaxTroopCountByVillage (village);
			} else {
				// For a card outside any unit, troops already placed in villages are not
				// subtracted.
				foreach (Village village in Game.City.Villages) {
					int villageTroopCount = village.VillageTroopMax;
					if (villageTroopCount > maxVillageTroopCount) {
						maxVillageTroopCount = villageTroopCount;
					}
				}
			}
			int totalMaxTroopCount = Game.Master.SmallMasters.Data.TrainTroopCountMax;
			if (maxVillageTroopCount + card.TroopCount > totalMaxTroopCount) {
				maxVillageTroopCount = totalMaxTroopCount - card.TroopCount;
			}
			if (maxVillageTroopCount < 0) {
				maxVillageTroopCount = 0;
			}
			return maxVillageTroopCount;
		}
		
		/// <summary>
		/// Can be negative when a village is over capacity; GetMaxTroopCountWithoutMana clamps the
		/// value to 0.
		/// </summary>
		int GetMaxTroopCountByVillage (Village village) {
			return village.VillageTroopMax - Units.GetTotalVillageTroopCount (village.VillageId);
		}

		/// <summary>
		/// Returns the lower of the village-based count and the number of whole troop operations
		/// the current mana pays for. Example: mana 250.7 and required mana 100 give 2; if the
		/// village allows 20, the result is 2.
		/// </summary>
		public int GetMaxTroopCount (int cardId)
		{
			var pair = Cards.GetCardAndMaster (cardId);
			double currentMana = GameModel.Current.City.ResourceStatus.GetCurrentMana (GameModel.Current.Now);
			int requiredMana = GetRequiredMana (pair.Master);
			int maxTroopOpCountByMana = (int)(currentMana / requiredMana);
			int maxTroopCountByVillage = GetMaxTroopCountWithoutMana (cardId);
			if (maxTroopCountByVillage > maxTroopOpCountByMana) {
				maxTroopCountByVillage = maxTroopOpCountByMana;
			}
			return maxTroopCountByVillage;
		}

        /// <summary>
        /// Cost is 1-based: cost 1 reads index 0 of the rarity master's RequiredManaByCost table.
        /// </summary>
        public int GetRequiredMana(CardCharacterMaster mst) {
			return GameModel.Current.Master.GetRarityMaster(mst).RequiredManaByCost[(int)mst.Cost - 1];
		}

        /// <summary>
        /// Uses the same 1-based cost indexing as GetRequiredMana, applied to the time table.
        /// </summary>
        public int GetRequiredTime(CardCharacterMaster mst) {
            return GameModel.Current.Master.GetRarityMaster(mst).RequiredTimeByCost[(int)mst.Cost - 1];
        }

        public double GetCardParameter (int cardId, CardCharacterMaster.CardParameter statusParameter, bool isIncludeTroopBonus)
		{
			var pair = Cards.GetCardAndMaster (cardId);
			return GetCardParameter (pair, statusParameter, isIncludeTroopBonus);
		}


        /// <summary>
        /// カードのパラメータ取得
        /// </summary>
        /// <returns>The card parameter.</returns>
        /// <param name="pair">Pair.</param>
        /// <param name="statusParameter">Status parameter.</param>
        /// <param name="isIncludeTroopBonus">Is include troop bonus.</param>
        public double GetCardParameter (CardMasterPair pair, CardCharacterMaster.CardParameter statusParameter, bool isIncludeTroopBonus)
		{

			double val;
			// When the card has a bonus status, it replaces the base status rather than being
			// added to it. A null bonus falls back to the base status.
			if (isIncludeTroopBonus) {
				double? bonus = pair.Card.GetBonusStatus (statusParameter);
				val = bonus != null ? (double)bonus : pair.Card.GetBaseStatus (statusParameter);
			} else {
				val = pair.Card.GetBaseStatus (statusParameter);
			}
			return val;
		}

        /// <summary>
        /// 戦力取得
        /// </summary>
        /// <returns>The combat power.</returns>
        /// <param name="cardId">Card identifier.</param>
        /// <param name="isIncludeTroopBonus">Is include troop bonus.</param>
        public int GetCombatPower(int cardId, bool isIncludeTroopBonus)
        {
            var pair = Cards.GetCardAndMaster(cardId);
            return GetCombatPower(pair, isIncludeTroopBonus);
        }

        /// <summary>
        /// 戦力(現在値)取得
        /// </summary>
        /// <returns>The combat power.</returns>
        /// <param name="pair">Pair.</param>
        /// <param name="isIncludeTroopBonus">Is include troop bonus.</param>
        public int GetCombatPower (CardMasterPair pair, bool isIncludeTroopBonus)
		{
			// Each of the four stats is truncated to int before summing, and MOVE and DESTROY are
			// left out. Example: HP 120.9, MP 30, attack 45.5 and speed 10 give 120 + 30 + 45 + 10
			// = 205.
			int power = 0;
			power += (int)GetCardParameter (pair, CardCharacterMaster.CardParameter.MAX_HP, isIncludeTroopBonus);
			power += (int)GetCardParameter (pair, CardCharacterMaster.CardParameter.MAX_MP, isIncludeTroopBonus);
			power += (int)GetCardParameter (pair, CardCharacterMaster.CardParameter.ATTACK, isIncludeTroopBonus);
			power += (int)GetCardParameter (pair, CardCharacterMaster.CardParameter.SPEED, isIncludeTroopBonus);
			return power;
		}

        /// <summary>
        /// 指定人数に設定されたボーナスパラメータから計算された戦力を取得
        /// コマンド画面の兵力ボーナス参照こみこみ
        /// </summary>
        /// <returns>The combat power.</returns>
        /// <param name="pair">Pair.</param>
        /// <param name="troopCount">Troop count.</param>
        public int GetTroopBonusCombatPower (CardMasterPair pair, int troopCount)
		{
			int power = 0;
			power += (int)GetTroopBonusParameter (pair, CardCharacterMaster.CardParameter.MAX_HP, troopCount);
			power += (int)GetTroopBonusParameter (pair, CardCharacterMaster.CardParameter.MAX_MP, troopCount);
			power += (int)GetTroopBonusParameter (pair, CardCharacterMaster.CardParameter.ATTACK, troopCount);
			power += (int)GetTroopBonusParameter (pair, CardCharacterMaster.CardParameter.SPEED, troopCount);
			return power;
		}

		/// <summary>
		/// The bonus is the master stat multiplied by troopCount times the ratio as a percentage.
		/// Example: base 100, master 50, 20 troops and ratio 5 give 50 × (20 × 5 × 0.01) = 50, so
		/// the result is 150. A troopCount of zero or less returns the base stat and never reads
		/// the ratio.
		/// </summary>
		public double GetTroopBonusParameter(CardMasterPair pair, CardCharacterMaster.CardParameter statusParameter, int troopCount)
		{
            double card_param = pair.Card.GetBaseStatus(statusParameter);
            if (troopCount <= 0) {
				return card_param;
			}
            double master_param = pair.Master.GetStatus(statusParameter);

            double ratio = GameModel.Current.User.TroopEffectRatio.GetStatus(statusParameter);
            double bonus_param = master_param * (troopCount * ratio * 0.01);

            return card_param + bonus_param;
		}

        /// <summary>
        /// リミット時戦力を取得。
        /// </summary>
        /// <returns>The limit combat power.</returns>
        /// <param name="cardId">Card identifier.</param>
        public int GetLimitCombatPower(int cardId)
        {
            var pair_src = Cards.GetCardAndMaster(cardId);
            return GetLimitCombatPower(pair_src);
        }

        public int GetLimitCombatPower(CardMasterPair pair)
        {
			int power = 0;
            power += (int)GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.MAX_HP);
            power += (int)GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.MAX_MP);
            power += (int)GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.ATTACK);
            power += (int)GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.SPEED);
			return power;
		}

        /// <summary>
        /// The limit value is the master limit, plus the ability bonus (0 when absent), plus
        /// LimitBreakLevel times the master's per-level limit-break gain.
        /// </summary>
        public double GetLimitCardParameter (CardMasterPair pair, CardCharacterMaster.CardParameter statusParameter)
		{
			int val_base = pair.Master.GetLimitStatus(statusParameter);

			double val_ability_bonus;
            double? ability_bonus = GetAbilityBouns(pair, statusParameter);
            val_ability_bonus = ability_bonus != null ? (double)ability_bonus : 0;

            // Multiplication binds tighter than ??, so the trailing ?? 0 applies to the whole
            // product. A missing LimitBreakLevel counts as 0.
            double val_add_param = (pair.Card.LimitBreakLevel ?? 0) * pair.Master.GetLimitBreakStatus(statusParameter) ?? 0;
            
            return val_base + val_ability_bonus + val_add_param;
		}

        /// <summary>
        /// 獲得した能力がボーナスステータスかのチェック
        /// </summary>
        /// <returns><c>true</c>, if bonus status was ised, <c>false</c> otherwise.</returns>
        /// <param name="pair">Pair.</param>
        public bool IsBonusStatus(CardMasterPair pair)
        {
            // Returns true at the first non-null slot. A null array, or one holding only nulls,
            // gives false.
            if (pair.Card.BonusStatus != null)
            {
                foreach (double? v in pair.Card.BonusStatus)
                {
                    if (v != null) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// 獲得した能力による指定ステータスのボーナス値を取得
        /// </summary>
        /// <returns>The bonus value, or <c>null</c> if the ability does not affect the status.</returns>
        /// <param name="pair">Pair.</param>
        /// <param name="statusParameter">Status parameter.</param>
        public double? GetAbilityBouns(CardMasterPair pair, CardCharacterMaster.CardParameter statusParameter)
        {
            double? ability_bonus = null;
            var c_abi = Game.Master.GetAbilityMaster(pair.Card.AbilityId);
            if (c_abi.StatusKey != null)
            {
                // StatusKey is offset by one from CardParameter, so key k matches the parameter
                // whose enum value is k + 1. The method returns null when the ability has no key
                // or targets another stat.
                if (c_abi.StatusKey + 1 == (int)statusParameter)
                {
                    ability_bonus = c_abi.StatusValue;
                }
            }
			return ability_bonus;
        }

		public bool CheckRarity (int materialCardId, RarityLevel rarityLevel)
		{
			return CheckRarity (new int[] { materialCardId }, rarityLevel);
		}
		
		/// <summary>
		/// True if at least one material meets the rarity level; an empty sequence gives false.
		/// </summary>
		public bool CheckRarity (IEnumerable<int> materialCardIds, RarityLevel rarityLevel)
		{
			return materialCardIds.Any (card => {
				var pair = Cards.GetCardAndMaster (card);
				return pair.Master.Rarity >= (int)rarityLevel;
			});
		}
		
		public bool CheckUnion (int materialCardId)
		{
			return CheckUnion (new int[] { materialCardId });
		}
		
		/// <summary>
		/// True if any material card has a UnionCount of at least 1; an empty sequence gives false.
		/// </summary>
		public bool CheckUnion (IEnumerable<int> materialCardIds)
		{
			return materialCardIds.Any (card => {
				var pair = Cards.GetCardAndMaster (card);
				return pair.Card.UnionCount >= 1;
			});
		}

		/// <summary>
		/// Returns 0 while the skill master data is not loaded.
		/// </summary>
		public int GetSkillMasterMaxId()
		{
			var mst = GameModel.Current.Master.Skills;
			if (mst.Data == null) {
				return 0;
			}
			return mst.Data.Max (x => x.SkillId);
		}
		
		/// <summary>
		/// True only when all six base stats, including MOVE and DESTROY, are at or above their
		/// limit values.
		/// </summary>
		public bool CheckLimitParameter(int materialCardId)
		{
			CardMasterPair pair = Cards.GetCardAndMaster(materialCardId);
			
			CardCharacter c = pair.Card;

			if (GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.MAX_HP) <= c.BaseMaxHp
				&& GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.MAX_MP) <= c.BaseMaxMp
				&& GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.ATTACK) <= c.BaseAttack
				&& GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.SPEED) <= c.BaseSpeed
				&& GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.MOVE) <= c.BaseMove
				&& GetLimitCardParameter(pair, CardCharacterMaster.CardParameter.DESTROY) <= c.BaseDestroy) {
				return true;
			}
			
			return false;
		}

        /// <summary>
        /// 最大兵数を超えて投入するときの処理
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="itemId">Item identifier.</param>
        /// <param name="successFunc">Success func.</param>
        public void PurchaseAddCost(int index, ChargeItemMaster.ItemId itemId, Action<PurchaseUpDeckCostResponse> successFunc)
        {
            // The indicator starts before the request and ends in OnComplete on both success and
            // error, which keeps Begin and End paired. successFunc runs only when there is no
            // error.
            GameModel.Current.IndicatorController.BeginIndicator();
            // The local clock is read before the request so the round-trip time can be passed to
            // SetLoginUserInfo with the server's login info.
            var requestTime = DateTime.Now;
            GameModel.Current.StartTask(GameModel.Current.Api.PurchaseUpDeckCostAsync(index, (int)itemId)
                .OnComplete(t =>
                {
                    if (null == t.Error)
                    {
                        var res = t.Result;
                        var networkTime = DateTime.Now - requestTime;
                        // ログイン時間設定
                        Game.SetLoginUserInfo(res.LoginUserInfo, networkTime);

                        successFunc(res);
                    }
                    GameModel.Current.IndicatorController.EndIndicator();
                }));
        }
	}

	/// <summary>
	/// Couples a card instance with its master definition; both are set only through the
	/// constructor.
	/// </summary>
	public class CardMasterPair
	{
        public CardMasterPair(CardCharacter card, CardCharacterMaster master)
		{
			Card = card;
			Master = master;
		}

		public CardCharacter Card { get; private set; }

		public CardCharacterMaster Master { get; private set; }
	}
}
