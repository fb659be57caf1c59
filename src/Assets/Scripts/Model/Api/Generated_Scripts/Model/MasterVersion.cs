/*
 * Holds one version string per master-data category and converts the set to and from JSON text.
 * Every property is a plain string passed to ToJson with no null check, so the output for an unset
 * version depends on ToJson. The values are only stored and serialized here; nothing compares
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// マスタデータを格納する項目のバージョン
/// </summary>
public class MasterVersion
{
	public MasterVersion()
	{
	}

	public MasterVersion(
		string cardVersion, 
		string cardAbilityVersion, 
		string lotCardVersion, 
		string facilityVersion, 
		string mapTileVersion, 
		string skillVersion, 
		string chargeItemVersion, 
		string unitUnlockVersion, 
		string smallMastersVersion)
	{
		CardVersion = cardVersion;
		CardAbilityVersion = cardAbilityVersion;
		LotCardVersion = lotCardVersion;
		FacilityVersion = facilityVersion;
		MapTileVersion = mapTileVersion;
		SkillVersion = skillVersion;
		ChargeItemVersion = chargeItemVersion;
		UnitUnlockVersion = unitUnlockVersion;
		SmallMastersVersion = smallMastersVersion;
	}

	/// <summary>
	/// Keys follow property order, each name turned to snake_case, so CardAbilityVersion is written
	/// as card_ability_version.
	/// </summary>
	public string CardVersion { get; set; }

	public string CardAbilityVersion { get; set; }

	public string LotCardVersion { get; set; }

	public string FacilityVersion { get; set; }

	public string MapTileVersion { get; set; }

	public string SkillVersion { get; set; }

	public string ChargeItemVersion { get; set; }

	public string UnitUnlockVersion { get; set; }

	/// <summary>
	/// Written last, under small_masters_version. The parameterless constructor leaves all nine
	/// versions null.
	/// </summary>
	public string SmallMastersVersion { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"card_version\":" + JsonExtensions.ToJson(CardVersion),
			"\"card_ability_version\":" + JsonExtensions.ToJson(CardAbilityVersion),
			"\"lot_card_version\":" + JsonExtensions.ToJson(LotCardVersion),
			"\"facility_version\":" + JsonExtensions.ToJson(FacilityVersion),
			"\"map_tile_version\":" + JsonExtensions.ToJson(MapTileVersion),
			"\"skill_version\":" + JsonExtensions.ToJson(SkillVersion),
			"\"charge_item_version\":" + JsonExtensions.ToJson(ChargeItemVersion),
			"\"unit_unlock_version\":" + JsonExtensions.ToJson(UnitUnlockVersion),
			"\"small_masters_version\":" + JsonExtensions.ToJson(SmallMastersVersion),
		};
		return "{" + String.Join(",", array) + "}";
	}

	/// <summary>
	/// Parses with JsonMapper.ToObject and Create. The null cast only fixes the static type the
	/// call binds to.
	/// </summary>
	public static MasterVersion Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((MasterVersion)null);
	}

	public static List<MasterVersion> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<MasterVersion>)null);
	}
}
}
