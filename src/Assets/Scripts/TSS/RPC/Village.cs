/*
 * Data record for a village: owner, map position, type code, troop and card cost limits, staying
 * power and a list of facilities matched by panel id. VillageSet calls UpdateFacility and
 * RemoveFacility to keep that list current. ValidateCost checks a cost and troop count against the
 * village limits. The second part holds the plain properties, JSON output in ToString and parsing
 * through LitJson.
 */
using System;
using System.Collections.Generic;
using FennoRo.Models;
using System.Linq;

namespace FennoRo.RPC
{
	public partial class Village : IEntityItem
	{
		/// <summary>
		/// Castle is 0, and IsCastle compares VillageType with it.
		/// </summary>
		enum Type
		{
			Castle,
			Fort = 2,
			Territory = 3
		}

		public Village()
		{
		}

		public Village(int villageId, SimpleUser user, string villageName, int villageX, int villageY, int villageType, int villageTroopMax, double cardCostLimit, int panelPatternId, int population, bool extensionFlg, int stayingPowerCurrent, int stayingPowerMax, List<Facility> facility, string protectDate, int backgroundId, int backgroundLevel)
		{
			VillageId = villageId;
			User = user;
			VillageName = villageName;
			VillageX = villageX;
			VillageY = villageY;
			VillageType = villageType;
			VillageTroopMax = villageTroopMax;
			CardCostLimit = cardCostLimit;
			PanelPatternId = panelPatternId;
			Population = population;
			ExtensionFlg = extensionFlg;
			StayingPowerCurrent = stayingPowerCurrent;
			StayingPowerMax = stayingPowerMax;
			Facility = facility;
			ProtectDate = protectDate;
			BackgroundId = backgroundId;
			BackgroundLevel = backgroundLevel;
		}

		public Facility GetFacility(int? panelId)
		{
			// Returns the first facility whose PanelId equals panelId, or null; the Facility list
			// must not be null.
			foreach (var facility in Facility)
			{
				if (facility.PanelId == panelId)
				{
					return facility;
				}
			}
			return null;
		}

		public void UpdateFacility(Facility facility)
		{
			// Holds the facility already on the same panel, not a position.
			var index = GetFacility(facility.PanelId);
			// Passing the stored object itself changes nothing. Otherwise the old facility on that
			// panel is removed and the new one is appended, so an updated facility moves to the
			// end of the list.
			if (!ReferenceEquals(index, facility))
			{
                if (index != null)
                {
                    Facility.Remove(index);
                }
				Facility.Add(facility);
			}
		}

		public void RemoveFacility(int? panelId)
		{
			// Removes every facility on the panel; finding none is not an error.
			Facility.RemoveAll(x => (x.PanelId == panelId));
		}

		public bool ValidateCost(double cost, int troopCount)
		{
			double limit = CardCostLimit;
			int troopLimit = VillageTroopMax;

			// Both limits are inclusive. Example: with CardCostLimit 10.5 and VillageTroopMax 300,
			// cost 10.5 with 300 troops passes and 301 troops fails.
			return cost <= limit && troopCount <= troopLimit;
		}

		public bool IsCastle
		{
			get
			{
				return VillageType == (int)Type.Castle;
			}
		}

		#region IEntityItem メンバー

		public int EntityId
		{
			get { return VillageId; }
		}

		#endregion
	}

	public partial class Village
	{
		public int VillageId
		{
			get;
			set;
		}

		public SimpleUser User
		{
			get;
			set;
		}

		public string VillageName
		{
			get;
			set;
		}

		public int VillageX
		{
			get;
			set;
		}

		public int VillageY
		{
			get;
			set;
		}

		public int VillageType
		{
			get;
			set;
		}

		public int VillageTroopMax
		{
			get;
			set;
		}

		public double CardCostLimit
		{
			get;
			set;
		}

		public int PanelPatternId
		{
			get;
			set;
		}

		public int Population
		{
			get;
			set;
		}

		public bool ExtensionFlg
		{
			get;
			set;
		}

		public int StayingPowerCurrent
		{
			get;
			set;
		}

		public int StayingPowerMax
		{
			get;
			set;
		}

		public List<Facility> Facility
		{
			get;
			set;
		}

		public string ProtectDate
		{
			get;
			set;
		}

		public int BackgroundId
		{
			get;
			set;
		}

		public int BackgroundLevel
		{
			get;
			set;
		}

		public override string ToString()
		{
			// Writes a JSON object with snake_case keys. Facilities go into an array through their
			// own ToJson, and a null ProtectDate becomes the literal null.
			var dst_ = new string[]
			{
				"\"village_id\":" + VillageId.ToJson(),
				"\"user\":" + User.ToJson(),
				"\"village_name\":" + VillageName.ToJson(),
				"\"village_x\":" + VillageX.ToJson(),
				"\"village_y\":" + VillageY.ToJson(),
				"\"village_type\":" + VillageType.ToJson(),
				"\"village_troop_max\":" + VillageTroopMax.ToJson(),
				"\"card_cost_limit\":" + CardCostLimit.ToJson(),
				"\"panel_pattern_id\":" + PanelPatternId.ToJson(),
				"\"population\":" + Population.ToJson(),
				"\"extension_flg\":" + ExtensionFlg.ToJson(),
				"\"staying_power_current\":" + StayingPowerCurrent.ToJson(),
				"\"staying_power_max\":" + StayingPowerMax.ToJson(),
				"\"facility\":[" + string.Join(",", Facility.Select(i => i.ToJson()).ToArray()) + "]",
				"\"protect_date\":" + (ProtectDate == null ? "null" : ProtectDate.ToJson()),
				"\"background_id\":" + BackgroundId.ToJson(),
				"\"background_level\":" + BackgroundLevel.ToJson() 
			};
			return "{" + string.Join(",",dst_) + "}";
		}

		#region JSON Decode

		public static Village Parse(string json)
		{
			// Builds the object from JSON text through the LitJson mapper, as ParseList does for a
			// list.
			return LitJson.Solleren.JsonMapper.ToObject(json).Create((Village)null);
		}

		public static List<Village> ParseList(string json)
		{
			return LitJson.Solleren.JsonMapper.ToObject(json).Create((List<Village>)null);
		}

		#endregion
	}
}
