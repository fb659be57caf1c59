/*
 * Caches map data for a square grid centred on the origin and combines three sources: tile details
 * in a coordinate-keyed dictionary, a bit array of loaded flags, and outline panels from master
 * data. The indexer merges these into MapTileData and starts outline panel loads on demand,
 * raising MapOutlineUpdated once a load finishes. LoadMapTile replaces the tiles in a square and
 * raises MapDetailUpdated; SetLoadedFlag then marks that square and raises MapDetailLoaded. Once
 * the cache exceeds 1000 tiles, the next load clears all tiles and flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.Map;
using FennoRo.RPC;

namespace FennoRo.Models
{
	public class WorldMap // 世界地図
	{
		/// <summary>
		/// These bounds match a Size of 1001.
		/// </summary>
		public static readonly Range WholeRange =  new Range(-500, -500, 500, 500);
		private const int MapTileCacheMaxSize = 1000;

		public event Action<Range> MapOutlineUpdated;
		public event Action<Point[]> MapDetailUpdated;
		public event Action<Range> MapDetailLoaded;

		public int Size { get { return _size; } }
		private MapOutline Outline { get { return _game.Master.MapOutline; } }

		private void ResetLoadedFlag()
		{
			_loadedFlags.SetAll(false);
		}

		private void SetLoadedFlag(Range range, bool isLoaded)
		{
			// The bit index is (x + offset) + Size * (y + offset). With Size 1001, (-500,-500) is
			// bit 0 and (500,500) is bit 1001000. The range must already be clamped inside the
			// grid.
			var offset = Size / 2; // 負の値をindexingで扱わないようにする 
			for (var x = range.MinX + offset; x <= range.MaxX + offset; ++x) {
				for (var y = range.MinY + offset; y <= range.MaxY + offset; ++y) {
					_loadedFlags[x + Size * y] = isLoaded;
				}
			}
		}

		/// <summary>
		/// There is no bounds check here; the indexer rejects out-of-grid coordinates before
		/// calling this.
		/// </summary>
		private bool GetLoadedFlag(int x, int y)
		{
			var offset = Size / 2; // indexingで負の値をindexingで扱わないようにする 
			var ofsX = x + offset;
			var ofsY = y + offset;
			return _loadedFlags[ofsX + Size * ofsY];
		}

		private struct MapTileDictionary
		{
			public MapTileDictionary(int size)
			{
				_tiles = new Dictionary<int, MapTile>(size);

			}
			private Dictionary<int, MapTile> Tiles { get { return _tiles; } }

			/// <summary>
			/// For example, (0,0) becomes 500 * 65521 + 500 = 32761000. Keys stay distinct while
			/// the shifted y is below 65521.
			/// </summary>
			private static int MakeKey(int x, int y)
			{
				var offset = 500; // マイナス座標を扱わないようにする
				var ofsX = x + offset;
				var ofsY = y + offset;
				return (ofsX * 65521 + ofsY); // 65,521は65,536より小さい最大の素数
			}

			public void Add(MapTile tile)
			{
				var key = MakeKey(tile.MapTileX, tile.MapTileY);
				Tiles[key] = tile;
			}

			/// <summary>
			/// Every cached tile in the square centre ± size/2 is removed before the new tiles are
			/// added, so tiles missing from the response disappear. For example, size 3 clears
			/// centre-1..centre+1 on both axes.
			/// </summary>
			public void Reload(IEnumerable<MapTile> tiles, int centerX, int centerY, int size)
			{
				var offset = size / 2;
				var minX = centerX - offset;
				var minY = centerY - offset; 
				for (var y = minY; y <= centerY + offset; ++y) {
					for (var x = minX; x <= centerX + offset; ++x) {
						Remove(x, y);
					}
				}
				if (tiles != null) {
					foreach (var tile in tiles) {
						Add(tile);
					}
				}
			}

			public MapTile this[int x, int y]
			{
				get {
					var key = MakeKey(x, y);
					MapTile tile;
					if (Tiles.TryGetValue(key, out tile)) {
						return tile;
					}
					else {
						return null;
					}
				}
			}

			/// <summary>
			/// This scans all cached tiles and returns the first whose village id matches.
			/// </summary>
			public MapTile GetByVillageId(int villageId)
			{
				foreach (var x in Tiles.Values) {
					if (x.Village != null && x.Village.VillageId == villageId) {
						return x;
					}
				}
				return null;
			}

			public void Remove(int x, int y)
			{
				var key = MakeKey(x, y);
				_tiles.Remove(key);
			}

			public void Clear()
			{
				_tiles.Clear();
			}

			public int Count { get { return _tiles.Count; } }

			private Dictionary<int, MapTile> _tiles;
		}
		public delegate void MapDetailLoadedHandler(int minX, int minY, int maxX, int maxY);
		const short LoadedFlagBit = unchecked((short)0x8000);
		const short LoadedFlagMask = 0x0fff;
		
		public WorldMap(int size, GameModel game)
		{
			_size = size;
			_game = game;
			_tiles = new MapTileDictionary(1024);
			_loadedFlags = new System.Collections.BitArray(_size * _size);
		}

		public void ResetWorldMap()
		{
			// The cache and flags are replaced, but event subscribers are kept.
			_tiles = new MapTileDictionary(1024);
			_loadedFlags = new System.Collections.BitArray(_size * _size);
		}

		private MapTileDictionary _tiles;
		private readonly int _size;
		private GameModel _game;
		private System.Collections.BitArray _loadedFlags;

		public MapTileData this [int x, int y]
		{
			get
			{
				var offset = Size / 2;

				var ofsX = x + offset;
				var ofsY = y + offset;

				// Outside the grid, the result has OutlineID -1, no detail and IsLoaded false, and
				// no outline load is started.
				if (ofsX < 0 || ofsX >= Size || ofsY < 0 || ofsY >= Size) {
					return new MapTileData { OutlineID = -1 };
				}

				var m = Outline.GetPanel(x, y);
				// A panel in the NotLoaded state starts its async load. On success, listeners
				// receive the whole panel range so they can redraw it.
				if (m.State == MapOutlinePanel.LoadingState.NotLoaded) {
					var task = Outline.LoadAsync(x, y);
					var r = MapOutlinePanel.GetPanelRangeFromPosition(x, y);
					task.OnComplete(t => {
						if (t.Error == null) {
							RaiseOutlineUpdated(r);
						}
					});
				}

				// The outline is read immediately, even while its panel load is still pending.
				var o = Outline[x, y];
				var t1 = _tiles[x, y];
				var loaded = GetLoadedFlag(x, y);

				var ret = new MapTileData { OutlineID = o.Id, Detail = t1, IsLoaded = loaded };
				return ret;
			}
		}

		public MapTile GetByVillageId(int villageId)
		{
			return _tiles.GetByVillageId(villageId);
		}

		public void RemoveMapTile(int villageId)
		{
			var map = _tiles.GetByVillageId(villageId);
			if (map != null) {
				_tiles.Remove(map.MapTileX, map.MapTileY);
				RaiseMapUpdated (new Point (map.MapTileX,map.MapTileY));
			}
		}

		private void RaiseOutlineUpdated(Range range)
		{
			if (MapOutlineUpdated != null) {
				MapOutlineUpdated(range);
			}
		}

		private void RaiseMapUpdated(params Point[] points)
		{
			if (MapDetailUpdated != null) {
				MapDetailUpdated(points);
			}
		}

		private void RaiseMapLoaded(Range range)
		{
			if (MapDetailLoaded != null) {
				MapDetailLoaded(range);
			}
		}

		public void LoadMapTile(IList<MapTile> tiles, int centerX, int centerY, int size)
		{
			// The size check runs before the reload, so the incoming tiles always survive the
			// clear.
			if (_tiles.Count > MapTileCacheMaxSize) {
				_tiles.Clear();
				ResetLoadedFlag();
			}
			_tiles.Reload(tiles, centerX, centerY, size);

			// Listeners receive the positions of the returned tiles only, not the cleared cells
			// that had no returned tile.
			var points = new Point[tiles.Count];
			for (var i = 0; i < tiles.Count; ++i) {
				var tile = tiles[i];
				points[i] = new Point(tile.MapTileX, tile.MapTileY);
			}
			RaiseMapUpdated(points);
		}

		public void SetLoadedFlag(int centerX, int centerY, int size)
		{
			// The square is clamped to the grid. For example, centre (499,0) with size 5 gives
			// maxX = min(501, 500) = 500.
			var offset = Size / 2;
			var minX = Math.Max(centerX - (size / 2), -offset);
			var maxX = Math.Min(centerX + (size / 2), offset);
			var minY = Math.Max(centerY - (size / 2), -offset);
			var maxY = Math.Min(centerY + (size / 2), offset);
			var range = new Range(minX, minY, maxX, maxY);
			SetLoadedFlag(range, true);
			RaiseMapLoaded(range);
		}
	}
}
