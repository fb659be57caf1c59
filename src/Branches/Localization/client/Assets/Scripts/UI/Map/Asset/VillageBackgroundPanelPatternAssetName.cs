/*
 * Builds Resources paths for village background panels. The city base path uses the given
 * background id but forces the level to 01. The upper path forces both id and level to 01, and
 * both city paths can add an Extra infix. The map lookup joins id and level as two-digit strings
 * into a key and looks it up in a fixed table. It returns the material path and the rect stored
 * with it, or null for both when the pair is not in the table.
 */
namespace FennoRo
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 所持領土がリストに表示される背景パネルの名称を提供する.
	/// </summary>
	static class VillagePanelPatternAsset
	{
		/// <summary>
		/// 城下町の下層パネル画像のリソースパスを返す
		/// </summary>
		public static string GetCityBasePanelResourcePath(int backgroundId, int backgroundLevel, bool isExtraPanel = false)
		{
			// The level argument is overridden; for example, id 3, level 5 with isExtraPanel gives
			// City/Materials/CityBaseExtraPanel_0301.
			backgroundLevel = 1;
			var fileName = isExtraPanel ? "Extra" : string.Empty;
			var asset = "City/Materials/CityBase" + fileName + "Panel_" + backgroundId.ToString("D2") + backgroundLevel.ToString("D2");
			return asset;
		}

		/// <summary>
		/// 城下町の上層パネル画像のリソースパス
		/// </summary>
		public static string GetCityUpperPanelResourcePath(int backgroundId, int backgroundLevel, bool isExtraPanel = false)
		{
			// Both arguments are overridden, so every call returns either
			// City/Materials/CityUpperPanel_0101 or City/Materials/CityUpperExtraPanel_0101.
			backgroundId = 1;
			backgroundLevel = 1;

			var fileName = isExtraPanel ? "Extra" : string.Empty;
			var asset = "City/Materials/CityUpper" + fileName + "Panel_" + backgroundId.ToString("D2") + backgroundLevel.ToString("D2");
			return asset;
		}

		/// <summary>
		/// マップパネル画像のリソースパスと表示範囲を返す
		/// </summary>
		public static string GetMapPanelPatternAssetName(int backgroundId, int backgroundLevel, out Rect? rect)
		{
			// Width shared by every rect in the table below.
			const float widthRate = 0.9238281f;

			// The key is the id followed by the level, two digits each; id 2, level 3 gives 0203.
			var key = backgroundId.ToString("d2") + backgroundLevel.ToString("d2");
			// The table is rebuilt on every call. Each rect starts at x 0, has height 0.5, and
			// starts at y 0 or y 0.5.
			var rects = new Dictionary<string, MapPanelPattern>()
			{
				{"0001", new MapPanelPattern("MapPanelPattern_01", new Rect(0, 0, widthRate, 0.5f))},
                {"0101", new MapPanelPattern("MapPanelPattern_02", new Rect(0, 0, widthRate, 0.5f))},
				{"0102", new MapPanelPattern("MapPanelPattern_02", new Rect(0, 0, widthRate, 0.5f))},
				{"0103", new MapPanelPattern("MapPanelPattern_02", new Rect(0, 0, widthRate, 0.5f))},
				{"0201", new MapPanelPattern("MapPanelPattern_02", new Rect(0, 0.5f, widthRate, 0.5f))},
				{"0202", new MapPanelPattern("MapPanelPattern_02", new Rect(0, 0.5f, widthRate, 0.5f))},
				{"0203", new MapPanelPattern("MapPanelPattern_02", new Rect(0, 0.5f, widthRate, 0.5f))},
				{"0301", new MapPanelPattern("MapPanelPattern_05", new Rect(0, 0.5f, widthRate, 0.5f))},
				{"0302", new MapPanelPattern("MapPanelPattern_05", new Rect(0, 0.5f, widthRate, 0.5f))},
				{"0303", new MapPanelPattern("MapPanelPattern_05", new Rect(0, 0.5f, widthRate, 0.5f))},
				{"0401", new MapPanelPattern("MapPanelPattern_05", new Rect(0, 0, widthRate, 0.5f))},
				{"0402", new MapPanelPattern("MapPanelPattern_05", new Rect(0, 0, widthRate, 0.5f))},
				{"0403", new MapPanelPattern("MapPanelPattern_05", new Rect(0, 0, widthRate, 0.5f))},
				{"0501", new MapPanelPattern("MapPanelPattern_06", new Rect(0, 0.5f, widthRate, 0.5f))},
				{"0502", new MapPanelPattern("MapPanelPattern_06", new Rect(0, 0.5f, widthRate, 0.5f))},
				{"0503", new MapPanelPattern("MapPanelPattern_06", new Rect(0, 0.5f, widthRate, 0.5f))},
			};
			if (rects.ContainsKey(key)) {
				rect = rects[key].rect;
				return "Map/Materials/" + rects[key].name;
			}

			// Pairs not in the table, such as level 4 or id 6, give a null path and a null rect,
			// so callers must check the result.
			rect = null;
			return null;
		}

		/// <summary>
		/// Pairs a material file name with the rect returned for it.
		/// </summary>
		private class MapPanelPattern
		{
			public string name;
			public Rect rect;

			public MapPanelPattern(string name, Rect rect)
			{
				this.name = name;
				this.rect = rect;
			}
		}
	}
}
