/*
 * Shows the detail panel for one map tile and the actions the player can take on it. Begin must
 * run first: it finds the map, tile-detail and sortie controllers by object name and wires every
 * button. Display waits for the map tile masters, then DisplayInternal draws the tile's facility
 * sprites, title, owner and alliance buttons, guardian monster and action buttons. Action handlers
 * check fame, money or queued work, then show a confirmation dialog whose accept queues a
 * territory operation or changes scene. The shared isPopUp flag keeps this view to one open dialog
 * at a time.
 */
using System.Collections.Generic;
using System.Linq;
using FennoRo.Constant;
using FennoRo.Map;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using FennoRo.Views;
using UnityEngine;

public class MapTileDetailView : MonoBehaviour
{
	[SerializeField]
	private CommonPanelBackground background;

	[SerializeField]
	private GameObject guardianCharacter;

	[SerializeField]
	private SimpleSprite elementSprite;

	[SerializeField]
	private SimpleSprite weakElementSprite;

	[SerializeField]
	private SpriteText weakLabel;

	[SerializeField]
	private MapTileInformationView informationView;

	[SerializeField]
	private QueueTerritoryView queueTerritoryView;

	[SerializeField]
	private CityBackGround cityBackGround;

	[SerializeField]
	private MapTileDetailButton dispatchButton;

	[SerializeField]
	private MapTileDetailButton levelUpButton;

	[SerializeField]
	private MapTileDetailButton destructionButton;

	[SerializeField]
	private MapTileDetailButton territoryToVillageButton;

	[SerializeField]
	private MapTileDetailButton villageToTerritoryButton;

	[SerializeField]
	private MapTileDetailButton controllVillageButton;

	[SerializeField]
	private UIButton manageTerritoryButton;

	[SerializeField]
	private UIButton closeButton;

	[SerializeField]
	private SpriteText ownerLabel;

	[SerializeField]
	private UIButton ownerButton;

	[SerializeField]
	private SpriteText allianceLabel;

	[SerializeField]
	private UIButton allianceButton;

	[SerializeField]
	private UnityEngine.Transform levelupConfirmPrefab;

	private MapTileMaster _masterData;

	private MapController _mapController;

	private SortieController _sortieController;

	/// <summary>
	/// Highest panel id that gets a facility sprite; ids 1 to 14 map to indexes 0 to 13 of the
	/// panel position array.
	/// </summary>
	private const int NormalPanelNum = 14;

	/// <summary>
	/// Facility sprites created by ShowResouce, destroyed at the start of each DisplayInternal so a
	/// redisplay does not stack sprites from the previous tile.
	/// </summary>
	private List<GameObject> facilityResourceList = new List<GameObject>();

	private const string facilityPrefabPath = "Facility/Prefabs/";

	private TileOutlineAndDetailController _tileDetailController;

	/// <summary>
	/// Built lazily by CreateEnableButtonList; it stays null until the first DisplayButton, and
	/// CheckButtonsDisable does nothing while it is null.
	/// </summary>
	private List<MapTileDetailButton> mapDetailButtons;

	/// <summary>
	/// True while a dialog opened by this view is showing; it is cleared only inside that dialog's
	/// button callbacks.
	/// </summary>
	private bool isPopUp;

	/// <summary>
	/// Separate from _mapController and looked up lazily by ShowMapTileGuide.
	/// </summary>
	private MapController mapController;

	public event System.Action<Tutorial, Vector3> TroopDispatchTutorialChanged;

