/*
 * Holds the fixed master data for one card character and converts it to and from JSON. The stat
 * lists share one six-slot layout from MAX_HP through DESTROY: each slot's index is the
 * CardParameter value minus ParameterOffset. The typed getters, GetStatus, GetLimitStatus and
 * GetLimitBreakStatus all use that layout. Parse and ParseList build instances from JSON text
 * through LitJson and JsonExtensions, and ToString writes them back with snake_case keys.
 * CardCharacter reuses the CardParameter enum for its own per-card stat lists.
 */
namespace FennoRo.RPC {
	using System.Collections.Generic;
	using System.Linq;

	public class CardCharacterMaster {

		/// <summary>パラメータの序数オフセット</summary>
		private const int ParameterOffset = 2;

		/// <summary>
		/// Values start at 1 and rise by one, from HP at 1 to DESTROY at 7. The index arithmetic
		/// here and in CardCharacter depends on that order, so inserting a member shifts every
		/// later slot.
		/// </summary>
		public enum CardParameter {
			/// <summary>体力</summary>
			HP = 1,
			/// <summary>最大体力</summary>
			MAX_HP,
			/// <summary>最大魔力</summary>
			MAX_MP,
			/// <summary>攻撃力</summary>
			ATTACK,
			/// <summary>素早さ</summary>
			SPEED,
			/// <summary>移動距離</summary>
			MOVE,
			/// <summary>破壊力</summary>
			DESTROY,

			// === 終端識別用、常に最後に記述すること
			/// <summary>パラメータ最終要素</summary>
			MAX = MOVE,
		}

		/// <summary>
		/// ステータスの引数が移動と破壊かどうか
		/// </summary>
		public static bool IsDouble(CardParameter statusParameter) {
			// Compares by value, so MAX, which is defined equal to MOVE, also returns true.
			return statusParameter == CardParameter.MOVE || statusParameter == CardParameter.DESTROY;
		}

		/// <summary>
		/// Leaves every property at its default, so all lists are null and the stat getters throw
		/// NullReferenceException until BaseStatus or LimitStatus is assigned.
		/// </summary>
		public CardCharacterMaster() {
		}

		/// <summary>
		/// Stores each argument as given; the lists are kept by reference, so later changes to the
		/// caller's list show through these properties.
		/// </summary>
		public CardCharacterMaster(
			int cardNumber,
			int characterId,
			string characterName,
			int rarity,
			double cost,
			int element,
			string illustratorName,
			string imagePath,
			List<double?> baseStatus,
			List<double?> limitStatus,
			int? limitBreakMaxLevel,
			List<double?> limitBreak,
			List<int?> limitBreakTargetRarity,
			int? limitBreakTargetElement,
			List<int?> baseElementResistance,
			List<int?> baseStateResistance,
			int skillId,
			int? skillLevel,
			int? abilityId,
			bool? isMaterial)
		{
			this.CardNumber = cardNumber;
			this.CharacterId = characterId;
			this.CharacterName = characterName;
			this.Rarity = rarity;
			this.Cost = cost;
			this.Element = element;
			this.IllustratorName = illustratorName;
			this.ImagePath = imagePath;
			this.BaseStatus = baseStatus;
			this.LimitStatus = limitStatus;
			this.LimitBreakMaxLevel = limitBreakMaxLevel;
			this.LimitBreak = limitBreak;
			this.LimitBreakTargetRarity = limitBreakTargetRarity;
			this.LimitBreakTargetElement = limitBreakTargetElement;
			this.BaseElementResistance = baseElementResistance;
			this.BaseStateResistance = baseStateResistance;
			this.SkillId = skillId;
			this.SkillLevel = skillLevel;
			this.AbilityId = abilityId;
			this.IsMaterial = isMaterial;
		}

