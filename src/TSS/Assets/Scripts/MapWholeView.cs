/*
 * Keeps a square window of map cells around a centre cell and binds pooled tile views only to the
 * cells that fall inside the camera's viewport. Moving the centre or resizing the camera returns
 * tiles that leave view to a pool and queues redraws for cells that enter it; world-map events and
 * display-mode changes queue redraws too. Update drains that queue under a per-frame time budget.
 * A tapped cell's alliance and user are remembered so matching village tiles get a blinking frame.
 */
using FennoRo.Map;
using FennoRo.Models;
using UnityEngine;
using System;
using System.Collections.Generic;
using Point = FennoRo.Models.Point;
using Range = FennoRo.Models.Range;

public class MapWholeView : MonoBehaviour
{
    #region Class (Struct)

    /// <summary>
    /// Immutable position and change kind; RequestChange compares both fields to drop duplicates.
    /// </summary>
    private struct ChangeInfo
    {
        private readonly Point _pos;
        private readonly ChangeType _t;

        public ChangeInfo(Point position, ChangeType type)
        {
            _pos = position;
            _t = type;
        }

        public Point Position { get { return _pos; } }

        public ChangeType Type { get { return _t; } }
    }

    /// <summary>
    /// The kind only tells queued requests apart; PerformChangeByOne redraws the whole tile for
    /// every kind.
    /// </summary>
    private enum ChangeType
    {
        All,
        Outline,
        Detail,
        Display,
        Color,
    }

    #endregion

    #region Constant

    /// <summary>
    /// Viewport width relative to its height: a camera size of 10 gives a 15 by 10 viewport.
    /// </summary>
    private const float AspectRatio = 1.5f;

    public const float TileCenterX = 0.5f;

    /// <summary>
    /// Fraction of the tile image size used as the vertical half-step in Initialize.
    /// </summary>
    public const float TileCenterY = 0.296875f;

    #endregion

    #region パブリック プロパティの宣言

    /// <summary>
    /// Edge length in cells of the square kept around Center; it stays 0 until Start sets 17.
    /// </summary>
    public int MapSize { get; private set; }

    public MiniMapView MiniMap
    {
        get
        {
            if (_miniMap == null)
            {
                _miniMap = miniMapObject.GetComponent<MiniMapView>();
            }
            return _miniMap;
        }
    }

    #endregion

    #region パブリック プロパティの宣言

    /// <summary>
    /// Assigned only in Initialize, so IsVisible, SetCenter and the tile updates need Initialize to
    /// have run.
    /// </summary>
    public CoordinateTransformer Coordinate { get; private set; }

    #endregion

    #region SerializeField

    [SerializeField]
    private GameObject mapTile;

    [SerializeField]
    private GameObject miniMapObject;

    #endregion

    #region プライベート変数の宣言

    private MiniMapView _miniMap;

    private Vector2 _viewport;

    /// <summary>
    /// Tiles currently bound to a cell, keyed by GetKey text such as "3,-4" for point (3, -4).
    /// </summary>
    private Dictionary<string, MapTileView> _validTiles = new Dictionary<string, MapTileView>();

    private Stack<MapTileView> _invalidTiles = new Stack<MapTileView>();

    /// <summary>
    /// Pending redraws, drained by Update; RequestChange keeps at most one entry per position and
    /// kind.
    /// </summary>
    private System.Collections.Generic.Queue<ChangeInfo> _changes = new System.Collections.Generic.Queue<ChangeInfo>();

    private WorldMap _worldMap;

    private Point _center;

    private TileDisplayMode _tileDisplayMode;

    //ブリンクする枠を覚えしておくためので変数
    Point oldTapPoint = new Point(9999, 9999);

    //タップしたセルの同盟ID
    int? allianceId;

    //タップしたセルのユーザーID
    int userId;

    private int defaultSize = 17;

    #endregion

    #region 公開メソッドの宣言

    /// <summary>
    /// The old viewport is kept so UpdateTileVisibility compares both sizes around the same centre
    /// and touches only tiles whose visibility changes.
    /// </summary>
    public void SetCameraSize(float size)
    {
        var oldViewport = _viewport;
        _viewport.y = size;
        _viewport.x = size * AspectRatio;
        UpdateTileVisibility(Center, Center, oldViewport, _viewport);
    }