	/// <summary>
	/// Controllers are found by scene object name, so these objects must exist when Begin runs or
	/// GetComponent is called on null. Buttons without a child UIButton are skipped silently by
	/// SetButton.
	/// </summary>
	public void Begin()
	{
		_mapController = UnityEngine.GameObject.Find("MapController").GetComponent<MapController>();
		_tileDetailController = UnityEngine.GameObject.Find("TileOutlineAndDetailController").GetComponent<TileOutlineAndDetailController>();
		_sortieController = UnityEngine.GameObject.Find("SortieController").GetComponent<SortieController>();

		manageTerritoryButton.SetInputDelegate(OnManageTerritoyButton);
		manageTerritoryButton.Text = TermDefinition.Instance.StandbyTroopsInTile;
		background.CloseButton.SetInputDelegate(OnCloseButton);
		closeButton.SetInputDelegate(OnCloseButton);
		closeButton.Text = TermDefinition.Instance.Close;
		ownerLabel.Text = "[#24162A]" + TermDefinition.Instance.Owner;
		allianceLabel.Text = "[#24162A]" + TermDefinition.Instance.Alliance;
		weakLabel.Text = TermDefinition.Instance.WeakElementLabel;
		ownerButton.SetInputDelegate(OnOwnerButton);
		allianceButton.SetInputDelegate(OnAllianceButton);
		SetButton(dispatchButton.gameObject, TermDefinition.Instance.Dispatch, OnTouchDispatch);
		SetButton(destructionButton.gameObject, TermDefinition.Instance.Destruction, OnTouchRemoveTerritory);
		SetButton(levelUpButton.gameObject, TermDefinition.Instance.LevelUp, OnTouchTerritoryLevelUp);
		SetButton(territoryToVillageButton.gameObject, TermDefinition.Instance.TerritoryToVillage, OnTouchTerritoryToVillage);
		SetButton(villageToTerritoryButton.gameObject, TermDefinition.Instance.VillageToTerritory, OnTouchVillageToTerritory);
		SetButton(controllVillageButton.gameObject, TermDefinition.Instance.ThisVillageControl, OnTouchControl);
	}

	/// <summary>
	/// DisplayInternal reads MapTiles.Data, so the draw is deferred until the tile master has
	/// finished loading.
	/// </summary>
	public void Display(Point pos, MapTileData tile)
	{
		GameModel.Current.Master.AwaitMapTiles()
			.OnComplete(delegate
		{
			DisplayInternal(pos, tile);
		});
	}

	/// <summary>
	/// Both code paths reset the state left by the previous tile: old facility sprites are
	/// destroyed and the city background is cleared before the new master row is chosen.
	/// </summary>
	public void DisplayInternal(Point pos, MapTileData tile)
	{
		queueTerritoryView.Begin(this, _tileDetailController);
		int? monsterCardNo = null;
		foreach (GameObject item in facilityResourceList)
		{
			UnityEngine.Object.Destroy(item);
		}
		cityBackGround.Clear();
		int num = 0;
		bool isVe = false;
		// A tile with no detail is looked up by its outline id and never shows the manage button.
		// A tile with detail is looked up by panel pattern id, and the manage button shows only
		// for the current user's village.
		if (tile.Detail == null)
		{
			_masterData = GameModel.Current.Master.MapTiles.Data.Find((MapTileMaster x) => x.MapTileInfoId == tile.OutlineID);
			manageTerritoryButton.Hide(true);
		}
		else
		{
			_masterData = GameModel.Current.Master.MapTiles.Data.Find((MapTileMaster x) => x.PanelPatternId == tile.Detail.PanelPatternId);
			// Pattern 4000 sets isVe; its sprites and guardian then come from the master row with
			// pattern 3000.
			if (tile.Detail.PanelPatternId == 4000)
			{
				isVe = true;
			}
			manageTerritoryButton.Hide(tile.Detail.Village.User.UserId == GameModel.Current.User.SimpleUser.UserId ? false : true);
			// The village background id picks the panel layout; an empty tile keeps 0.
			num = tile.Detail.Village.BackgroundId;
		}
		PanelPosition[] cityPanels;
		PanelPosition[] normalPanels;
		if (isVe)
		{
			_masterData = GameModel.Current.Master.MapTiles.Data.Find((MapTileMaster x) => x.PanelPatternId == 3000);
			cityBackGround.SetCityPanel(tile, isVe);
			cityPanels = CityViewModel.GetPanelPositionList(num).ToArray();
			foreach (MaterialPanel item2 in _masterData.MaterialPanel)
			{
				if (item2.PanelId <= NormalPanelNum)
				{
					// PanelId is one-based. For example, PanelId 3 uses cityPanels[2].
					ShowResouce(item2.FacilityId, cityPanels[item2.PanelId - 1]);
				}
			}
			if (_masterData.EnemyCardNumber.HasValue)
			{
				monsterCardNo = _masterData.EnemyCardNumber.Value;
			}
			// A guardian card number on the village overrides the one from the master row.
			if (tile.Detail != null && tile.Detail.Village.EnemyCardNumber.HasValue)
			{
				monsterCardNo = tile.Detail.Village.EnemyCardNumber;
			}
		}
		// If no master row matches, no facility sprites are drawn and monsterCardNo stays null, so
		// the guardian stays hidden.
		if (_masterData != null)
		{
			cityBackGround.SetCityPanel(tile, isVe);
			normalPanels = CityViewModel.GetPanelPositionList(num).ToArray();
			foreach (MaterialPanel item3 in _masterData.MaterialPanel)
			{
				if (item3.PanelId <= NormalPanelNum)
				{
					ShowResouce(item3.FacilityId, normalPanels[item3.PanelId - 1]);
				}
			}
			if (_masterData.EnemyCardNumber.HasValue)
			{
				monsterCardNo = _masterData.EnemyCardNumber.Value;
			}
			if (tile.Detail != null && tile.Detail.Village.EnemyCardNumber.HasValue)
			{
				monsterCardNo = tile.Detail.Village.EnemyCardNumber;
			}
		}
		// Type 3 villages are titled as territories and other villages as villages. The "(x,y)"
		// coordinate suffix is added only when the tile has detail.
		if (tile.Detail == null)
		{
			background.Title = TermDefinition.Instance.EmptyTileName + ":" + TermDefinition.Instance.EmptyTile;
		}
		else
		{
			if (tile.Detail.Village.VillageType == 3)
			{
				background.Title = TermDefinition.Instance.TerritoryName + ":" + tile.Detail.Village.VillageName;
			}
			else
			{
				background.Title = TermDefinition.Instance.VillageName + ":" + tile.Detail.Village.VillageName;
			}
			CommonPanelBackground commonPanelBackground = background;
			commonPanelBackground.Title = commonPanelBackground.Title + "(" + pos.X + "," + pos.Y + ")";
		}
		ShowOwerInformationButton(tile);
		ShowGuardianCharacter(pos, monsterCardNo);
		informationView.Display(pos, tile);
		// Button visibility comes from the controller's view state. Disabling is applied
		// afterwards, so a queued operation on this village overrides the enabled state.
		DisplayButton(_tileDetailController.GetMapDetailViewState());
		if (_tileDetailController.ViewModel.MapTile.Detail != null)
		{
			QueueTerritory byVillageID = GameModel.Current.Map.TerritoryQueue.GetByVillageID(_tileDetailController.ViewModel.MapTile.Detail.Village.VillageId);
			CheckButtonsDisable(byVillageID);
		}
	}

