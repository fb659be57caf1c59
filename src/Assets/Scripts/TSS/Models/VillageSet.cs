/*
 * Holds the player's villages, which are filled from sync responses, and passes facility changes
 * to the village named by the facility's VillageId.
 */
using FennoRo.RPC;

namespace FennoRo.Models
{
	public class VillageSet : EntitySet<Village>
	{
		public VillageSet()
			: base()
		{
		}

		// 集落は同期レスポンスから Init で埋まる。個別に取得する API はないので、持っているものを返す。
		protected override System.Collections.IEnumerator Load(System.Action<System.Collections.Generic.IList<Village>> Loaded, System.Action OnError)
		{
			Loaded(new System.Collections.Generic.List<Village>(Cache ?? new Village[0]));
			return Util.EmptyRoutine();
		}

		public void UpdateFacility(Facility facility)
		{
			// The village must be in the set; its facility list is changed in place.
			var village = GetById(facility.VillageId);
			village.UpdateFacility(facility);
		}

		public void RemoveFacility(Facility facility)
		{
			var village = GetById(facility.VillageId);
			village.RemoveFacility(facility.PanelId);
		}
	}
}
