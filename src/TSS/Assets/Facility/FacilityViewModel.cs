/*
 * Static lookups for facility panels in the current village, plus master data checks. A panel with
 * no facility reads as id 0 and level "0".
 */
using System.Linq;

using FennoRo.RPC;
using GameModel = FennoRo.Models.GameModel;

public class FacilityViewModel {
	public static Facility GetFacility(int panelId) {
		return GameModel.Current.City.CurrentVillage.GetFacility(panelId);
	}
	
	public static int GetFacilityId(int panelId) {
		var facility = GetFacility(panelId);	
		return facility != null ? facility.FacilityId : 0;
	}
	
	public static string GetFacilityLevel(int panelId) {
		var facility = GetFacility(panelId);
	
		return facility != null ? facility.FacilityLevel.ToString() : "0";
	}

	/// <summary>
	/// True only for ids 200 and 201.
	/// </summary>
	public static bool IsHomeFacility(int facilityId) {
		return facilityId == 200 || facilityId == 201;
	}

	public static bool IsMaterial(int facilityId) {
		FacilityMaster masterData = GameModel.Current.Master.GetFacilityMaster(facilityId);
		return masterData.IsMaterial;
	}

	/// <summary>
	/// Expects a facility on the panel; UpdateView calls it only when the id is nonzero.
	/// </summary>
	public static bool IsBuildingOrDestroying(int panelId) {
		Facility facility = GetFacility(panelId);
		return facility.IsBuilding || facility.IsRebuilding || facility.IsDestroying;
	}

	/// <summary>
	/// Filters the queue to the current village and panel, then takes the entry with the highest
	/// QueueId. Returns null when none match.
	/// </summary>
	public static QueueFacility GetLastFacilityQueue(int panelId) {
		var query = GameModel.Current.City.FacilityQueue
			.Where(x => x.VillageId == GameModel.Current.City.CurrentVillageId)
			.Where(x => x.PanelId == panelId);

		var ans = query.OrderBy(x => x.QueueId).LastOrDefault();
		return ans;
	}
}