	/// <summary>
	/// Calls Display with the state on each button that passed CheckDisplay; buttons that failed it
	/// were already hidden by CreateEnableButtonList.
	/// </summary>
	public void DisplayButton(MapDetailViewState state)
	{
		List<MapTileDetailButton> list = CreateEnableButtonList(state);
		int num = 0;
		foreach (MapTileDetailButton item in list)
		{
			item.Display(state);
			num++;
		}
	}

	/// <summary>
	/// The six action buttons are checked in a fixed order against the state. Buttons that fail are
	/// hidden here and left out of the returned list.
	/// </summary>
	public List<MapTileDetailButton> CreateEnableButtonList(MapDetailViewState state)
	{
		if (mapDetailButtons == null)
		{
			mapDetailButtons = new List<MapTileDetailButton>
			{
				dispatchButton,
				levelUpButton,
				destructionButton,
				territoryToVillageButton,
				villageToTerritoryButton,
				controllVillageButton
			};
		}
		List<MapTileDetailButton> list = new List<MapTileDetailButton>();
		foreach (MapTileDetailButton mapDetailButton in mapDetailButtons)
		{
			if (mapDetailButton.CheckDisplay(state))
			{
				list.Add(mapDetailButton);
			}
			else
			{
				mapDetailButton.Button.Hide(true);
			}
		}
		return list;
	}

	/// <summary>
	/// When the queue entry belongs to the shown village, only buttons flagged IsEnableAlways stay
	/// usable. A null queue or another village's entry re-enables all six buttons.
	/// </summary>
	public void CheckButtonsDisable(QueueTerritory queue)
	{
		if (mapDetailButtons == null)
		{
			return;
		}
		if (queue != null && _tileDetailController.ViewModel.MapTile.Detail != null && _tileDetailController.ViewModel.MapTile.Detail.Village.VillageId == queue.VillageId)
		{
			foreach (MapTileDetailButton mapDetailButton in mapDetailButtons)
			{
				if (mapDetailButton.IsEnableAlways)
				{
					mapDetailButton.Button.controlIsEnabled = true;
				}
				else
				{
					mapDetailButton.Button.controlIsEnabled = false;
				}
			}
			return;
		}
		foreach (MapTileDetailButton mapDetailButton2 in mapDetailButtons)
		{
			mapDetailButton2.Button.controlIsEnabled = true;
		}
	}

