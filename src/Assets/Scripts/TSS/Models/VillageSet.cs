using FennoRo.RPC;
using FennoRo.RPCExtensions;

namespace FennoRo.Models
{
	public class VillageSet : EntitySet<Village>
	{
		public VillageSet()
			: base()
		{
		}

		public void UpdateFacility(Facility facility)
		{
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
