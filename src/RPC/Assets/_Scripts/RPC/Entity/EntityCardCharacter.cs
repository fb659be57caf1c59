/*
 * Represents one card a player owns, with its current stats, optional bonus values, resistances,
 * recovery timestamps and skills. Status holds seven slots indexed by CardParameter minus 1,
 * starting with current HP. BonusStatus uses the master's six-slot layout, indexed by
 * CardParameter minus 2. The effective MaxHp, Attack and the other stats take the bonus when
 * present and otherwise the base. The class also supplies display terms from TermDefinition, a
 * list-copying Clone, comparisons of skills and limit-break level, and JSON conversion.
 */
namespace FennoRo.RPC {

	using System.Collections.Generic;
	using System.Linq;

	public class CardCharacter : IEntityItem {

		/// <summary>パラメータの序数オフセット</summary>
		private const int ParameterOffset = 2;

		public CardCharacter() {
		}

		public CardCharacter(
			int cardNumber,
			int cardId,
			int morale,
			int unionCount,
			bool registDuel,
			List<double> status,
			List<double?> bonusStatus,
			int? limitBreakLevel,
			List<int?> elementResistance,
			List<int?> stateResistance,
			int abilityId,
			int troopCount,
			string lastRecoveryHpDate,
			string fullRecoveryHpDate,
			string lastRecoveryMoraleDate,
			string fullRecoveryMoraleDate,
			bool protectFlg,
			List<Skill> skill)
		{
			this.CardNumber = cardNumber;
			this.CardId = cardId;
			this.Morale = morale;
			this.UnionCount = unionCount;
			this.RegistDuel = registDuel;
			this.Status = status;
			this.BonusStatus = bonusStatus;
			this.LimitBreakLevel = limitBreakLevel;
			this.ElementResistance = elementResistance;
			this.StateResistance = stateResistance;
			this.AbilityId = abilityId;
			this.TroopCount = troopCount;
			this.LastRecoveryHpDate = lastRecoveryHpDate;
			this.FullRecoveryHpDate = fullRecoveryHpDate;
			this.LastRecoveryMoraleDate = lastRecoveryMoraleDate;
			this.FullRecoveryMoraleDate = fullRecoveryMoraleDate;
			this.ProtectFlg = protectFlg;
			this.Skill = skill;
		}

		// ========== ステータス参照系プロパティ ==========

		public int Hp {
			// Status is offset by 1, not 2, so HP (1) is slot 0 and DESTROY (7) slot 6; the setter
			// writes back into the Status list in place.
			get	{ return (int)this.Status[(int)CardCharacterMaster.CardParameter.HP - 1]; }
			set { this.Status[(int)CardCharacterMaster.CardParameter.HP - 1] = value; }
		}
		public int BaseMaxHp {
			get { return (int)this.Status[(int)CardCharacterMaster.CardParameter.MAX_HP - 1]; }
		}
		public int BaseMaxMp {
			get { return (int)this.Status[(int)CardCharacterMaster.CardParameter.MAX_MP - 1]; }
		}
		public int BaseAttack {
			get { return (int)this.Status[(int)CardCharacterMaster.CardParameter.ATTACK - 1]; }
		}
		public int BaseSpeed {
			get { return (int)this.Status[(int)CardCharacterMaster.CardParameter.SPEED - 1]; }
		}
		public double BaseMove {
			get { return this.Status[(int)CardCharacterMaster.CardParameter.MOVE - 1]; }
		}
		/// <summary>
		/// Returned as double here, whereas the master's BaseDestroy truncates to int.
		/// </summary>
		public double BaseDestroy {
			get { return this.Status[(int)CardCharacterMaster.CardParameter.DESTROY - 1]; }
		}
		private int? BonusMaxHp {
			// Truncates a present bonus, so 98.6 becomes 98, and keeps null so MaxHp can fall back
			// to the base value.
			get { var value = this.GetBonusStatus(CardCharacterMaster.CardParameter.MAX_HP); return value != null ? (int)value : (int?)null; }
		}
		private int? BonusMaxMp {
			get { var value = this.GetBonusStatus(CardCharacterMaster.CardParameter.MAX_MP); return value != null ? (int)value : (int?)null; }
		}
		private int? BonusAttack {
			get { var value = this.GetBonusStatus(CardCharacterMaster.CardParameter.ATTACK); return value != null ? (int)value : (int?)null; }
		}
		private int? BonusSpeed {
			get { var value = this.GetBonusStatus(CardCharacterMaster.CardParameter.SPEED); return value != null ? (int)value : (int?)null; }
		}
		private double? BonusMove {
			get { return this.GetBonusStatus(CardCharacterMaster.CardParameter.MOVE); }
		}
		private double? BonusDestroy {
			get { return this.GetBonusStatus(CardCharacterMaster.CardParameter.DESTROY); }
		}
		public double GetBaseStatus(CardCharacterMaster.CardParameter statusParameter) {
			// Uses the minus-1 offset, so unlike GetBonusStatus it accepts HP.
			return this.Status[(int)statusParameter - 1];
		}
		public double? GetBonusStatus(CardCharacterMaster.CardParameter statusParameter) {
			// Null when the card has no bonus list at all. HP maps to index -1 here, which the
			// list rejects with ArgumentOutOfRangeException.
			return this.BonusStatus != null ? this.BonusStatus[(int)statusParameter - CardCharacter.ParameterOffset] : null;
		}
		public int BaseCombatPower {
			// Sums only the four base stats and ignores bonuses, current HP, move and destroy, so
			// 100 + 20 + 30 + 10 gives 160.
			get { return this.BaseMaxHp + this.BaseMaxMp + this.BaseAttack + this.BaseSpeed; }
		}
		public int MaxHp {
			get {
				var bonus = this.BonusMaxHp;
				// The bonus replaces the base instead of adding to it: base 100 with bonus 120
				// yields 120, and base 100 with no bonus yields 100.
				return bonus != null ? bonus.Value : this.BaseMaxHp;
			}
		}
		public int MaxMp {
			get {
				var bonus = this.BonusMaxMp;
				return bonus != null ? bonus.Value : this.BaseMaxMp;
			}
		}
		public int Attack {
			get {
				var bonus = this.BonusAttack;
				return bonus != null ? bonus.Value : this.BaseAttack;
			}
		}
		public int Speed {
			get {
				var bonus = this.BonusSpeed;
				return bonus != null ? bonus.Value : this.BaseSpeed;
			}
		}
		public double Move {
			get {
				var bonus = this.BonusMove;
				return bonus != null ? bonus.Value : this.BaseMove;
			}
		}
		public double Destroy {
			get {
				var bonus = this.BonusDestroy;
				return bonus != null ? bonus.Value : this.BaseDestroy;
			}
		}

