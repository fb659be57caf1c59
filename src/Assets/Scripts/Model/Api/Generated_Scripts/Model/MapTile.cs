/*
 * Describes one tile by X and Y coordinates, a panel pattern id, an optional relation type and an
 * optional SimpleVillage. It converts the tile to and from JSON text with the same ToString, Parse
 * and ParseList pattern as the other model classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// マップタイル情報
/// </summary>
public class MapTile
{
	public MapTile()
	{
	}

	public MapTile(
		int mapTileX, 
		int mapTileY, 
		int? relationType, 
		int panelPatternId, 
		SimpleVillage village)
	{
		MapTileX = mapTileX;
		MapTileY = mapTileY;
		RelationType = relationType;
		PanelPatternId = panelPatternId;
		Village = village;
	}

	public int MapTileX { get; set; }

	public int MapTileY { get; set; }

	/// <summary>
	/// Both RelationType and Village may be absent, and ToString writes null for them. The
	/// coordinates and PanelPatternId are always passed to ToJson, so an empty-constructed tile
	/// sends 0 for each.
	/// </summary>
	public int? RelationType { get; set; }

	public int PanelPatternId { get; set; }

	public SimpleVillage Village { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"map_tile_x\":" + JsonExtensions.ToJson(MapTileX),
			"\"map_tile_y\":" + JsonExtensions.ToJson(MapTileY),
			"\"relation_type\":" + (RelationType != null ? JsonExtensions.ToJson(RelationType) : "null"),
			"\"panel_pattern_id\":" + JsonExtensions.ToJson(PanelPatternId),
			"\"village\":" + (Village != null ? JsonExtensions.ToJson(Village) : "null"),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static MapTile Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((MapTile)null);
	}

	public static List<MapTile> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<MapTile>)null);
	}
}
}
