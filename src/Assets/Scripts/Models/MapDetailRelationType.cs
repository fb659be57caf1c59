/// <summary>
/// Relation type of map tile detail.
/// </summary>
public enum MapDetailRelationType
{
	/// <summary>
	/// None is -1 and 0 is unused, so a default of 0 matches no member.
	/// </summary>
	None = -1,

	OwnTerritory = 1,

	OwnVillage = 2,

	OwnCastle = 3,

	AllianceTerritory = 4,

	EnemyTerritory = 5,

	NpcTerritory = 6,

	NonAggressionTerritory = 7,

	EmptyTerritory = 8,
}
