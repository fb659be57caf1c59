/*
 * Map tile kinds, numbered one to nine starting from Composite.
 */
namespace FennoRo.Models
{
	public enum MapTileType
	{
		Composite = 1,
		Money,
		Mana,
		Crystal,
		Barren,
		Castle,
		NpcCastle,
		NpcFort,
		NpcCitadel,
	}
}
