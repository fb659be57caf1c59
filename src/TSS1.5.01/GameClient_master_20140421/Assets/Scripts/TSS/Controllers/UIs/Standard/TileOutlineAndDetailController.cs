/*
 * Owns the shared MapTileDetailViewModel and creates, on first use from Resources prefabs, the
 * outline popup and detail panel for a selected map tile. Begin must run first. It creates the
 * view model, subscribes to WorldMap.MapDetailUpdated (unsubscribed through AddDisposable) and
 * stores the close callback. The display methods copy the world-map tile into the view model, but
 * only when it is loaded, then bring the panel in and pass it the model. Map updates that include
 * the shown position refresh the detail panel. The controller also pops the cancel confirmation
 * dialog and classifies the selected tile into a MapDetailViewState.
 */
using UnityEngine;
using System;
using System.Linq;
using FennoRo.Map;
using FennoRo.Models;
using FennoRo.Infrastructure;
using FennoRo.ViewModels;

public class TileOutlineAndDetailController : EventDrivenBehavior
{

    /// <summary>
    /// A single instance created in Initialize and reused for every tile. The outline view and the
    /// queue view read the same object.
    /// </summary>
    public MapTileDetailViewModel ViewModel;
    GameObject mapTileOutlinePanel;
    GameObject mapTileDetailPanel;

    MapTileOutlineView _outlineView;
    MapTileDetailView _detailView;
    /// <summary>
    /// Invoked by Close. It stays null until Begin has run.
    /// </summary>
    Action closeFunc;

    public void Begin(Action closeFunc)
    {
        Initialize();

        this.closeFunc = closeFunc;
    }

    private void Initialize()
    {
        ViewModel = new MapTileDetailViewModel();

        GameModel.Current.Map.WorldMap.MapDetailUpdated += OnMapUpdated;

        // Removes the MapDetailUpdated handler when this behaviour's disposables are released.
        AddDisposable(GameModel.Current.Map.WorldMap, x => {
            x.MapDetailUpdated -= OnMapUpdated;
        });
    }

    void OnMapUpdated(Point[] points)
    {
        // Updates arrive for the whole map, so nothing is done until the detail panel exists and
        // is active.
        if (!mapTileDetailPanel)
            return;

        if (!mapTileDetailPanel.active)
            return;

		// Copied into a local so the lambda and the reload use one consistent reference.
		var viewModel = ViewModel;
        if (viewModel != null && points.Any(p => p == viewModel.TilePos))
		{
			var detailPoint = GameModel.Current.Map.WorldMap[viewModel.TilePos.X, viewModel.TilePos.Y];
			viewModel.MapTile = detailPoint;
			
			Reload();
		}
    }
	
	public void Close(){
        if (closeFunc != null) {
            closeFunc();
        }
    }

    /// <summary>
    /// If the tile is not loaded, the view model is left unchanged, and the panels display the tile
    /// and position it already held.
    /// </summary>
    private void SetViewModel(Point point)
    {
        var detailPoint = GameModel.Current.Map.WorldMap[point.X, point.Y];
        if (!detailPoint.IsLoaded)
            return;

        ViewModel.MapTile = detailPoint;
        ViewModel.TilePos = point;
    }

    public void DisplayMapTileOutlineView(Vector3 displayPos, int x, int y)
    {
        SetViewModel(new Point(x, y));
        CreateOutlinePanel();
        // The panel is brought in before Display fills it.
        _outlineView.GetComponent<UIBistateInteractivePanel>().BringIn();
        _outlineView.Display(displayPos, ViewModel);
    }
	
	void CreateOutlinePanel()
	{
		if (!mapTileOutlinePanel) {
			// The prefab is instantiated only the first time. Later calls reuse the same panel
			// object under this transform.
			var obj = Resources.Load("Map/Prefabs/MapTileOutlinePanel");
			mapTileOutlinePanel = Instantiate(obj) as GameObject;
			mapTileOutlinePanel.name = "MapTileOutlinePanel";
			
			mapTileOutlinePanel.transform.parent = transform;
			mapTileOutlinePanel.transform.localPosition = new Vector3(0, 26.5f, -40);
			
		}
		_outlineView = mapTileOutlinePanel.GetComponent<MapTileOutlineView>();
	}

    public void DisplayMapTileDetailWindow(int x, int y)
    {
        SetViewModel(new Point(x, y));
        CreateDetailPanel();
        _detailView.GetComponent<UIPanel>().BringIn();
        _detailView.Display(ViewModel.TilePos, ViewModel.MapTile);
    }
	
