/*
 * Runs the world map screen. Start binds MapWholeView to the model's world map, places the main
 * camera on the stored tile point and makes the first map request. Each Update clamps the camera
 * to WorldMap.WholeRange, feeds the camera position and orthographic size to two MoveManager
 * stillness detectors, and passes the movement flag to an IntervalUpdater that calls GetMap.
 * GetMap requests tiles only after the camera's tile has moved far enough, and its completion may
 * open the tile detail window and start the troop dispatch scan. Taps are recorded by
 * OnTouchMapTile and resolved in the next Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solleren.IteratorTasks;
using FennoRo.Infrastructure;
using FennoRo.Input;
using FennoRo.Map;
using FennoRo.Models;
using FennoRo.ViewModels;
using UnityEngine;

public class MapController : EventDrivenBehavior
{

    #region field and property

    [SerializeField]
    private TileOutlineAndDetailController tileInformationPanelController;

    [SerializeField]
    private MapSidePanelController sidePanelController;

    private Transform mapCamera;
    private MapWholeView map;
    private UIButton switchDetailTile;
    private TileDisplayMode displayMode;
    /// <summary>
    /// Holds the last mode picked with the tile label button, so InvokeCacheDisplayMode can apply
    /// it again.
    /// </summary>
    private TileDisplayMode cacheDisplayMode;

    /// <summary>
    /// Set when CheckTroopDispatch starts. While it is false, every completed GetMap response
    /// starts the scan.
    /// </summary>
    private bool showTroopDispatchTutorial = false;

    /// <summary>
    /// Created on first use with a 5-sample buffer filled with NaN. NaN differs from any real
    /// position, so for a still camera the first four Update calls report movement and the fifth
    /// fires OnCameraStopped.
    /// </summary>
    private MoveManager<Vector2> CameraMove
    {
        get
        {
            if (this._cameraMove == null)
            {
                this._cameraMove = new MoveManager<Vector2>(this.OnCameraStopped, 5, new Vector2(float.NaN, float.NaN));
            }

            return this._cameraMove;
        }
    }

    private MoveManager<Vector2> _cameraMove;
    /// <summary>
    /// Holds the tile center of the last map request. The (1000, 1000) start means the first call
    /// requests unless the camera's tile lies within DistanceForApiCall of that point.
    /// </summary>
    private FennoRo.Models.Point _oldCenter = new FennoRo.Models.Point(1000, 1000);

    /// <summary>
    /// Read only in Start, where it is passed to the IntervalUpdater, so later changes have no
    /// effect.
    /// </summary>
    [SerializeField]
    private int WaitForApiInFrame = 20;
    /// <summary>
    /// The distance between centers must be strictly greater than this, so with 5 a distance of
    /// exactly 5 makes no request.
    /// </summary>
    [SerializeField]
    private int DistanceForApiCall = 5;
    private Point previousCenter;

    /// <summary>
    /// Uses a two-sample buffer starting at 0. A size that stays the same for two Update calls
    /// fires OnCameraZoomChanged once, which includes once at startup for a non-zero initial size.
    /// </summary>
    private MoveManager<float> CameraZoom
    {
        get
        {
            if (this._cameraZoom == null)
            {
                this._cameraZoom = new MoveManager<float>(this.OnCameraZoomChanged, 2, 0f);
            }

            return this._cameraZoom;
        }
    }

    private MoveManager<float> _cameraZoom;
    private FennoRo.Models.Tasks.IntervalUpdater _apiCaller;
    /// <summary>
    /// Set by OnTouchMapTile and cleared in the next Update by UpdateTapTile, whether or not the
    /// tap produced a popup.
    /// </summary>
    bool isTouch = false;

    string debugLog = string.Empty;

    public static float GapAxis_X = 0.5f;
    public static float GapAxis_Y = 0.3f;
    public static bool ChangeColorTileToGrey = true;
    #endregion


    #region Mono

    /// <summary>
    /// The map must be found before anything uses map.Coordinate. The IntervalUpdater exists before
    /// the first Update calls it, and the direct GetMap call makes the first request without
    /// waiting for the updater.
    /// </summary>
    private void Start()
    {
        var map = GameModel.Current.Map;
        this.map = GameObject.Find("MapWholeView").GetComponent<MapWholeView>();
        this.map.SetWorldMap(map.WorldMap);
        this.mapCamera = GameObject.FindWithTag("MainCamera").transform;
        var cameraController = this.mapCamera.GetComponent<CameraController>();
        // The range here is unlimited because GetCameraPosition clamps the camera to the world
        // bounds every frame.
        cameraController.SetCameraMovementRange(float.MaxValue, float.MaxValue, Vector3.zero);
        cameraController.CameraStateChanged += this.OnCameraStateChanged;
        // The lambda unsubscribes OnCameraStateChanged when this behavior's disposables are
        // released.
        this.AddDisposable(cameraController, x => x.CameraStateChanged -= this.OnCameraStateChanged);

        this.map.Initialize(Camera.main.orthographicSize);

        var workMapCenterPoint = GameModel.Current.Map.CurrentTilePoint;
        this.SetCameraPosition(workMapCenterPoint);

        this._apiCaller = new FennoRo.Models.Tasks.IntervalUpdater(this.GetMap, this.WaitForApiInFrame);
        tileInformationPanelController.Begin(() => {});
        GetMap();

        ShowLocationBalloon();
        TapInitialize();
    }

    /// <summary>
    /// Converts the camera position to its tile. When that tile is far enough from the last
    /// request, it becomes both _oldCenter and the model's CurrentTilePoint, and a map of
    /// map.MapSize tiles is requested, or of 16 while MapSize is still 0.
    /// </summary>
    private void GetMap()
    {
        int _MapSize = 16;
        Point center = this.map.Coordinate.ConvertBack(this.mapCamera.position.x, this.mapCamera.position.y);
        float distance = (center - this._oldCenter).Magnitude;
        if (distance > this.DistanceForApiCall)
        {
            this._oldCenter = center;
            // Updated before the request, so a response whose center has since been replaced by a
            // newer request fails the p == currentPoint test in GetMapCompleted.
            GameModel.Current.Map.CurrentTilePoint = center;
            if (this.map.MapSize == 0)
            {
                GameModel.Current.Map.GetMap((int)center.X, (int)center.Y,_MapSize).OnComplete(t => this.GetMapCompleted(t,center));
            }
            else
            {
                GameModel.Current.Map.GetMap((int)center.X, (int)center.Y,this.map.MapSize).OnComplete(t => this.GetMapCompleted(t,center));

            }
        }
    }

    /// <summary>
    /// Opens the detail window only if the component still exists, the request succeeded,
    /// isTileDetail is set and the response is for the current tile point. The this != null test
    /// uses Unity's overloaded equality, which is false once the component is destroyed.
    /// </summary>
    private void GetMapCompleted(Solleren.IteratorTasks.Task<FennoRo.RPC.GetMapResponse> t,Point p)
    {
        Point currentPoint = new Point(GameModel.Current.Map.CurrentTilePoint.X,GameModel.Current.Map.CurrentTilePoint.Y);
        //touch event後に地形情報取得なら
        if (this != null && t.Error == null
             && GameModel.Current.Map.isTileDetail == true && p == currentPoint)//取得できたら
        {
            // Cleared first, so a later response for the same point does not open the window
            // again.
            GameModel.Current.Map.isTileDetail = false;
            map.SetBlinkFrame(currentPoint);
            debugLog +="MAP"+currentPoint.X+","+currentPoint.Y;
            //マップタイル情報画面表示
            tileInformationPanelController.DisplayMapTileDetailWindow(
                currentPoint.X, currentPoint.Y);
            GameModel.Current.IndicatorController.EndIndicator();
        }

        // Runs after every response, failed or not, until CheckTroopDispatch has set the flag.
        if (!showTroopDispatchTutorial)
        {
            CheckTroopDispatchTutorial();
        }
    }

    void OnGUI()
    {
        if( Debug.isDebugBuild )
        {
            GUI.color = Color.white;
            GUI.Label(new Rect(20,0,250,20),debugLog);
        }
    }



    public void SetCameraPosition(Point pos)
    {
        var centerPosition = this.map.Coordinate.Convert(pos.X, pos.Y);

        this.mapCamera.position = new Vector3(centerPosition.x, centerPosition.y, this.mapCamera.position.z);
    }

    private void OnDisable()
    {
        this.map.RemoveWorldMap();
    }

    #endregion

    #region Buttons

    /// <summary>
    /// Only taps count. The modes cycle from village name to alliance name to empty tile detail and
    /// back, and each step puts the toggle in the state named for the mode being left. Any other
    /// mode stays as it is but is still cached and applied.
    /// </summary>
    public void OnTileLabelButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
        {
            return;
        }

        UIStateToggleBtn tog = ptr.targetObj.transform.GetComponent<UIStateToggleBtn>();
        switch (this.displayMode)
        {
            case TileDisplayMode.SHOW_VILLAGE_NAME:
                this.displayMode = TileDisplayMode.SHOW_ALLIANCE_NAME;
                tog.SetToggleState("VillageName");
                break;
            case TileDisplayMode.SHOW_ALLIANCE_NAME:
                this.displayMode = TileDisplayMode.SHOW_EMPTY_TILE_DETAIL;
                tog.SetToggleState("AllianceName");
                break;
            case TileDisplayMode.SHOW_EMPTY_TILE_DETAIL:
                this.displayMode = TileDisplayMode.SHOW_VILLAGE_NAME;
                tog.SetToggleState("TileDetails");
                break;
        }
        this.cacheDisplayMode = this.displayMode;
        this.map.SetTileDisplayMode(this.displayMode);
    }

    public void InvokeCacheDisplayMode()
    {
        this.map.SetTileDisplayMode(this.cacheDisplayMode);
    }

    #endregion

    /// <summary>
    /// Records the tile where the camera came to rest. The same tile twice returns early, and
    /// nothing else happens here.
    /// </summary>
    private void OnCameraStopped(Vector2 camera)
    {
        var center = this.map.Coordinate.ConvertBack(camera);
        if ( this.previousCenter == center )
        {
            return;
        }

        this.previousCenter = center;
    }


    private void OnCameraZoomChanged(float size)
    {
        this.map.SetCameraSize(size);
    }

    /// <summary>
    /// GetCameraPosition runs first because it may move the camera back inside the world, so
    /// SetCenter, the movement check and the API updater all see the clamped position.
    /// </summary>
    private void Update()
    {
        var cameraPosition = this.GetCameraPosition();
        this.map.SetCenter(cameraPosition);
        var isMoving = this.CameraMove.Check(cameraPosition);
        this.CameraZoom.Check(Camera.main.orthographicSize);

        this._apiCaller.RunOnce(isMoving);

        UpdateTapTile();
    }



    /// <summary>
    /// Converts the camera position to a tile. Outside WorldMap.WholeRange, each axis is clipped
    /// into range and the camera moves to the view position of that clipped tile, keeping its z.
    /// Inside the range the camera is left untouched.
    /// </summary>
    private Vector2 GetCameraPosition()
    {
        var tirePoint = this.map.Coordinate.ConvertBack(this.mapCamera.position.x, this.mapCamera.position.y);
        var limit = WorldMap.WholeRange;
        if (!limit.Contains(tirePoint))
        {
            var x = limit.ClipX(tirePoint.X);
            var y = limit.ClipY(tirePoint.Y);

            var fixedVector = this.map.Coordinate.Convert(x, y);
            this.mapCamera.position = new Vector3(fixedVector.x, fixedVector.y, this.mapCamera.position.z);
        }

        var cameraPosition = new Vector2(this.mapCamera.position.x, this.mapCamera.position.y);
        return cameraPosition;
    }

    #region tap tile 

    [SerializeField]
    private UIButton button;

    private void TapInitialize()
    {
        this.button.SetInputDelegate(this.OnTouchMapTile);
    }

    /// <summary>
    /// Acts on a recorded tap only if InputProxy still reports Tap for touch 0. The screen position
    /// goes through the camera to world space and then to a tile, and only a loaded tile gets the
    /// blink frame and outline popup.
    /// </summary>
    private void UpdateTapTile()
    {
        if (isTouch)
        {
            InputProxy inputProxy = InputProxy.GetInstance();
            if (inputProxy.GetState(0) == TouchState.Tap)
            {
                Vector3 worldPoint = mapCamera.camera.ScreenToWorldPoint(touchPos);
                Point p = map.Coordinate.ConvertBack(worldPoint.x, worldPoint.y);
                MapTileData tile = GameModel.Current.Map.WorldMap[p.X, p.Y];
                if (tile.IsLoaded)
                {
                    Point pt = new Point(p.X, p.Y);
                    this.map.SetBlinkFrame(pt);
                    //マップタイル情報画面出力
                    tileInformationPanelController.DisplayMapTileOutlineView(
                        mapCamera.camera.ScreenToViewportPoint(touchPos), p.X, p.Y);
                }
            }
            isTouch = false;
        }
    }
    Vector3 touchPos = Vector3.zero;
    /// <summary>
    /// Only closes the side panel and stores the tap position; the tile lookup happens later, in
    /// UpdateTapTile.
    /// </summary>
    private void OnTouchMapTile(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sidePanelController.Dismiss();
            isTouch = true;
            touchPos = ptr.devicePos;
        }
    }

    #endregion

    public event Action<Tutorial,Vector3> TroopDispatchTutorialChanged;

    private void OnCameraStateChanged(CameraController.CameraStates state)
    {
        if (state != CameraController.CameraStates.Standby && state != CameraController.CameraStates.Stop)
        {
            sidePanelController.Dismiss();
        }
    }

    /// <summary>
    /// Stopping by name first keeps a single scan running. A string-based StopCoroutine stops only
    /// coroutines started by name, which is how this one is started.
    /// </summary>
    public void CheckTroopDispatchTutorial()
    {
        StopCoroutine("CheckTroopDispatch");
        StartCoroutine("CheckTroopDispatch");
    }

    /// <summary>
    /// Checks the eight neighbors of the current village, the four orthogonal ones first and then
    /// the four diagonals. A neighbor whose TilePower is 0 is rechecked every frame without
    /// advancing, so the scan waits on it. The first neighbor with power 1 and no Detail raises
    /// TroopDispatchTutorialChanged; if no neighbor qualifies, the scan ends.
    /// </summary>
    private IEnumerator CheckTroopDispatch()
    {
        showTroopDispatchTutorial = true;

        var cityModel = GameModel.Current.City;
        var v = cityModel.Villages.GetById(cityModel.CurrentVillageId);
        var pos = new Point(v.VillageX, v.VillageY);
        
        var deltaPositionList = new List<Point>
            {
                new Point(1, 0), new Point(0, -1), new Point(0, 1), new Point(-1, 0),
                new Point(1, -1), new Point(1, 1), new Point(-1, -1), new Point(-1, 1)
            };

        var i = 0;
        while (i < deltaPositionList.Count)
        {
            var x = pos.X + deltaPositionList[i].X;
            var y = pos.Y + deltaPositionList[i].Y;

            var tile = GameModel.Current.Map.WorldMap[x, y];

            if (tile.TilePower == 0)
            {
                yield return null; 
            }
            else
            {
                // The bool test on this.map is false once MapWholeView is destroyed. The balloon
                // goes 8 view units above the tile, at z -150.
                if ((tile.TilePower == 1) && (tile.Detail == null) && this.map)
                {
                    var p = this.map.Coordinate.Convert(x, y);
                    TroopDispatchTutorialChanged(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator), new Vector3(p.x, p.y + 8, -150));
                    break;
                }

                i++;
            }
        }
    }
    

    public void ShowLocationBalloon()
    {
        TroopDispatchTutorialChanged(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationMessage),
                              new Vector3(0, 120, 1030));
    }
}
