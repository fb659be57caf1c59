/// <summary>
/// Types of MapDetailView state.
/// </summary>
public enum MapDetailViewState
{
	/// <summary>
	/// Each value equals the integer of the matching MapDetailRelationType member, so an int cast
	/// converts between the two enums; for example, None is -1 in both.
	/// </summary>
	None = (int)MapDetailRelationType.None,
    OwnTerritory = (int)MapDetailRelationType.OwnTerritory,
    /// <summary>
    /// OwnFort takes OwnVillage's value 2, so an OwnVillage relation casts to OwnFort.
    /// </summary>
    OwnFort = (int)MapDetailRelationType.OwnVillage,
    OwnCastle = (int)MapDetailRelationType.OwnCastle,
    AllianceTerritory = (int)MapDetailRelationType.AllianceTerritory,
    EnemyTerritory = (int)MapDetailRelationType.EnemyTerritory,
    NpcTerritory = (int)MapDetailRelationType.NpcTerritory,
    NonAggressionTerritory = (int)MapDetailRelationType.NonAggressionTerritory,
    EmptyTerritory = (int)MapDetailRelationType.EmptyTerritory,
}