    public bool IsVisible(Point p)
    {
        return IsVisible(p, Center, _viewport);
    }

    /// <summary>
    /// Tests a cell against a box around the centre widened by a 45-unit margin, with a tighter
    /// limit for negative y. With viewport (15, 10) a cell passes if |x| ≤ 60 and its y lies
    /// between -12.5 and 55, since minViewportY is -10/4 + 5 = 2.5.
    /// </summary>
    public bool IsVisible(Point p, Point center, Vector2 viewport)
    {
        const float margin = 45.0f;

        var minViewportY = -(viewport.y / 4.0f) + 5.0f;

        var dq = p.X - center.X;
        var dr = p.Y - center.Y;
        var v = Coordinate.Convert(dq, dr);
        if (Mathf.Abs(v.x) > viewport.x + margin)
        {
            return false;
        }

        var vy = viewport.y + (v.y > 0 ? margin : minViewportY);
        if (Mathf.Abs(v.y) > vy)
        {
            return false;
        }

        return true;
    }

    #endregion

    #region プライベートメソッドの宣言

    private void Start()
    {
        MapSize = defaultSize;
    }

    private MapTileView NewTileView()
    {
        GameObject tile = Instantiate(mapTile) as GameObject;

        MapTileView m = tile.GetComponent<MapTileView>();
        m.transform.parent = transform;
        m.Parent = this;
        return m;
    }

    /// <summary>
    /// Creates one tile to read imageSize and parks it in the pool for Find. With imageSize 128 the
    /// transformer gets 64, -38, 64, 38. Must run before any centre or camera change.
    /// </summary>
    public void Initialize(float cameraSize)
    {
        var tile = NewTileView();
        _invalidTiles.Push(tile);
        var nx = tile.imageSize;
        var cx = nx * 0.5f;
        var cy = nx * TileCenterY;
        Coordinate = new CoordinateTransformer(cx, -cy, cx, cy);

        SetCameraSize(cameraSize);
    }

    private void InvalidateInvisible()
    {
    }

    private string GetKey(Point p)
    {
        return p.X + "," + p.Y;
    }

    /// <summary>
    /// Only a bound tile is cleared and returned to the pool; an unbound point does nothing.
    /// </summary>
    private void InvalidateTile(Point p)
    {
        MapTileView mtv;
        var key = GetKey(p);
        if (_validTiles.TryGetValue(key, out mtv))
        {
            mtv.ClearTile();
            _invalidTiles.Push(mtv);
            _validTiles.Remove(key);
        }
    }

    /// <summary>
    /// Returns null outside ShownRange; otherwise returns the bound tile, or binds one from the
    /// pool, instantiating only when the pool is empty.
    /// </summary>
    private MapTileView Find(Point position)
    {
        if (!ShownRange.Contains(position))
        {
            return null;
        }

        MapTileView mtv;
        var key = GetKey(position);
        if (_validTiles.TryGetValue(key, out mtv))
        {
            return mtv;
        }
        else
        {
            if (_invalidTiles.Count == 0)
            {
                mtv = NewTileView();
            }
            else
            {
                mtv = _invalidTiles.Pop();
            }
            _validTiles.Add(key, mtv);
            return mtv;
        }
    }

    private void RequestChange(Point pos, ChangeType t)
    {
        RequestChange(new ChangeInfo(pos, t));
    }

    /// <summary>
    /// Scans the whole queue, so a request equal in position and kind to a queued one is dropped;
    /// the same cell can still be queued once per kind.
    /// </summary>
    private void RequestChange(ChangeInfo change)
    {
        foreach (var c in _changes)
        {
            if (c.Position != change.Position) continue;
            if (c.Type != change.Type) continue;
            return;
        }
        _changes.Enqueue(change);
    }

    /// <summary>
    /// Returns false only on an empty queue; a change for a cell now out of view is discarded but
    /// still counts as work done.
    /// </summary>
    private bool PerformChangeByOne()
    {
        if (_changes.Count == 0) return false;

        var c = _changes.Dequeue();
        if (!IsVisible(c.Position))
        {
            return true;
        }
        ChangeTileAll(c.Position);
        return true;
    }