	private void SetButton(GameObject button, string buttonText, EZInputDelegate del)
	{
		UIButton m_resultButton = button.GetComponentInChildren<UIButton>();
		if (m_resultButton != null)
		{
			m_resultButton.Text = buttonText;
			m_resultButton.SetInputDelegate(del);
		}
	}

	/// <summary>
	/// Only taps count. The village id is read when the dialog opens, so accept acts on that
	/// village even if the selection changes before it is pressed. After accept runs, the dialog is
	/// closed.
	/// </summary>
	private void OnTouchButton(ref POINTER_INFO ptr, string message, System.Action<int> accept)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}
		int vId = _tileDetailController.ViewModel.MapTile.Detail.Village.VillageId;
		PopUpDialog(message, delegate
		{
			accept(vId);
			GameModel.Current.CloseDialog();
		}, OnTouchDecline);
	}

	/// <summary>
	/// Checks run in order: money for the build cost first, then the village count against the fame
	/// table once the small and facility masters are loaded.
	/// </summary>
	private void OnTouchTerritoryToVillage(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}
		// Counted before the async wait, so queue entries added meanwhile are not included.
		int vTotalCount = CountUpVillage();
		if (!CheckTerritoryToVillageUsingResource())
		{
			return;
		}
		// A ref parameter cannot be captured by a lambda, so the pointer is copied into a local
		// for the callbacks.
		POINTER_INFO tmp = ptr;
		GameModel.Current.Master.AwaitSmallMasters().OnComplete(delegate
		{
			GameModel.Current.Master.AwaitFacilities().OnComplete(delegate
			{
				List<int> requireFame = GameModel.Current.Master.RequireFameForVillageMaster;
				CheckVillageLimit(tmp, vTotalCount, requireFame);
			});
		});
	}

	/// <summary>
	/// buildTable[count] is the fame needed for the next village. For example, with count 2 and a
	/// table of [0, 100, 500], Total must be strictly greater than 500. When count reaches the
	/// table length, the limit message shows instead.
	/// </summary>
	private void CheckVillageLimit(POINTER_INFO ptr, int count, List<int> buildTable)
	{
		if (count < buildTable.Count)
		{
			if (GameModel.Current.City.ResourceStatus.Fame.Total > buildTable[count])
			{
				// Facility 201 at level 1 gives the gold cost and build time shown in the
				// confirmation.
				FacilityLevelMaster facilityLevelMaster = GameModel.Current.Master.GetFacilityMaster(201).GetFacilityLevelMaster(1);
				ResourceSet buildCost = facilityLevelMaster.BuildCost;
				ResourceStatus rs = GameModel.Current.City.ResourceStatus;
				MapTileData vMapTile = _tileDetailController.ViewModel.MapTile;
				SimpleVillage village = vMapTile.Detail.Village;
				List<TerritoryLevelMaster> allTerritoryLevelMasters = GameModel.Current.Master.GetTerritoryLevelMasters();
				int num = 0;
				// Sums FameRequired over level-master entries from index VillageLevel-1 down to 1,
				// giving the fame shown as returned. For example, level 4 adds the entries at
				// indexes 3, 2 and 1, and level 1 adds nothing.
				for (int i = village.VillageLevel.Value - 1; i > 0; i--)
				{
					TerritoryLevelMaster territoryLevelMaster = allTerritoryLevelMasters.ElementAtOrDefault(i);
					num += territoryLevelMaster.FameRequired;
				}
				string vMessage = TermDefinition.Instance.TerritoryToVillageConfirmation + "\n";
				// Shows current gold, then gold after paying the build cost.
				vMessage = vMessage + TermDefinition.Instance.Gold + "\t" + rs.GetCurrentMoney(GameModel.Current.Now) + " " + TermDefinition.Instance.RightArrow + " " + (rs.GetCurrentMoney(GameModel.Current.Now) - buildCost.Money) + "\n";
				// Fame values are truncated to int for display; the second value is current fame
				// plus the returned amount.
				vMessage += string.Format(TermDefinition.Instance.ReturnFame + "\t{0:d} " + TermDefinition.Instance.RightArrow + " {1:d} \n", (int)rs.Fame.Current, (int)(rs.Fame.Current + (float)num));
				vMessage = vMessage + TermDefinition.Instance.RequiredTime + "\t" + Constants.getTimeSpanString(new System.TimeSpan(0, 0, facilityLevelMaster.TimeRequired)) + "\n";
				vMessage = vMessage + "\n" + TermDefinition.Instance.ReturnFameMessage;
				OnTouchButton(ref ptr, vMessage, delegate(int villageId)
				{
					GameModel.Current.Map.TerritoryQueue.TerritoryToVillage(villageId);
				});
			}
			else
			{
				int total = (int)GameModel.Current.City.ResourceStatus.Fame.Total;
				PopUpMessageDialog(TermDefinition.Instance.LackOfFame + "\n" + TermDefinition.Instance.RequiredFame + buildTable[count] + TermDefinition.Instance.isNessary + "\n" + TermDefinition.Instance.TotalFame + ":" + total);
			}
		}
		else
		{
			PopUpMessageDialog(TermDefinition.Instance.VillageLimit);
		}
	}

	/// <summary>
	/// The number of villages held or pending: type 2 villages in the city, plus territory queue
	/// entries with operation kind 206.
	/// </summary>
	private static int CountUpVillage()
	{
		int num = 0;
		foreach (Village village in GameModel.Current.City.Villages)
		{
			if (village.VillageType == 2)
			{
				num++;
			}
		}
		foreach (QueueTerritory item in GameModel.Current.Map.TerritoryQueue)
		{
			if (item.OperationKindId == 206)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Only money is compared. A shortfall shows the cost and the current amount, then returns
	/// false so the caller stops.
	/// </summary>
	private bool CheckTerritoryToVillageUsingResource()
	{
		FacilityMaster facilityMaster = GameModel.Current.Master.GetFacilityMaster(201);
		FacilityLevelMaster facilityLevelMaster = facilityMaster.GetFacilityLevelMaster(1);
		ResourceSet buildCost = facilityLevelMaster.BuildCost;
		ResourceSet currentResource = GameModel.Current.City.ResourceStatus.CurrentResource;
		if (currentResource.Money < buildCost.Money)
		{
			PopUpMessageDialog(string.Format(TermDefinition.Instance.LackOfResourceMessage, buildCost.Money, currentResource.Money));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Opens the sortie screen at the selected tile and closes this panel, which also runs the
	/// tutorial refresh in Close.
	/// </summary>
	public void OnTouchDispatch(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Point vTilePos = _tileDetailController.ViewModel.TilePos;
			MapTileData mapTile = _tileDetailController.ViewModel.MapTile;
			_sortieController.Show(vTilePos.X, vTilePos.Y, mapTile);
			Close();
		}
	}

	private void OnTouchVillageToTerritory(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			int vid = _tileDetailController.ViewModel.MapTile.Detail.Village.VillageId;
			List<QueueFacility> buildItem = GameModel.Current.City.FacilityQueue.GetBuildItem(vid);
			// Conversion is refused while the village has build entries in the facility queue.
			if (buildItem.Count > 0)
			{
				PopUpMessageDialog(TermDefinition.Instance.VillageHasFacilityQueue);
				return;
			}
			OnTouchButton(ref ptr, TermDefinition.Instance.VillageToTerritoryConfirmation, delegate(int x)
			{
				GameModel.Current.Map.TerritoryQueue.VillageToTerritory(x);
			});
		}
	}

	private void OnTouchTerritoryLevelUp(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}
		MapTileData mapTile = _tileDetailController.ViewModel.MapTile;
		int vId = mapTile.Detail.Village.VillageId;
		SimpleVillage village = mapTile.Detail.Village;
		// The level-up target is the current level plus one. A missing level master for that level
		// means the cap is reached.
		int num = village.VillageLevel.Value + 1;
		ResourceStatus rs = GameModel.Current.City.ResourceStatus;
		MasterData master = GameModel.Current.Master;
		// If the tile has no master row, the tap only logs and returns, with no dialog shown.
		MapTileMaster maptileMaster = master.GetMaptileMaster(mapTile.OutlineID);
		if (maptileMaster == null)
		{
			UnityEngine.Debug.Log(village.VillageLevel.Value + "," + TermDefinition.Instance.CurrentLevel);
			return;
		}
		TerritoryLevelMaster nextLevelMst = master.GetTerritoryLevelMaster(num);
		if (nextLevelMst == null)
		{
			PopUpMessageDialog(TermDefinition.Instance.LevelLimit);
		}
		else if (nextLevelMst.FameRequired > rs.Fame.Current)
		{
			int fameNum = (int)GameModel.Current.City.ResourceStatus.Fame.Current;
			PopUpMessageDialog(TermDefinition.Instance.LackOfFame + "\r\n" + TermDefinition.Instance.RequiredFame + nextLevelMst.FameRequired + TermDefinition.Instance.isNessary + "\r\n" + TermDefinition.Instance.CurrentFame + ":" + fameNum);
		}
		else
		{
			string vMessage = TermDefinition.Instance.LevelUpConfirmation + "\n";
			List<IUIListObject> list = new List<IUIListObject>();
			TerritoryLevelMaster cur = master.GetTerritoryLevelMaster(village.VillageLevel.Value);
			MapModel mapModel = GameModel.Current.Map;
			// Production at the current and next level bonus is computed from the tile master
			// chosen in DisplayInternal, then shown side by side in a list item inside the dialog.
			MapModel.TileProductResource tpr = mapModel.GetTileProductResource(_masterData, cur.BonusMaterial);
			MapModel.TileProductResource tpr2 = mapModel.GetTileProductResource(_masterData, nextLevelMst.BonusMaterial);
			UnityEngine.Transform transform = Object.Instantiate(levelupConfirmPrefab, Vector3.zero, Quaternion.identity) as UnityEngine.Transform;
			LevelupConfirmView component = transform.GetComponent<LevelupConfirmView>();
			component.Initialize((int)tpr.Money, (int)tpr.Mana, (int)tpr.Crystal, (int)tpr2.Money, (int)tpr2.Mana, (int)tpr2.Crystal);
			list.Add(transform.GetComponent<UIListItemContainer>());
			TerritoryLevelMaster territoryLevelMaster = GameModel.Current.Master.GetTerritoryLevelMaster(village.VillageLevel.Value + 1);
			int num2 = (int)GameModel.Current.City.ResourceStatus.Fame.Current;
			int num3 = num2 - territoryLevelMaster.FameRequired;
			// The before and after fame line appears only when the result is not negative.
			if (num3 >= 0)
			{
				vMessage = vMessage + TermDefinition.Instance.UsingFame + "  " + num2 + " " + TermDefinition.Instance.RightArrow + " " + num3 + "\n";
			}
			vMessage = vMessage + TermDefinition.Instance.RequiredTime + "  " + Constants.getTimeSpanString(new System.TimeSpan(0, 0, nextLevelMst.TimeRequired));
			PopUpDialogAndItems(vMessage, list, delegate
			{
				// The fame requirement is passed to the queue along with the village id.
				GameModel.Current.Map.TerritoryQueue.LevelUpVillage(vId, nextLevelMst.FameRequired);
				GameModel.Current.CloseDialog();
			}, OnTouchDecline);
		}
	}

	private void OnTouchRemoveTerritory(ref POINTER_INFO ptr)
	{
		OnTouchButton(ref ptr, TermDefinition.Instance.DestructionConfirmation, delegate(int villageId)
		{
			GameModel.Current.Map.TerritoryQueue.RemoveTerritory(villageId);
		});
	}

	/// <summary>
	/// On accept, this village becomes the current city village and the City scene loads.
	/// </summary>
	private void OnTouchControl(ref POINTER_INFO ptr)
	{
		OnTouchButton(ref ptr, TermDefinition.Instance.ThisVillageControlConfirmation, delegate(int villageId)
		{
			GameModel.Current.City.CurrentVillageId = villageId;
			GameModel.Current.SceneChanger.Change("City");
		});
	}

	/// <summary>
	/// Does nothing for empty tiles. Type 3 opens territory management. Types 2, 0 and 4 open the
	/// unit manager on its "move" tab. Any other type is ignored.
	/// </summary>
	private void OnManageTerritoyButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP || _tileDetailController.ViewModel.MapTile.Detail == null)
		{
			return;
		}
		SimpleVillage village = _tileDetailController.ViewModel.MapTile.Detail.Village;
		if (village.VillageType == 3)
		{
			GameModel.Current.HtmlData.VillageIdByManageTerritory = _tileDetailController.ViewModel.MapTile.Detail.Village.VillageId;
			GameModel.Current.SceneChanger.Change("ManageTerritory");
		}
		else if (village.VillageType == 2 || village.VillageType == 0 || village.VillageType == 4)
		{
			GameModel.Current.HtmlData.VillageIdByUnitManager = village.VillageId;
			GameModel.Current.HtmlData.TabIdByUnitManager = "move";
			GameModel.Current.SceneChanger.Change("UnitManager");
		}
	}

	public void OnCloseButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Close();
		}
	}

	/// <summary>
	/// Non-material facilities draw nothing. If the animation table has no entry, the fallback
	/// prefab "0" is loaded. The material is then loaded by facility id.
	/// </summary>
	private void ShowResouce(int facilityId, PanelPosition position)
	{
		FacilityMaster facilityMaster = GameModel.Current.Master.GetFacilityMaster(facilityId);
		if (!facilityMaster.IsMaterial)
		{
			return;
		}
		global::FennoRo.Views.FacilityAnimationParameters facilityAnimationParameters = Constants.FacilityAnimationParametersTable[facilityId];
		Object res = ((facilityAnimationParameters != null) ? UnityEngine.Resources.Load(facilityPrefabPath + facilityAnimationParameters.Frames) : UnityEngine.Resources.Load("Facility/Prefabs/0"));
		GameObject gameObject = Object.Instantiate(res) as GameObject;
		// Managed is set to false and the sprite mesh is initialised by hand for this instance.
		gameObject.GetComponent<Sprite>().Managed = false;
		gameObject.GetComponent<Sprite>().spriteMesh.Init();
		Material material = UnityEngine.Resources.Load("Facility/Materials/" + facilityId) as Material;
		gameObject.renderer.material = material;
		// The sprite is parented under the "Panels" child of the city background, with z -0.1 so
		// it sits in front of the panels.
		gameObject.transform.parent = cityBackGround.transform.FindChild("Panels").transform;
		gameObject.transform.localPosition = new Vector3(position.X, position.Y, -0.1f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.name = facilityId.ToString();
		gameObject.layer = UnityEngine.LayerMask.NameToLayer("GUI");
		// Tracked so the next DisplayInternal can destroy it.
		facilityResourceList.Add(gameObject);
	}

	/// <summary>
	/// Dismisses the panel, notifies the tile detail controller, then refreshes the troop dispatch
	/// tutorial.
	/// </summary>
	public void Close()
	{
		GetComponent<UIPanel>().Dismiss();
		_tileDetailController.Close();
		HideTroopDispatchTutorial();
	}

	public void OnTouchCenterView(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Point tilePos = _tileDetailController.ViewModel.TilePos;
			GameModel.Current.Map.CurrentTilePoint = tilePos;
			// With a map controller present, the camera moves to the tile and the panel closes;
			// without one, the Map scene loads and uses CurrentTilePoint, which is set first.
			if (_mapController != null)
			{
				_mapController.SetCameraPosition(tilePos);
				Close();
			}
			else
			{
				GameModel.Current.SceneChanger.Change("Map");
			}
		}
	}

	/// <summary>
	/// A second request while isPopUp is true is dropped, not queued. Each button clears the flag
	/// before running its callback, so the callback may open a new dialog.
	/// </summary>
	private void PopUpDialog(string message, System.Action<string> accept, System.Action<string> decline)
	{
		if (!isPopUp)
		{
			isPopUp = true;
			GameModel.Current.ShowDialog(message, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, delegate(string x)
			{
				isPopUp = false;
				accept(x);
			}), new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, delegate(string x)
			{
				isPopUp = false;
				decline(x);
			}));
		}
	}

	/// <summary>
	/// A single Close button; its callback clears the flag and closes the dialog.
	/// </summary>
	private void PopUpMessageDialog(string message)
	{
		if (!isPopUp)
		{
			isPopUp = true;
			GameModel.Current.ShowDialog(message, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, delegate(string x)
			{
				isPopUp = false;
				OnTouchDecline(x);
			}));
		}
	}

	/// <summary>
	/// Same guard as PopUpDialog, but with list items and the large dialog size.
	/// </summary>
	private void PopUpDialogAndItems(string message, List<IUIListObject> list, System.Action<string> accept, System.Action<string> decline)
	{
		if (!isPopUp)
		{
			isPopUp = true;
			GameModel.Current.ShowDialog(message, list, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, delegate(string x)
			{
				isPopUp = false;
				accept(x);
			}), new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, delegate(string x)
			{
				isPopUp = false;
				decline(x);
			}), CommonDialogWindow.DialogSize.Large);
		}
	}

	private void OnTouchDecline(string data)
	{
		GameModel.Current.CloseDialog();
	}

	/// <summary>
	/// Runs only when something subscribes: listeners get a null tutorial at Vector3.zero, then the
	/// map controller checks the dispatch tutorial again.
	/// </summary>
	private void HideTroopDispatchTutorial()
	{
		if (this.TroopDispatchTutorialChanged != null)
		{
			this.TroopDispatchTutorialChanged(null, Vector3.zero);
			ShowMapTileGuide();
		}
	}

	private void ShowMapTileGuide()
	{
		if (!mapController)
		{
			mapController = GameObject.Find("MapController").GetComponent<MapController>();
		}
		mapController.CheckTroopDispatchTutorial();
	}

	/// <summary>
	/// The guardian starts hidden each time, by zero scale and empty text. It is shown only when a
	/// card exists and the tile is empty, has relation type 4, or is a type 3 village.
	/// </summary>
	private void ShowGuardianCharacter(Point pos, int? monsterCardNo)
	{
		SpriteText componentInChildren = guardianCharacter.GetComponentInChildren<SpriteText>();
		guardianCharacter.transform.localScale = new Vector3(0f, 0f, 0f);
		componentInChildren.Text = string.Empty;
		// Tile data is read from the world map at pos, not from the tile passed to Display.
		MapTileData mapTileData = GameModel.Current.Map.WorldMap[pos.X, pos.Y];
		MasterData master = GameModel.Current.Master;
		if (!monsterCardNo.HasValue)
		{
			return;
		}
		CardCharacterMaster cardMaster = master.GetCardMaster(monsterCardNo.Value);
		if (cardMaster == null)
		{
			componentInChildren.Text = string.Empty;
			elementSprite.Hide(true);
			return;
		}
		elementSprite.Hide(false);
		// Elements are one-based, while the UV table is zero-based; element 1 uses
		// ElementIconUVs[0].
		int num = cardMaster.Element - 1;
		if (mapTileData.Detail == null || mapTileData.Detail.RelationType == 4 || mapTileData.Detail.Village.VillageType == 3)
		{
			guardianCharacter.transform.localScale = new Vector3(1f, 1f, 1f);
			componentInChildren.Text = TermDefinition.Instance.EncounterMonster + ":" + cardMaster.CharacterName;
			elementSprite.SetUVs(Constants.ElementIconUVs[num]);
		}
		// The weak element icon and label are shown for any found card, even when the guardian
		// itself stays hidden.
		Constants.ElementType weakElement = master.GetWeakElement((Constants.ElementType)cardMaster.Element);
		weakLabel.Hide(false);
		weakElementSprite.Hide(false);
		weakElementSprite.SetUVs(Constants.ElementIconUVs[(int)weakElement - 1]);
	}

	private void ShowOwerInformationButton(MapTileData tile)
	{
		// Empty tiles show NPC on both buttons, clear their data and disable them, so the tap
		// handlers see null data.
		if (tile.Detail == null)
		{
			ownerButton.data = null;
			allianceButton.data = null;
			ownerButton.Text = TermDefinition.Instance.NPC;
			allianceButton.Text = TermDefinition.Instance.NPC;
			ownerButton.controlIsEnabled = false;
			allianceButton.controlIsEnabled = false;
			return;
		}
		// Owner or alliance id 1 disables its button; the id is still stored as data.
		if (tile.Detail.Village.User.UserId == 1)
		{
			ownerButton.controlIsEnabled = false;
		}
		else
		{
			ownerButton.controlIsEnabled = true;
		}
		if (tile.Detail.Village.Alliance.AllianceId == 1)
		{
			allianceButton.controlIsEnabled = false;
		}
		else
		{
			allianceButton.controlIsEnabled = true;
		}
		// The ids stored here are what the owner and alliance tap handlers read back from
		// targetObj.Data.
		ownerButton.data = tile.Detail.Village.User.UserId;
		allianceButton.data = tile.Detail.Village.Alliance.AllianceId;
		ownerButton.Text = tile.Detail.Village.User.UserName;
		allianceButton.Text = tile.Detail.Village.Alliance.AllianceName;
	}

	private void OnOwnerButton(ref POINTER_INFO ptr)
	{
		// Taps with null or zero data are ignored; otherwise the panel closes and the id is passed
		// to the map profile scene.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !(ptr.targetObj.Data == null) && (int)ptr.targetObj.Data != 0)
		{
			Close();
			GameModel.Current.HtmlData.ProfileId = (int?)ptr.targetObj.Data;
			GameModel.Current.SceneChanger.Change("ProfileForMap");
		}
	}

	/// <summary>
	/// Unlike the owner handler, this handler changes scene without calling Close first.
	/// </summary>
	private void OnAllianceButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !(ptr.targetObj.Data == null) && (int)ptr.targetObj.Data != 0)
		{
			GameModel.Current.HtmlData.SelectAllianceId = (int?)ptr.targetObj.Data;
			GameModel.Current.SceneChanger.Change("Alliance");
		}
	}
}
