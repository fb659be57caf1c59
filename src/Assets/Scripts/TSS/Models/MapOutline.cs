/*
 * Splits a square map centred on the origin into panels of 128 × 128 tiles, and each panel loads
 * its packed tile data on demand. MapOutline owns a grid of MapOutlinePanel objects sized from the
 * map size. It turns a world coordinate into a panel index and an offset inside that panel, and
 * answers tile lookups with NotLoaded until that panel's data arrives. A panel calls its loader
 * again only when no load is pending and no data is held. When a load started through MapOutline
 * finishes, MapOutline.Loaded is raised with that panel's coordinate range.
 */
using System;
using Solleren.IteratorTasks;

namespace FennoRo.Models
{
	/// <summary>
	/// Unpacks one 16-bit tile: bits 8–11 give the type, bits 4–7 the element and bits 0–3 the
	/// power, while Id is the low 12 bits taken together.
	/// </summary>
	public struct MapOutlineTile
	{
		private readonly ushort _data;

		public MapOutlineTile(ushort data)
		{
			_data = data;
		}

		/// <summary>
		/// Default value, returned for panels whose data has not loaded yet.
		/// </summary>
		public static MapOutlineTile NotLoaded;
		/// <summary>
		/// All bits set; MapOutline returns it for coordinates outside the map.
		/// </summary>
		public static MapOutlineTile OutOfRange = new MapOutlineTile(0xffff);

		public MapTileType TileType
		{
			get { return (MapTileType)((_data & 0xf00) >> 8); }
		}

		public MapTileElement TileElement
		{
			get { return (MapTileElement)((_data & 0x0f0) >> 4); }
		}

		public int TilePower
		{
			get { return _data & 0x00f; }
		}

		public int Id
		{
			get { return _data & 0xfff; }
		}
	}

	public class MapOutlinePanel
	{
		public const int Log2N = 7;
		/// <summary>
		/// 128 tiles per panel side, so BlockSize is 16384 tiles per panel.
		/// </summary>
		public const int N = 1 << Log2N;
		public const int BlockSize = N * N;

		private ushort[] _outlines;
		private LoadingInfo _loaderInfo;

		public enum LoadingState
		{
			NotLoaded,
			Loading,
			Completed
		}

		public MapOutlinePanel(Func<Task<ushort[]>> loader)
		{
		    _loaderInfo = new LoadingInfo
		    {
		        Loader = loader
		    };
		    _outlines = null;
		}

		public LoadingState State
		{
			// Completed once a load has succeeded, because the loader info is then dropped.
			// Loading while a task is pending. NotLoaded before the first load and after a failed
			// one.
			get
			{
			    if (_loaderInfo == null)
			        return LoadingState.Completed;
			    return _loaderInfo.Task == null ? LoadingState.NotLoaded : LoadingState.Loading;
			}
		}

		public Task LoadAsync()
		{
			if (IsLoaded)
			{
				return Task.Return<int>(0);
			}
			// Callers that arrive during a pending load share the same task, so the loader is not
			// called twice.
			if (_loaderInfo.Task != null)
			{
				return _loaderInfo.Task;
			}
			var task = _loaderInfo.Loader();
			_loaderInfo.Task = task;
			task.OnComplete(data =>
			{
			    // On failure only the task is cleared, so the next LoadAsync calls the loader
			    // again.
			    if (data.Error != null)
			    {
			        _loaderInfo.Task = null;
			        return;
			    }
			    _outlines = data.Result;
			    // Dropping the loader info marks the panel Completed and releases the loader.
			    _loaderInfo = null;
			});
			return task;
		}

		/// <summary>
		/// Panels are centred on multiples of 128, so x is shifted by 64 before the shift, which
		/// floors negatives. Example: x = 63 gives 127 &gt;&gt; 7 = 0, x = 64 gives 1, and x = -65
		/// gives -1 &gt;&gt; 7 = -1.
		/// </summary>
		public static int GetIndex(int x)
		{
			return (x + (N / 2)) >> Log2N;
		}

		/// <summary>
		/// Gives the column or row inside the panel chosen by GetIndex, from 0 to 127. Example: x =
		/// -64 gives 0, and x = -65 gives -1 &amp; 127 = 127, the last column of panel -1.
		/// </summary>
		public static int GetOffset(int x)
		{
			return (x + (N / 2)) & (N - 1);
		}