		// ========== 用語参照系プロパティ ==========

		public string CombatPowerName {
			// Each name property reads the TermDefinition instance on every access instead of
			// caching the term.
			get { return TermDefinition.Instance.CombatPower; }
		}
		public string HpName {
			get { return TermDefinition.Instance.HP; }
		}
		public string MaxHpName {
			get { return TermDefinition.Instance.MaxHP; }
		}
		public string MaxMpName {
			get { return TermDefinition.Instance.MaxMP; }
		}
		public string AttackName {
			get { return TermDefinition.Instance.AttackPoint; }
		}
		public string SpeedName {
			get { return TermDefinition.Instance.SpeedPoint; }
		}
		public string MoveName {
			get { return TermDefinition.Instance.MovePoint; }
		}
		public string DestroyName {
			get { return TermDefinition.Instance.DestroyPower; }
		}
		public List<string> StatusName {
			get {
				// Builds a new list on each call, ordered to match the seven Status slots, so
				// StatusName[i] labels Status[i].
				var statusName = new List<string>();
				statusName.Add(this.HpName);
				statusName.Add(this.MaxHpName);
				statusName.Add(this.MaxMpName);
				statusName.Add(this.AttackName);
				statusName.Add(this.SpeedName);
				statusName.Add(this.MoveName);
				statusName.Add(this.DestroyName);
				return statusName;
			}
		}

		public CardCharacter Clone() {
			// Status, BonusStatus, the resistance lists and Skill get new lists, so adding or
			// replacing entries in the clone leaves this card unchanged. The Skill objects inside
			// are still shared, and string Clone returns the same instance.
			return new CardCharacter(
				CardNumber,
				CardId,
				Morale,
				UnionCount,
				RegistDuel,
				new List<double>(Status),
				this.BonusStatus != null ? new List<double?>(this.BonusStatus) : null,
				LimitBreakLevel,
				this.ElementResistance != null ? new List<int?>(this.ElementResistance) : null,
				this.StateResistance != null ? new List<int?>(this.StateResistance) : null,
				AbilityId,
				TroopCount,
				LastRecoveryHpDate.Clone() as string,
				FullRecoveryHpDate.Clone() as string,
				LastRecoveryMoraleDate.Clone() as string,
				FullRecoveryMoraleDate.Clone() as string,
				ProtectFlg,
				new List<Skill>(this.Skill)
			);
		}

