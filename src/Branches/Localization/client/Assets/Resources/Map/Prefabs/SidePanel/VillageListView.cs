/*
 * Side panel that lists the player's villages; it is used by both the Map scene and the City
 * scene. Awake finds the loaded scene's panel manager by name and adds an area button wired to
 * that scene's handler. ShowVillageList resizes the scroll list to the village count, fills each
 * row, highlights the current village, and restarts a coroutine that refreshes each row's
 * build-queue text once per second. Tapping a row's move button dismisses the panels and switches
 * the current village: in City it fades the screen, and in Map it moves the camera.
 */
using UnityEngine;
using System.Collections;
using FennoRo;
using FennoRo.Models;
using System.Linq;
using FennoRo.RPC;
using System.Collections.Generic;

/// <summary>
/// 拠点リストを表示します.
/// </summary>
public class VillageListView : MonoBehaviour {
    /// <summary>
    /// GameObject.Find looks up objects by these exact names in Awake, so renaming those scene
    /// objects breaks the lookup.
    /// </summary>
    const string CityPanelManagerName = "PanelManager";
    const string MapPanelManagerName = "SidePanelManager";
    const string MapContollerName = "MapController";
    const string CityContollerName = "CityController";

    [SerializeField]
    CommonPanelBackground background;
    [SerializeField]
    UIScrollList scrollList;

    [SerializeField]
    GameObject villageListItemPrefab;

	// 領土の一覧ボタンを表示するパネル
	[SerializeField]
	GameObject sidePanelButtons;

	// 領土の一覧ボタンのプレハブ
	[SerializeField]
	GameObject areaButtonPrefab;
	/// <summary>
	/// Created once by CreateAreaButton and reused afterwards.
	/// </summary>
	GameObject areaButton;

	/// <summary>
	/// Local positions of the area button under sidePanelButtons, one per scene.
	/// </summary>
	static readonly Vector3 cityAreaButtonPos = new Vector3(0, 80, 0);
	static readonly Vector3 mapAreaButtonPos = new Vector3(218, 100, 0);

    /// <summary>
    /// Row of the current village found by a ScrollToCurrentVillage call. It is not reset between
    /// calls, so it keeps the last row that matched.
    /// </summary>
    UIListItemContainer _currentItem;
    /// <summary>
    /// Panel manager of the loaded scene. The close and move buttons dismiss it.
    /// </summary>
    UIPanelManager _manager;
    GameObject mapControllerObj;
    GameObject cityControllerObj;

    static readonly Color selectedColor = new Color(0.25f, 0.19f, 0.3f);
    static readonly Color normalColor = new Color(0.4f, 0.36f, 0.42f);

    void Awake() {

        // Either lookup may be null depending on the loaded scene. The move handler checks before
        // using them.
        mapControllerObj = GameObject.Find(MapContollerName);
        cityControllerObj = GameObject.Find(CityContollerName);

        // In any scene other than Map and City, no manager or area button is set up.
        switch (Application.loadedLevelName) {
            case "Map":
                var mapPanel = GameObject.Find(MapPanelManagerName);
                _manager = mapPanel.GetComponent<UIPanelManager>();

				CreateAreaButton(mapAreaButtonPos);
				// In Map the button goes to the MapSidePanelController on the manager object; in
				// City it goes to CityController.
				areaButton.GetComponent<UIButton> ().SetInputDelegate (_manager.GetComponent<MapSidePanelController> ().OnAreaButton);
                break;
            case "City":
                var cityPanel = GameObject.Find(CityPanelManagerName);
                _manager = cityPanel.GetComponent<UIPanelManager>();

				CreateAreaButton(cityAreaButtonPos);
				areaButton.GetComponent<UIButton> ().SetInputDelegate (cityControllerObj.GetComponent<CityController>().OnAreaButton);
                break;
        }
    }

    void Start() {
        background.CloseButton.SetInputDelegate(OnCloseButton);
		background.Title = TermDefinition.Instance.Header_MoveTerritoryBase;
    }

    void OnDisable() {
        // Ends the refresh loop while the panel is disabled. The name must match the one used with
        // StartCoroutine.
        StopCoroutine("Countdown");
    }

    /// <summary>
    /// Villages last shown; assigned only when the list was not null.
    /// </summary>
    VillageSet _villages;

    /// <summary>
    /// 拠点リストを表示.
    /// </summary>
    public void ShowVillageList() {

        CityModel cityModel = GameModel.Current.City;
        VillageSet villages = cityModel.Villages;

        // With no village set, the rows from the previous call are left as they are.
        if (villages != null) {
            // Grows or shrinks the rows until their count equals the village count; for example, 5
            // rows and 3 villages removes the last two. Existing rows are then refilled in order.
            while (scrollList.Count < villages.Count()) {
                var obj = Instantiate(villageListItemPrefab) as GameObject;
                var container = obj.GetComponent<UIListItemContainer>();
                scrollList.AddItem(container);
            }

            while (scrollList.Count > villages.Count()) {
                scrollList.RemoveItem(scrollList.Count - 1, true);
            }

            int idx = 0;
            foreach (var village in villages) {
                var item = scrollList.GetItem(idx);
                SetListItemData(village, item.gameObject);
                ++idx;
            }

            _villages = villages;
        }

        // Runs even when villages is null, using whatever rows already exist.
        ScrollToCurrentVillage();

        // Stopping before starting keeps a single countdown running across repeated calls.
        StopCoroutine("Countdown");
        StartCoroutine("Countdown");
    }

