/*
 * Describes per-pattern tile data: panel counts, optional HourMoney, HourMana and DayCrystal
 * values, a list of MaterialPanel entries and an optional enemy card number. ToString writes every
 * property under a snake_case key and hands each list element to ToJson, and Parse and ParseList
 * rebuild instances from JSON text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// マップタイルマスタ
/// </summary>
public class MapTileMaster
{
	public MapTileMaster()
	{
	}

	public MapTileMaster(
		int mapTileInfoId, 
		int panelPatternId, 
		int panelCount, 
		int expandPanelCount, 
		int? hourMoney, 
		int? hourMana, 
		int? dayCrystal, 
		List<MaterialPanel> materialPanel, 
		int? enemyCardNumber)
	{
		MapTileInfoId = mapTileInfoId;
		PanelPatternId = panelPatternId;
		PanelCount = panelCount;
		ExpandPanelCount = expandPanelCount;
		HourMoney = hourMoney;
		HourMana = hourMana;
		DayCrystal = dayCrystal;
		MaterialPanel = materialPanel;
		EnemyCardNumber = enemyCardNumber;
	}

	public int MapTileInfoId { get; set; }

	public int PanelPatternId { get; set; }

	public int PanelCount { get; set; }

	public int ExpandPanelCount { get; set; }

	/// <summary>
	/// The three int? values are written as null when absent. With HourMoney 50 and HourMana null,
	/// the output contains "hour_money":ToJson(50) and "hour_mana":null.
	/// </summary>
	public int? HourMoney { get; set; }

	public int? HourMana { get; set; }

	public int? DayCrystal { get; set; }

	/// <summary>
	/// A null list is written as null and an empty one as []. Otherwise each MaterialPanel goes
	/// through ToJson in list order, so panels p1, p2 give
	/// "material_panel":[ToJson(p1),ToJson(p2)].
	/// </summary>
	public List<MaterialPanel> MaterialPanel { get; set; }

	/// <summary>
	/// Absent means no value, written as null. The other nullable members and MaterialPanel follow
	/// the same rule.
	/// </summary>
	public int? EnemyCardNumber { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"map_tile_info_id\":" + JsonExtensions.ToJson(MapTileInfoId),
			"\"panel_pattern_id\":" + JsonExtensions.ToJson(PanelPatternId),
			"\"panel_count\":" + JsonExtensions.ToJson(PanelCount),
			"\"expand_panel_count\":" + JsonExtensions.ToJson(ExpandPanelCount),
			"\"hour_money\":" + (HourMoney != null ? JsonExtensions.ToJson(HourMoney) : "null"),
			"\"hour_mana\":" + (HourMana != null ? JsonExtensions.ToJson(HourMana) : "null"),
			"\"day_crystal\":" + (DayCrystal != null ? JsonExtensions.ToJson(DayCrystal) : "null"),
			"\"material_panel\":" + (MaterialPanel != null ? "[" + String.Join(",", MaterialPanel.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"),
			"\"enemy_card_number\":" + (EnemyCardNumber != null ? JsonExtensions.ToJson(EnemyCardNumber) : "null"),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static MapTileMaster Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((MapTileMaster)null);
	}

	public static List<MapTileMaster> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<MapTileMaster>)null);
	}
}
}
