namespace FennoRo.Models
{
	/// <summary>
	/// マップ上の集落の種類（サーバーの集落属性コード FennoRo.Map.VillageType と同じ値）
	/// </summary>
	public enum MapVillageType
	{
		Castle = 0,
		Territory = 1,
		OccupationTerritory = 2,
		SortieTerritory = 3,
		KachinkoTerritory = 4,
	}
}
