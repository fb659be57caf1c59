/// <summary>
/// Optional ids and flags that are read when an HTML view is shown. A null value means the field
/// was not given. The TabUnit constants are the tab ids used with TabIdByUnitManager.
/// </summary>
public class HtmlUseData
{
	public int? SelectAllianceId { get; set; }
	public int? ProfileId { get; set; }

	// 軍団の隊一覧からのHTML表示のときに参照するId.
	public int? VillageIdByUnitManager { get; set; }
	public string TabIdByUnitManager { get; set; }
	public const string TabUnitAttack = "attack";
	public const string TabUnitMove = "move";
	public const string TabUnitReturn = "return";
	public const string TabUnitDefence = "defence";

	// 領地管理からのHTML表示のときに参照するId.
	public int? VillageIdByManageTerritory { get; set; }

	public int? DuelId { get; set; }
	public bool? ShowPresent { get; set; }
	public bool? ShowRankingDuel { get; set; }
	public int? DungeonIdForReward { get; set; }
	public bool? ShowLeagueDuel { get; set; }
}
