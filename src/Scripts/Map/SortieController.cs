/*
 * Drives the sortie panel that opens when a map tile is chosen. Show loads the panel prefab once,
 * passes the tile to SortieView and, for a new tile, hides the panel until the view model raises
 * StatusLoaded; LoadedUnitStatus then hides the map tiles, brings the panel in and drops that
 * one-shot handler. Hide undoes this by re-enabling the tiles, closing the dialog and dismissing
 * the panel. Model updates to troops, cards and the battle queue refresh the view only while it is
 * active. It also raises TroopDispatchTutorialChanged to point at the deck or sortie button during
 * one key quest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.Constant;
using FennoRo.Infrastructure;
using FennoRo.Map;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using UnityEngine;

/// <summary>
/// タイルクリック時の出撃画面を制御するクラス
/// </summary>
public class SortieController : GameEventDrivenBehavior {

    #region メンバ変数

    /// <summary>
    /// 出撃画面Prefabのパス
    /// </summary>
    private const string SortiePanelPath = "Map/Prefabs/SortiePanel";

    /// <summary>
    /// 出撃画面
    /// </summary>
    private GameObject sortiePanel;

    // ViewModel
    private UIBistateInteractivePanel panel;
    private SortieView view;

    private MapController mapController;

    /// <summary>
    /// マップ上のタイル
    /// </summary>
    private GameObject mapTiles;

    /// <summary>
    /// Last tile shown, compared in Show to decide whether status must be reloaded; a first call at
    /// any point other than (1002, 1002) takes the reload branch.
    /// </summary>
    private FennoRo.Models.Point prevPosition = 
        new FennoRo.Models.Point (1002, 1002);

    #endregion

    #region events
    /// <summary>
    /// Listeners get the tutorial and the world position to show it at, or null and Vector3.zero to
    /// hide it.
    /// </summary>
    public event Action<Tutorial, Vector3> TroopDispatchTutorialChanged;
    #endregion

    protected override void SubscribeModel (GameModel.ChildModels model) {
        model.Card.BattleQueue.Updated += this.OnBattleQueueUpdated;
        model.Card.TroopQueue.Updated += this.OnTroopUpdate;
        model.Card.Cards.Updated += this.OnCardUpdate;
    }

    protected override void UnsubscribeModel (GameModel.ChildModels model) {
        model.Card.BattleQueue.Updated -= this.OnBattleQueueUpdated;
        model.Card.TroopQueue.Updated -= this.OnTroopUpdate;
        model.Card.Cards.Updated -= this.OnCardUpdate;
    }

    private void Awake() {
        SetGame(GameModel.Current);

        // コントローラ
        mapController = GameObject.Find("MapController").GetComponent<MapController>();

        // マップ上タイル
        mapTiles = GameObject.Find("MapWholeView");
    }

    /// <summary>
    /// When SortieSimpleUnitView's deck button leaves for the Deck scene, it sets IsSortieView and
    /// CurrentTilePoint, so returning to this scene reopens the panel on the same tile.
    /// </summary>
    private void Start() {
        // 起動時はMapModelから
        MapModel map = GameModel.Current.Map;
        if (map.IsSortieView == true) {
            FennoRo.Models.Point current = map.CurrentTilePoint;
            this.Show(current.X, current.Y, map.WorldMap[current.X, current.Y]);
        }
    }

    private void OnTroopUpdate(QueueUpdateType type, IEnumerable<QueueTroop> queue) {
        this.LoadStatusWhenViewActive();
    }

    private void OnCardUpdate(EntitySet<CardCharacter>.EntitySetUpdateType type, IEnumerable<CardCharacter> cards) {
        this.LoadStatusWhenViewActive();
    }

    private void LoadStatusWhenViewActive() {
        if (view != null && view.gameObject.active) {
            view.ViewModel.LoadStatus();
        }
    }

    /// <summary>
    /// 出撃画面を表示する
    /// </summary>
    /// <param name="tileX">タイルX</param>
    /// <param name="tileY">タイルY</param>
    public void Show(int tileX, int tileY, MapTileData tile) {
        // 出撃画面が開かれていなければ開く
        if (!sortiePanel) {
            UnityEngine.Object obj = Resources.Load(SortiePanelPath);
            sortiePanel = Instantiate(obj) as GameObject;
            sortiePanel.transform.parent = this.transform;
            sortiePanel.transform.localPosition = new Vector3 (0f, 0f, 0f);
        }

        view = sortiePanel.GetComponent<SortieView>();
        // SetDataで使うPanel.OnStartが呼ばれないため先にセット
        panel = sortiePanel.GetComponent<UIBistateInteractivePanel>();

        view.SetData(tileX, tileY, tile);

        // ほかの新しいタイルを選択した
        if (prevPosition != new FennoRo.Models.Point(tileX, tileY)) {
            panel.Dismiss();
            view.ViewModel.StatusLoaded += this.LoadedUnitStatus;
            view.ViewModel.LoadStatus();
            prevPosition = new FennoRo.Models.Point(tileX, tileY);

        // 以前と同じタイルを選択した
        } else {
            // Same tile: the loaded status still fits, so the panel is shown at once; the
            // arguments are not read by LoadedUnitStatus.
            this.LoadedUnitStatus(null, -1, -1);
        }
    }

    public void Hide() {
        // タイルを表示する
        if (mapTiles != null) {
            // Restores the tiles that LoadedUnitStatus deactivated.
            mapTiles.SetActiveRecursively(true);
        }

        // マップ拡大率を適用させる
        mapController.InvokeCacheDisplayMode();

        GameModel.Current.CloseDialog();
        panel.Dismiss();
        this.HideTroopDispatchTutorial();
        mapController.ShowLocationBalloon();
    }

    /// <summary>
    /// 調査完了開始
    /// </summary>
    public void LoadedUnitStatus(UnitTroopStatus status, int x, int y) {
        if (mapTiles != null) {
            mapTiles.SetActiveRecursively(false);
        }
        panel.BringIn();
        view.UpdateViews();
        // Detached after each load so one Show yields one call, since Show attaches it again for
        // every new tile.
        view.ViewModel.StatusLoaded -= this.LoadedUnitStatus;

        this.ShowTroopDispatchTutorial();
    }

    private void OnBattleQueueUpdated(QueueUpdateType type, IEnumerable<QueueBattle> items) {
        if (panel && panel.gameObject.active) {
            view.Reload ();
        }
    }

    #region ツール及びユニットを編成して出撃チュートリアル
    /// <summary>
    ///　ツール及びユニットを編成して出撃チュートリアルを表示
    /// </summary>
    public void ShowTroopDispatchTutorial() {
        var keyQuest = GameModel.Current.User.KeyQuest;
        // The check runs only while the panel is active and the key quest id equals 5.
        if (keyQuest != null && panel.gameObject.active && keyQuest.QuestId == 5) {
            StartCoroutine(CheckTroopDispatchTutorial());
        }
    }

    private System.Collections.IEnumerator CheckTroopDispatchTutorial() {
        // Clears any earlier indicator, then waits one frame before reading the view model and
        // button state.
        HideTroopDispatchTutorial();
        yield return null;

        var unit = view.ViewModel.CurrentUnit;
        var deckButton = view.DeckButton;
        var sortieButton = view.SortieButton;
        var village = GameModel.Current.City.Villages.GetById(view.ViewModel.CurrentVillage.VillageId);
        var villagePOS = new FennoRo.Models.Point(village.VillageX, village.VillageY);
        var tilePOS = new FennoRo.Models.Point(view.ViewModel.CurrentTileX, view.ViewModel.CurrentTileY);
        var tile = GameModel.Current.Map.WorldMap[tilePOS.X, tilePOS.Y];

        // The tile qualifies only when both axis offsets from the village are 0 or 1: village
        // (10,10) with tile (11,9) gives 1 and 1 and passes, while tile (12,10) gives an X offset
        // of 2 and fails. The tile's TilePower must also be 1.
        var tileDistX = Math.Abs(villagePOS.X - tilePOS.X);
        var tileDistY = Math.Abs(villagePOS.Y - tilePOS.Y);
        var dist = new List<short> { 0, 1 };

        if (unit != null && tile.TilePower == 1 &&
            dist.Any(x => tileDistX == x) && dist.Any(y => tileDistY == y)) {
            // An empty unit points at the deck button so it can be filled; a unit that can be
            // dispatched points at the sortie button instead.
            if (unit.IsEmpty) {
                var pos = new Vector3();
                if (deckButton) {
                    // デッキボタン
                    pos = deckButton.position;
                    pos.y += 32f;
                    pos.z--;

                    ShowTroopDispatchTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DecisionIndicator), pos);
                }
            } else if (view.ViewModel.IsDispatch && sortieButton.gameObject.active) {
                var pos = new Vector3();
                // 出撃ボタン
                pos = sortieButton.transform.position;
                pos.y += 40f;
                pos.z--;

                ShowTroopDispatchTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DecisionIndicator), pos);
            }
        }
    }

    /// <summary>
    ///　ツール及びユニットを編成して出撃チュートリアルを表示
    /// </summary>
    /// <param name="tutorial">Tutorial</param>
    /// <param name="pos">位置情報</param>
    public void ShowTroopDispatchTutorial(Tutorial tutorial, Vector3 pos) {
        TroopDispatchTutorialChanged(tutorial, pos);
    }

    /// <summary>
    /// ツール及びユニットを編成して出撃チュートリアルを非表示にする
    /// </summary>
    public void HideTroopDispatchTutorial() {
        // Null with a zero position tells listeners to hide the indicator, after which the map
        // controller runs its own tutorial check.
        TroopDispatchTutorialChanged(null, Vector3.zero);
        mapController.CheckTroopDispatchTutorial();
    }
    #endregion
}