		public int BaseMaxHp {
			// Reads slot 0 of BaseStatus and truncates toward zero, so 152.9 becomes 152. A null
			// entry makes Value throw InvalidOperationException, and a list shorter than the slot
			// throws ArgumentOutOfRangeException.
			get { return (int)this.BaseStatus[(int)CardParameter.MAX_HP - CardCharacterMaster.ParameterOffset].Value; }
		}
		public int BaseMaxMp {
			get { return (int)this.BaseStatus[(int)CardParameter.MAX_MP - CardCharacterMaster.ParameterOffset].Value; }
		}
		public int BaseAttack {
			get { return (int)this.BaseStatus[(int)CardParameter.ATTACK - CardCharacterMaster.ParameterOffset].Value; }
		}
		public int BaseSpeed {
			get { return (int)this.BaseStatus[(int)CardParameter.SPEED - CardCharacterMaster.ParameterOffset].Value; }
		}
		public double BaseMove {
			// Unlike the other base getters, this keeps the fractional part and returns slot 4 as
			// a double.
			get { return this.BaseStatus[(int)CardParameter.MOVE - CardCharacterMaster.ParameterOffset].Value; }
		}
		public int BaseDestroy {
			get { return (int)this.BaseStatus[(int)CardParameter.DESTROY - CardCharacterMaster.ParameterOffset].Value; }
		}
		/// <summary>
		/// The Limit getters mirror the Base ones slot for slot but read LimitStatus.
		/// </summary>
		public int LimitMaxHp {
			get { return (int)this.LimitStatus[(int)CardParameter.MAX_HP - CardCharacterMaster.ParameterOffset].Value; }
		}
		public int LimitMaxMp {
			get { return (int)this.LimitStatus[(int)CardParameter.MAX_MP - CardCharacterMaster.ParameterOffset].Value; }
		}
		public int LimitAttack {
			get { return (int)this.LimitStatus[(int)CardParameter.ATTACK - CardCharacterMaster.ParameterOffset].Value; }
		}
		public int LimitSpeed {
			get { return (int)this.LimitStatus[(int)CardParameter.SPEED - CardCharacterMaster.ParameterOffset].Value; }
		}
		public double LimitMove {
			get { return this.LimitStatus[(int)CardParameter.MOVE - CardCharacterMaster.ParameterOffset].Value; }
		}
		public int LimitDestroy {
			get { return (int)this.LimitStatus[(int)CardParameter.DESTROY - CardCharacterMaster.ParameterOffset].Value; }
		}
		/// <summary>
		/// Generic form of the Base getters: ATTACK (4) reads BaseStatus[2]. Passing HP gives index
		/// -1, which the list rejects with ArgumentOutOfRangeException, and MOVE loses its fraction
		/// in the int cast.
		/// </summary>
		public int GetStatus(CardParameter statusParameter) {
			return (int)this.BaseStatus[(int)statusParameter - CardCharacterMaster.ParameterOffset].Value;
		}
		public int GetLimitStatus(CardParameter statusParameter) {
			return (int)this.LimitStatus[(int)statusParameter - CardCharacterMaster.ParameterOffset].Value;
		}
		/// <summary>
		/// Returns null instead of throwing when LimitBreak is missing or does not hold exactly six
		/// entries. Otherwise it returns the entry for the parameter, which may itself be null.
		/// </summary>
		public double? GetLimitBreakStatus(CardParameter statusParameter) {
			return this.LimitBreak != null && this.LimitBreak.Count == 6 ? this.LimitBreak[(int)statusParameter - CardCharacterMaster.ParameterOffset] : null;
		}
		public bool IsHighRarity {
			// Rarity 3 and above counts as high; the test compares the raw int, not a RarityLevel
			// member.
			get { return this.Rarity >= 3; }
		}
		public string RarityDisplay {
			get {
				// Rarity is cast to RarityLevel without a range check, and any value not matched
				// below yields the empty string instead of failing.
				switch ((RarityLevel)this.Rarity) {
				case RarityLevel.Common:		return "C";
				case RarityLevel.Rare:			return "R";
				case RarityLevel.SuperRare:		return "SR";
				case RarityLevel.UltraRare:		return "UR";
				case RarityLevel.Uncommon:		return "UC";
				case RarityLevel.GeruRare:		return "GR";
				default:						return string.Empty;
				}
			}
		}
		public bool LimitBreakEnabled {
			get {
				// A null maximum and a maximum of 0 both mean the card cannot be limit-broken.
				return this.LimitBreakMaxLevel != null && this.LimitBreakMaxLevel.Value > 0;
			}
		}