		/// <summary>スキルの武器差分(補助効果の武器かどうか)を集計する</summary>
		public int GetDifferenceBySkill(CardCharacter other) {
			var beforeList = this.Skill.Select(x => x.SkillId).ToList();
			var afterList = other.Skill.Select(x => x.SkillId).ToList();
			// Intersect and Except treat the lists as sets, so a duplicated ID counts once. For
			// this [1,2,3] and other [2,3,4,5], the intersection is {2,3}, leaving 1 on one side
			// and 4,5 on the other, for a result of 3.
			var intersect = beforeList.Intersect(afterList);
			// 異なる武器同士でexcept行うと補助効果同士の差分分しか取れないので、2回exceptしている
			var differenceCount = beforeList.Except(intersect).Count() + afterList.Except(intersect).Count();
			return differenceCount;
		}

		public bool IsLimitBreakLevelMax(FennoRo.Models.GameModel game) {
			// Looks up this card's master record by CardNumber. A missing level on either side
			// counts as 0, so a card whose master has no limit break already reports max, and any
			// level above the maximum also counts as max.
			var master = game.Master.GetCardMaster(this.CardNumber);
			var maxLimitBreakLevel = master.LimitBreakMaxLevel ?? 0;
			var limitBreakLevel = this.LimitBreakLevel ?? 0;
			return limitBreakLevel >= maxLimitBreakLevel;
		}

		public int EntityId {
			// Exposes CardId as the IEntityItem identity, not CardNumber, which is the key into
			// the master data.
			get { return this.CardId; }
		}

		public int CardNumber { get; set; }
		public int CardId { get; set; }
		public int Morale { get; set; }
		public int UnionCount { get; set; }
		public bool RegistDuel { get; set; }
		public List<double> Status { get; set; }
		public List<double?> BonusStatus { get; set; }
		public int? LimitBreakLevel { get; set; }
		public List<int?> ElementResistance { get; set; }
		public List<int?> StateResistance { get; set; }
		public int AbilityId { get; set; }
		public int TroopCount { get; set; }
		public string LastRecoveryHpDate { get; set; }
		public string FullRecoveryHpDate { get; set; }
		public string LastRecoveryMoraleDate { get; set; }
		public string FullRecoveryMoraleDate { get; set; }
		public bool ProtectFlg { get; set; }
		public List<Skill> Skill { get; set; }

		public override string ToString() {
			// Status and Skill are always written as arrays, while the other lists and the
			// limit-break level become the literal null when unset.
			var fields = new string[] {
				"\"card_number\":" + JsonExtensions.ToJson(this.CardNumber),
				"\"card_id\":" + JsonExtensions.ToJson(this.CardId),
				"\"morale\":" + JsonExtensions.ToJson(this.Morale),
				"\"union_count\":" + JsonExtensions.ToJson(this.UnionCount),
				"\"regist_duel\":" + JsonExtensions.ToJson(this.RegistDuel),
				"\"status\":[" + string.Join(",", this.Status.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]",
				"\"bonus_status\":" + (this.BonusStatus != null
					? "[" + string.Join(",", this.BonusStatus.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"limit_break_level\":" + (this.LimitBreakLevel.HasValue ? JsonExtensions.ToJson(this.LimitBreakLevel) : "null"),
				"\"element_resistance\":" + (this.ElementResistance != null
					? "[" + string.Join(",", this.ElementResistance.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"state_resistance\":" + (this.StateResistance != null
					? "[" + string.Join(",", this.StateResistance.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"ability_id\":" + JsonExtensions.ToJson(this.AbilityId),
				"\"troop_count\":" + JsonExtensions.ToJson(this.TroopCount),
				"\"last_recovery_hp_date\":" + JsonExtensions.ToJson(this.LastRecoveryHpDate),
				"\"full_recovery_hp_date\":" + JsonExtensions.ToJson(this.FullRecoveryHpDate),
				"\"last_recovery_morale_date\":" + JsonExtensions.ToJson(this.LastRecoveryMoraleDate),
				"\"full_recovery_morale_date\":" + JsonExtensions.ToJson(this.FullRecoveryMoraleDate),
				"\"protect_flg\":" + JsonExtensions.ToJson(this.ProtectFlg),
				"\"skill\":[" + string.Join(",", this.Skill.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]",
			};
			return "{" + string.Join(",", fields) + "}";
		}

		public static CardCharacter Parse(string json) {
			// As in the master class, the cast null only selects the JsonExtensions.Create
			// overload.
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (CardCharacter)null);
		}

		public static List<CardCharacter> ParseList(string json) {
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<CardCharacter>)null);
		}
	}
}