	void CreateDetailPanel()
	{
		if (!mapTileDetailPanel) {
			var obj = Resources.Load("Map/Prefabs/MapTileDetailPanel");
			mapTileDetailPanel = Instantiate(obj) as GameObject;
			mapTileDetailPanel.name = "MapTileDetailPanel";
			
			mapTileDetailPanel.transform.parent = transform;
			mapTileDetailPanel.transform.localPosition = new Vector3(0, 0, -50);
		}
		_detailView = mapTileDetailPanel.GetComponent<MapTileDetailView>();
        // Begin is called on the detail view every time, including when an existing panel is
        // reused.
        _detailView.Begin();
	}

    /// <summary>
    /// Does nothing until the detail panel has been created at least once.
    /// </summary>
    public void Reload()
    {
        if (_detailView)
        {
            _detailView.Display(ViewModel.TilePos, ViewModel.MapTile);
        }
    }

    public void CancelTerritoryQueue(Action<string> accept) {
        PopUpDialog(TermDefinition.Instance.Cancel, accept, CloseDialogWindow);
    }

    /// <summary>
    /// Decline takes no string, so it is wrapped to fit the dialog's string callback.
    /// </summary>
    private void PopUpDialog(string message, Action<string> accept, Action decline) {
		GameModel.Current.ShowDialog(message, 
		                             new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, accept, null),
		                             new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, s => decline(), null)
		                             );
    }

    public void CloseDialogWindow()
    {
        GameModel.Current.CloseDialog();
    }

    /// <summary>
    /// Checks run in order. No Detail gives EmptyTerritory, and RelationType 3 gives
    /// NonAggressionTerritory before the village type is examined. For each type, the NPC
    /// background test (4 for forts, 3 for castles and citadels) comes before the owner and
    /// alliance checks. For example, a fort with BackgroundId 4 counts as NpcTerritory even if its
    /// user id matches the player. Unknown village types yield None.
    /// </summary>
    public MapDetailViewState GetMapDetailViewState() 
    {
        var state = MapDetailViewState.None;
        var detailTile = ViewModel.MapTile;

        if (detailTile.Detail == null) {
            state = MapDetailViewState.EmptyTerritory;
        } else if (detailTile.Detail.RelationType == 3) {
            state = MapDetailViewState.NonAggressionTerritory;
        } else {
            if (detailTile.Detail.Village.VillageType == (int)VillageType.CODE_VILLAGE_ATTRIBUTE_TERRITORY) {
                if (detailTile.Detail.Village.User.UserId == GameModel.Current.User.SimpleUser.UserId) {
                    state = MapDetailViewState.OwnTerritory;
                } else if (detailTile.Detail.Village.Alliance.AllianceId == GameModel.Current.User.Alliance.AllianceId) {
                    state = MapDetailViewState.AllianceTerritory;
                } else {
                    state = MapDetailViewState.EnemyTerritory;
                }
            } else if (detailTile.Detail.Village.VillageType == (int)VillageType.CODE_VILLAGE_ATTRIBUTE_FORT) {
                if (detailTile.Detail.Village.BackgroundId == 4) {
                    state = MapDetailViewState.NpcTerritory;
                } else if (detailTile.Detail.Village.User.UserId == GameModel.Current.User.SimpleUser.UserId) {
                    state = MapDetailViewState.OwnFort;
                } else if (detailTile.Detail.Village.Alliance.AllianceId == GameModel.Current.User.Alliance.AllianceId) {
                    state = MapDetailViewState.AllianceTerritory;
                } else {
                    state = MapDetailViewState.EnemyTerritory;
                }
            } else if (detailTile.Detail.Village.VillageType == (int)VillageType.CODE_VILLAGE_ATTRIBUTE_CASTLE
                       || detailTile.Detail.Village.VillageType == (int)VillageType.CODE_VILLAGE_ATTRIBUTE_CITADEL) {

                if (detailTile.Detail.Village.BackgroundId == 3) {
                    state = MapDetailViewState.NpcTerritory;
                } else if (detailTile.Detail.Village.User.UserId == GameModel.Current.User.SimpleUser.UserId) {
                    state = MapDetailViewState.OwnCastle;
                } else if (detailTile.Detail.Village.Alliance.AllianceId == GameModel.Current.User.Alliance.AllianceId) {
                    state = MapDetailViewState.AllianceTerritory;
                } else {
                    state = MapDetailViewState.EnemyTerritory;
                }
            } else {
                state = MapDetailViewState.None;
            }
        }
        return state;
    }

}

/// <summary>
/// Holds the selected tile's data and its map position. SetViewModel always sets both together.
/// </summary>
public class MapTileDetailViewModel
{
    public MapTileData MapTile { get; set; }
    public Point TilePos { get; set; }
}