    void SetListItemData(Village village, GameObject obj) {
        var item = obj.GetComponent<VillageListItem>();
        item.VillageId = village.VillageId;
        // Shows the name followed by the coordinates, for example Name(12,34).
        item.CityText.Text = village.VillageName + "(" + village.VillageX + "," + village.VillageY + ")";
        item.QueueText.Text = string.Empty;
        item.MoveButton.Text = TermDefinition.Instance.ChangeVillage;
        item.MoveButton.SetInputDelegate(OnVillageButton);
        // The village id is stored in the button's data field and read back in OnVillageButton.
        item.MoveButton.data = village.VillageId;
    }

	void CreateAreaButton(Vector3 pos) {
		// Unity's bool test also treats a destroyed button as missing, so in that case a new one
		// is created.
		if (!areaButton) {
			areaButton = Instantiate (areaButtonPrefab) as GameObject;
			areaButton.transform.parent = sidePanelButtons.transform;
			areaButton.transform.localPosition = pos;
		}
	}

    void ScrollToCurrentVillage() {
        // Colours every row and remembers the one whose id equals CurrentVillageId.
        for (int i = 0; i < scrollList.Count; ++i) {
            var item = (UIListItemContainer)scrollList.GetItem(i);
            var villageItem = item.transform.GetComponent<VillageListItem>();
            var id = villageItem.VillageId;

            if (id == GameModel.Current.City.CurrentVillageId) {
                _currentItem = item;
                villageItem.Background.color = selectedColor;
            }
            else {
                villageItem.Background.color = normalColor;
            }
        }

        // If no row has ever matched, no scroll happens.
        if (_currentItem != null) {
            scrollList.ScrollToItem(_currentItem, 0.1f);
        }
    }

    /// <summary>
    /// Every second, looks up each row's queued build items by village id. It shows the item count
    /// and the remaining time of the item with the latest ReserveDate; a row with no queue gets
    /// empty text.
    /// </summary>
    IEnumerator Countdown() {
        while (true) {
            var facilityQueue = GameModel.Current.City.FacilityQueue;
            for (int i = 0; i < scrollList.Count; ++i) {
                var obj = scrollList.GetItem(i);
                var item = obj.gameObject.GetComponent<VillageListItem>();

                var villageQueue = facilityQueue.GetBuildItem(item.VillageId);
                // Sorts in place by ascending ReserveDate, so Last() below is the latest
                // reservation.
                villageQueue.Sort((x, y) => x.ReserveDate.CompareTo(y.ReserveDate));
                
                if (villageQueue.Any()) {
                    item.QueueText.Text
                        = "[#E495FF]"
                        + string.Format(
                            TermDefinition.Instance.BuildingNow,
                            villageQueue.Count(),
                            villageQueue.Last().GetRemainingTimeString(GameModel.Current.Now));
                }
                else {
                    item.QueueText.Text = string.Empty;
                }
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// 拠点の移動ボタン押下.
    /// </summary>
    void OnVillageButton(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {

            // The panels are dismissed before any scene-specific move.
            _manager.Dismiss();

            var cityModel = GameModel.Current.City;

            // Reads back the id stored by SetListItemData; the cast requires data to hold an int.
            var villageId = (int)ptr.targetObj.gameObject.GetComponent<AutoSpriteControlBase>().data;

            // 領土リストから移動した場合はフェードアウトしてから移動.

            if (Application.loadedLevelName == "City") {

                var Fader = GameModel.Current.Fader;
                // In City the switch happens in the fade-out callback, once the screen is covered.
                // Passers are cleared before the current village changes, and the fade-in follows.
                Fader.FadeOut("DefaultScreen", () => {

                    if (cityControllerObj) {

                        var cityController = cityControllerObj.GetComponent<CityController>();
                        cityController.ClearPassers();
                        cityModel.CurrentVillageId = villageId;
                        Fader.FadeIn();

                    }

                });
            }

            // マップ画面から拠点移動.

            if (Application.loadedLevelName == "Map") {

                // In Map the switch is immediate: the current village and current tile point both
                // move to the village's coordinates. The camera and the whole-map blink frame
                // follow only if the map controller was found.
                cityModel.CurrentVillageId = villageId;
                var village = cityModel.Villages.GetById(villageId);
                var point = new Point(village.VillageX, village.VillageY);
                GameModel.Current.Map.CurrentTilePoint = point;

                if (mapControllerObj) {

                    mapControllerObj.GetComponent<MapController>().SetCameraPosition(point);

                    // MapWholeView is looked up by name on every tap.
                    var view = GameObject.Find("MapWholeView").GetComponent<MapWholeView>();
                    view.SetBlinkFrame(point);

                }        
            }
        }
    }

    void OnCloseButton(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            // Closes through the same panel manager that the move button dismisses.
            _manager.Dismiss();
        }
    }

}