		public static Range GetPanelRangeFromIndex(int ix, int iy)
		{
			var xx = ix * N;
			var yy = iy * N;
			// Index 0 covers -64 to 63 and index 1 covers 64 to 191.
			return new Range(xx - N / 2, yy - N / 2, xx + N / 2 - 1, yy + N / 2 - 1);
		}

		public static Range GetPanelRangeFromPosition(int x, int y)
		{
			var ix = GetIndex(x);
			var iy = GetIndex(y);
			return GetPanelRangeFromIndex(ix, iy);
		}

		public MapOutlineTile this[int x, int y]
		{
			get
			{
				if (_outlines == null) return MapOutlineTile.NotLoaded;
				// Row-major layout: y picks a row of 128 values.
				var data = _outlines[x + N * y];
				return new MapOutlineTile(data);
			}
		}

		public bool IsLoaded
		{
			get { return (_outlines != null); }
		}

		private class LoadingInfo
		{
			public Func<Task<ushort[]>> Loader;
			public Task<ushort[]> Task;
		}
	}

	public class MapOutline
	{
		private int _mapSize;
		private MapOutlinePanel[,] _panels;

		public event Action<Range> Loaded;

		public MapOutline(int mapSize, Func<int, int, Task<ushort[]>> loader)
		{
			_mapSize = mapSize;
			var iMax = PanelWidth;
			_panels = new MapOutlinePanel[iMax, iMax];
			for (var i = 0; i < iMax; ++i)
			{
				for (var k = 0; k < iMax; ++k)
				{
					var ix = i - IndexOffset;
					var iy = k - IndexOffset;
					// ix and iy are declared inside the loop body, so each closure captures its
					// own panel index rather than the shared loop counters.
					_panels[i, k] = new MapOutlinePanel(() => loader(ix, iy));
				}
			}
		}

		private int IndexOffset
		{
			// Offset that turns a signed panel index into an array position. Example: mapSize 600
			// gives 600 / 128 / 2 + 1 = 3, so PanelWidth is 7 and indices -3 to 3 cover x from
			// -448 to 447, beyond the ±300 edge.
			get { return _mapSize / MapOutlinePanel.N / 2 + 1; }
		}

		private int PanelWidth
		{
			get { return IndexOffset * 2 + 1; }

		}

		public int MapSize
		{
			get { return _mapSize; }
		}

		public MapOutlineTile this[int x, int y]
		{
			get
			{
				var half = MapSize / 2;
				// The bounds are inclusive: with mapSize 600, x = 300 is inside and 301 is out.
				if (x > half || x < -half || y > half || y < -half)
				{
					return MapOutlineTile.OutOfRange;
				}
				var ix = MapOutlinePanel.GetIndex(x);
				var iy = MapOutlinePanel.GetIndex(y);
				var panel = GetPanelByIndex(ix, iy);

				var px = MapOutlinePanel.GetOffset(x);
				var py = MapOutlinePanel.GetOffset(y);
				return panel[px, py];
			}
		}

		public MapOutlinePanel GetPanel(int x, int y)
		{
			var ix = MapOutlinePanel.GetIndex(x);
			var iy = MapOutlinePanel.GetIndex(y);
			return GetPanelByIndex(ix, iy);
		}

		private MapOutlinePanel GetPanelByIndex(int ix, int iy)
		{
			var x = ix + IndexOffset;
			var y = iy + IndexOffset;
			var panel = _panels[x, y];
			return panel;
		}

		private void RaiseLoaded(Range range)
		{
			if (Loaded != null)
			{
				Loaded(range);
			}
		}

		/// <summary>
		/// 座標を指定して読み込み処理を発行します。
		/// </summary>
		public Task LoadAsync(int x, int y)
		{
			var ix = MapOutlinePanel.GetIndex(x);
			var iy = MapOutlinePanel.GetIndex(y);
			return LoadPanelAsync(ix, iy);
		}

		/// <summary>
		/// 指定したパネルを読み込みます.
		/// </summary>
		private Task LoadPanelAsync(int ix, int iy)
		{
			var panel = GetPanelByIndex(ix, iy);
			var task = panel.LoadAsync();
			// Each call attaches its own handler, which raises Loaded with the panel's range
			// whether the load succeeded or failed.
			task.OnComplete(t =>
			{
				var range = MapOutlinePanel.GetPanelRangeFromIndex(ix, iy);
				RaiseLoaded(range);
			});
			return task;
		}
	}
}
