/*
 * Tile elements numbered from Fire = 1 up to Dark = 6, with None set to 15.
 */
namespace FennoRo.Models
{
	public enum MapTileElement
	{
		Fire = 1,
		Water,
		Wind,
		Earth,
		Light,
		Dark,
		None = 15
	}
}