    /// <summary>
    /// Handles at most 500 changes or about 33 milliseconds of work per frame, spreading large
    /// redraws over several frames.
    /// </summary>
    private void Update()
    {
        var st = DateTime.Now;
        for (var i = 0; i < 500; ++i)
        {
            if (!PerformChangeByOne())
            {
                break;
            }

            var elapsed = (DateTime.Now - st);
            if (elapsed > TimeSpan.FromSeconds(0.03333333333333333))
                break;
        }
    }

    public void SetWorldMap(WorldMap map)
    {
        _worldMap = map;
        _worldMap.MapDetailLoaded += ChangeTileColor;
        _worldMap.MapDetailUpdated += ChangeTileDetail;
        _worldMap.MapOutlineUpdated += ChangeTileOutline;
    }

    public void RemoveWorldMap()
    {
        _worldMap.MapDetailLoaded -= ChangeTileColor;
        _worldMap.MapDetailUpdated -= ChangeTileDetail;
        _worldMap.MapOutlineUpdated -= ChangeTileOutline;
        _worldMap = null;
    }

    /// <summary>
    /// Center triggers tile updates only when the converted cell differs, while the minimap cursor
    /// moves on every call.
    /// </summary>
    public void SetCenter(Vector2 centerInView)
    {
        Center = Coordinate.ConvertBack(centerInView);
        MiniMap.SetCurrentPosition(Center);
    }

    public Point Center
    {
        get
        {
            return _center;
        }
        set
        {
            if (_center != value)
            {
                var oldCenter = _center;
                _center = value;
                OnCenterMoved(oldCenter, value);
            }
        }
    }

    /// <summary>
    /// With MapSize 17 and centre (10, 20), integer halving gives 8, so x runs 2..18 and y 12..28,
    /// 17 cells each way.
    /// </summary>
    private Range GetShownRange(Point center)
    {
        var xMin = center.X - MapSize / 2;
        var xMax = xMin + MapSize - 1;
        var yMin = center.Y - MapSize / 2;
        var yMax = yMin + MapSize - 1;
        return new Range(xMin, yMin, xMax, yMax);
    }

    private Range ShownRange
    {
        get
        {
            return GetShownRange(Center);
        }
    }

    private void OnCenterMoved(Point oldCenter, Point newCenter)
    {
        UpdateTileVisibility(oldCenter, newCenter, _viewport, _viewport);
    }

    /// <summary>
    /// First drops old-range tiles that leave the new range or the new view, then queues full
    /// redraws for new-range cells that were outside the old range or not visible before. Cells
    /// visible in both states are untouched; queued cells are checked for visibility again when
    /// dequeued.
    /// </summary>
    private void UpdateTileVisibility(Point oldCenter, Point newCenter, Vector2 oldViewport, Vector2 newViewport)
    {
        var oldRange = GetShownRange(oldCenter);
        var newRange = GetShownRange(newCenter);
        for (var i = oldRange.MinX; i <= oldRange.MaxX; ++i)
        {
            for (var j = oldRange.MinY; j <= oldRange.MaxY; ++j)
            {
                var p = new Point(i, j);
                if (!newRange.Contains(p) || !IsVisible(p, newCenter, newViewport))
                {
                    InvalidateTile(p);
                }
            }
        }

        for (var i = newRange.MinX; i <= newRange.MaxX; ++i)
        {
            for (var j = newRange.MinY; j <= newRange.MaxY; ++j)
            {
                var p = new Point(i, j);
                if (!oldRange.Contains(p) || !IsVisible(p, oldCenter, oldViewport))
                {
                    RequestChange(p, ChangeType.All);
                }
            }
        }
    }

    /// <summary>
    /// Redrawing with the current display mode is followed by the blink frame, so a redrawn tile
    /// keeps the tap highlight.
    /// </summary>
    private void ChangeTileAll(Point p)
    {
		var tile = _worldMap[p.X, p.Y];

        var view = Find(p);
        if(view == null) { 
            return; 
        }

		view.SetTile(p.X, p.Y, tile, _tileDisplayMode);
        
        _SetBlinkFrame(view, p);
    }

	public void ChangeTileColor(Range range)
	{
		var r = Range.Intersection(ShownRange, range);

        for (var i = r.MinX; i <= r.MaxX; ++i)
        {
            for (var j = r.MinY; j <= r.MaxY; ++j)
            {
                var p = new Point(i, j);
                RequestChange(p, ChangeType.Color);
            }
        }
    }