		public int CardNumber { get; set; }
		public int CharacterId { get; set; }
		public string CharacterName { get; set; }
		public int Rarity { get; set; }
		public double Cost { get; set; }
		public int Element { get; set; }
		public string IllustratorName { get; set; }
		public string ImagePath { get; set; }
		public List<double?> BaseStatus { get; set; }
		public List<double?> LimitStatus { get; set; }
		public int? LimitBreakMaxLevel { get; set; }
		public List<double?> LimitBreak { get; set; }
		public List<int?> LimitBreakTargetRarity { get; set; }
		public int? LimitBreakTargetElement { get; set; }
		public List<int?> BaseElementResistance { get; set; }
		public List<int?> BaseStateResistance { get; set; }
		public int SkillId { get; set; }
		public int? SkillLevel { get; set; }
		public int? AbilityId { get; set; }
		public bool? IsMaterial { get; set; }

		public override string ToString() {
			// Builds the JSON by hand with snake_case keys. Nullable members and lists that are
			// unset are written as the literal null. List elements go through
			// JsonExtensions.ToJson one by one, so null entries inside a list are left to that
			// method.
			var fields = new string[] {
				"\"card_number\":" + JsonExtensions.ToJson(this.CardNumber),
				"\"character_id\":" + JsonExtensions.ToJson(this.CharacterId),
				"\"character_name\":" + JsonExtensions.ToJson(this.CharacterName),
				"\"rarity\":" + JsonExtensions.ToJson(this.Rarity),
				"\"cost\":" + JsonExtensions.ToJson(this.Cost),
				"\"element\":" + JsonExtensions.ToJson(this.Element),
				"\"illustrator_name\":" + JsonExtensions.ToJson(this.IllustratorName),
				"\"image_path\":" + (this.ImagePath != null ? JsonExtensions.ToJson(this.ImagePath) : "null"),
				"\"base_status\":" + (this.BaseStatus != null
					? "[" + string.Join(",", this.BaseStatus.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"limit_status\":" + (this.LimitStatus != null
					? "[" + string.Join(",", this.LimitStatus.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"limit_break_max_level\":" + (this.LimitBreakMaxLevel.HasValue ? JsonExtensions.ToJson(this.LimitBreakMaxLevel) : "null"),
				"\"limit_break\":" + (this.LimitBreak != null
					? "[" + string.Join(",", this.LimitBreak.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"limit_break_target_rarity\":" + (this.LimitBreakTargetRarity != null
					? "[" + string.Join(",", this.LimitBreakTargetRarity.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"limit_break_target_element\":" + (this.LimitBreakTargetElement.HasValue ? JsonExtensions.ToJson(this.LimitBreakTargetElement) : "null"),
				"\"base_element_resistance\":" + (this.BaseElementResistance != null
					? "[" + string.Join(",", this.BaseElementResistance.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"base_state_resistance\":" + (this.BaseStateResistance != null
					? "[" + string.Join(",", this.BaseStateResistance.Select(value => JsonExtensions.ToJson(value)).ToArray()) + "]"
					: "null"),
				"\"skill_id\":" + JsonExtensions.ToJson(this.SkillId),
				"\"skill_level\":" + (this.SkillLevel.HasValue ? JsonExtensions.ToJson(this.SkillLevel) : "null"),
				"\"ability_id\":" + (this.AbilityId.HasValue ? JsonExtensions.ToJson(this.AbilityId) : "null"),
				"\"is_material\":" + (this.IsMaterial.HasValue ? JsonExtensions.ToJson(this.IsMaterial) : "null"),
			};
			// Joins the key/value fragments with commas inside braces, giving one JSON object.
			return "{" + string.Join(",", fields) + "}";
		}

		public static CardCharacterMaster Parse(string json) {
			// The cast null only tells the compiler which JsonExtensions.Create overload to use
			// for the target type.
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (CardCharacterMaster)null);
		}

		public static List<CardCharacterMaster> ParseList(string json) {
			// Same as Parse, but the JSON text must hold an array of card records.
			return JsonExtensions.Create(LitJson.Solleren.JsonMapper.ToObject(json), (List<CardCharacterMaster>)null);
		}
	}
}
