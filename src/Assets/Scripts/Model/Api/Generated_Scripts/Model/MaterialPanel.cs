/*
 * Links a panel id to a facility id and converts the pair to and from JSON. MapTileMaster
 * serializes lists of these element by element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// マテリアルパネル情報
/// </summary>
public class MaterialPanel
{
	public MaterialPanel()
	{
	}

	public MaterialPanel(
		int panelId, 
		int facilityId)
	{
		PanelId = panelId;
		FacilityId = facilityId;
	}

	/// <summary>
	/// Both ids are non-nullable ints, so an empty-constructed instance passes 0 for each to
	/// ToJson.
	/// </summary>
	public int PanelId { get; set; }

	public int FacilityId { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"panel_id\":" + JsonExtensions.ToJson(PanelId),
			"\"facility_id\":" + JsonExtensions.ToJson(FacilityId),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static MaterialPanel Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((MaterialPanel)null);
	}

	public static List<MaterialPanel> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<MaterialPanel>)null);
	}
}
}