	private void ChangeTileColor(Point position)
	{
		var tile = _worldMap[position.X, position.Y];

        var view = Find(position);
        if(view == null) { 
            return; 
        }

		view.SetLoadingTile(tile.IsLoaded == false);
    }

    public void ChangeTileOutline(Range range)
    {
        var r = Range.Intersection(ShownRange, range);

        foreach (var p in r.Points)
        {
            RequestChange(p, ChangeType.Outline);
        }
    }

    private void ChangeTileOutline(Point position)
    {
        var view = Find(position);
        if(view == null) { 
            return; 
        }
    }

    public void ChangeTileDetail(Point[] positions)
    {
        var visibleRange = ShownRange;
        foreach (var p in positions)
        {
            if (!visibleRange.Contains(p)) continue;
            RequestChange(p, ChangeType.Detail);
        }
    }

    private void ChangeTileDetail(Point position)
    {
        var view = Find(position);
        if(view == null) { 
            return; 
        }
    }

    /// <summary>
    /// The mode is stored before queuing, so the redraws, which read _tileDisplayMode, use it for
    /// every shown cell.
    /// </summary>
    public void SetTileDisplayMode(TileDisplayMode mode)
    {
        _tileDisplayMode = mode;
        var r = ShownRange;
        for (var i = r.MinX; i <= r.MaxX; ++i)
        {
            for (var j = r.MinY; j <= r.MaxY; ++j)
            {
                var p = new Point(i, j);
                RequestChange(p, ChangeType.Display);
            }
        }
    }

    private void ChangeTileDisplay(Point position)
    {
        var view = Find(position);
        if(view == null) { 
            return; 
        }
    }

    bool IsTapTile(Point position)
    {
        return oldTapPoint == position;
    }

    /// <summary>
    /// False when no alliance is remembered or the tile lacks detail or belongs to another
    /// alliance. For the current user's own alliance only villages of the remembered user blink;
    /// for any other alliance every village in it blinks.
    /// </summary>
    bool IsTapTileAlliance(MapTileData tile)
    {
        //ブリンクする枠を決定
        bool isBlink = false;
        if (allianceId.HasValue)
        {
            if ( tile.Detail != null && tile.Detail.Village.Alliance.AllianceId == allianceId.Value)
            {
                if (tile.Detail.Village.Alliance.AllianceId == GameModel.Current.User.Alliance.AllianceId)
                {
                    if (tile.Detail.Village.User.UserId == userId)
                        isBlink = true;
                    else
                        isBlink = false;
                }
                else
                    isBlink = true;
            }
            else
                isBlink = false;
        }

        return isBlink;
    }

	//ブリンクする枠を設定
	public void SetBlinkFrame(Point position)
	{
		// Remembers the tapped tile's alliance and user, or clears the alliance when it has no
		// detail, then redraws the frame on every bound tile by parsing its key back into a point.
		var tile = _worldMap[position.X, position.Y];
		
		//ブリンクする枠を覚えておく
        if (tile.Detail != null)
        {
            allianceId = tile.Detail.Village.Alliance.AllianceId;
            userId = tile.Detail.Village.User.UserId;
        }
        else
            allianceId = null;

		oldTapPoint = position;

		//ブリンクする枠を全て描画
		foreach( var item in _validTiles)
		{
			var splitedKey = item.Key.Split(new char[] { ',' });
			var x = int.Parse(splitedKey[0]);
			var y = int.Parse(splitedKey[1]);

			_SetBlinkFrame(item.Value, new Point(x, y));
		}
	}

	//ブリンクする枠を設定（内部処理メソッド）
	void _SetBlinkFrame(MapTileView view, Point p)
	{

		// The tapped tile is framed without blinking; matching alliance tiles blink, and frames
		// show the relation type, Free for tiles without detail.
		var tile = _worldMap[p.X, p.Y];

		//ブリンクする枠を決定
		bool isBlink = (!IsTapTile(p) && IsTapTileAlliance(tile));
		bool isTap = (IsTapTile(p) || isBlink);

		RelationType relation = (tile.Detail != null) ? (RelationType)tile.Detail.RelationType.Value : RelationType.Free;

		//ブリンクする枠を描画
		view.SetBlinkFrame(isTap, isBlink, relation);
	}

	
	#endregion
}
