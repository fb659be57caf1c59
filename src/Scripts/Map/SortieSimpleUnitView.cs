/*
 * Shows the members of the selected unit as card thumbnails in three slots. It reacts to the view
 * model's SelectedUnitChanged, and it shows a message when the unit is locked or has no members.
 * Tapping a thumbnail opens a card detail popup, and closing it reloads the sortie view. The deck
 * button stores the village, unit and tile in the game model before switching to the Deck scene,
 * which lets SortieController reopen the panel on return. DisplayUnit always destroys the previous
 * thumbnails before creating new ones.
 */
using System;
using Solleren.IteratorTasks;
using FennoRo.Constant;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using UnityEngine;

/// <summary>
/// 出撃画面で表示するユニットの管理
/// </summary>
public class SortieSimpleUnitView : MonoBehaviour {

    /// <summary>
    /// ユニットに表示するカードサムネイルのPrefab
    /// </summary>
    [SerializeField]
    private GameObject cardThumbnailPrefab;

    /// <summary>
    /// 出撃画面
    /// </summary>
    [SerializeField]
    private SortieView view;

    /// <summary>
    /// ユニット無し時にユニット欄に表示するメッセージ
    /// </summary>
    [SerializeField]
    private GameObject messageArea;

    /// <summary>
    /// 空の部隊時に表示するメッセージ
    /// </summary>
    [SerializeField]
    private SpriteText emptyMessage;

    /// <summary>
    /// デッキ編集ボタン
    /// </summary>
    [SerializeField]
    private UIButton deckButton;

    /// <summary>
    /// Popup currently open from a thumbnail tap, cleared when it is closed.
    /// </summary>
    private CardDetailPopupView cardPopupView;
    /// <summary>
    /// Detail panel loaded on the first tap and reused for later taps.
    /// </summary>
    private GameObject cardDetailPanel;

    /// <summary>
    /// ユニットのメンバ
    /// </summary>
    [SerializeField]
    private SimpleSprite[] unitBases = new SimpleSprite[3];

    /// <summary>
    /// ユニットに設定されたメンバのサムネイル
    /// </summary>
    private GameObject[] unitMembers = new GameObject[3];

    /// <summary>
    /// 表示したいユニットの設定
    /// </summary>
    public void RegisterViewModel(SortieViewModel vm) {
        // Each call adds one more handler, so registering the same view model twice calls
        // DisplayUnit twice per change.
        vm.SelectedUnitChanged += DisplayUnit;
    }

    private void Awake() {
        messageArea.SetActiveRecursively(false);
    }

    private void Start() {
        this.deckButton.Text = TermDefinition.Instance.UnitEdit;
        this.deckButton.SetInputDelegate(this.OnDeckButton);
    }

    /// <summary>
    ///デッキボタンが押された時の処理
    /// </summary>
    /// <param name="ptr">InputControllerから得られたポインタの情報</param>
    private void OnDeckButton(ref POINTER_INFO ptr) {
        // Acts on press rather than tap.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
            const string changedSceneName = "Deck";
            // 編集中の村の設定
            GameModel.Current.Card.EditingVillageId = this.view.ViewModel.CurrentVillageId;
            // 編集中のユニットの設定
            GameModel.Current.Card.EditingUnitId = this.view.ViewModel.CurrentUnit.UnitId;
            MapModel map = GameModel.Current.Map;
            map.IsSortieView = true;
            // Saving the tile and setting IsSortieView lets SortieController.Start reopen this
            // tile when the map scene loads again.
            map.CurrentTilePoint = new FennoRo.Models.Point(this.view.ViewModel.CurrentTileX, this.view.ViewModel.CurrentTileY); ;
            GameModel.Current.SceneChanger.Change(changedSceneName);
        }
    }

    /// <summary>
    /// 出撃ユニットを作成する
    /// </summary>
    public void CreateSortieSimpleUnit() {
        // カード詳細ポップアップを閉じる
        if (cardPopupView != null) {
            cardPopupView.ClosePopup();
        }
        // Resets popup and message state so a new unit display starts clean.
        cardPopupView = null;
        messageArea.SetActiveRecursively(false);
    }

    /// <summary>
    /// カード詳細ポップアップを閉じる
    /// </summary>
    private void OnTouchDetailClose() {
        if (cardPopupView != null) {
            cardPopupView.ClosePopup();
        }
        cardPopupView = null;

        if (view != null) {
            // Reloads the view because the unit may have changed while the detail popup was open.
            view.Reload();
        }
    }

    /// <summary>
    /// ユニットメンバータップ時の処理
    /// </summary>
    /// <param name="cardId">カードのID</param>
    private void OnTouchUnitMember(int cardId) {
        CardMasterPair pair = GameModel.Current.Card.Cards.GetCardAndMaster(cardId);
        // カード詳細ポップアップが開かれていなかったら開く
        if (cardDetailPanel == null) {
            UnityEngine.Object detailPanel = Resources.Load("Card/Prefabs/CardDetailPanel");
            cardDetailPanel = Instantiate(detailPanel) as GameObject;
            // Placed 50 units lower on z than this view's parent so it sits apart from the sortie
            // panel.
            cardDetailPanel.transform.position = this.transform.parent.position + new Vector3(0f, 0f, -50f);
            cardDetailPanel.name = "CardDetailPanel";
        }

        cardPopupView = cardDetailPanel.GetComponent<CardDetailPopupView>();
        cardPopupView.PopupFromSortie(pair, OnTouchDetailClose);
    }

    /// <summary>
    /// 表示したいユニットデータをセットする
    /// </summary>
    /// <param name="unit">表示したいユニット</param>
    public void DisplayUnit(Unit unit) {
        // Old thumbnails are removed first, so switching units never leaves members of the
        // previous unit behind.
        DestroyUnitMembers();
        if (unit != null) {
            CreateUnitMembers(unit.CardIds);
            this.deckButton.controlIsEnabled = true;
        } else {
            // With no unit there is nothing to edit, so the deck button is disabled.
            this.deckButton.controlIsEnabled = false;
        }
        DisplayMessageArea(unit);
    }

    /// <summary>
    /// ユニットメンバーを消す
    /// </summary>
    private void DestroyUnitMembers() {
        for (int i = 0; i < unitMembers.Length; ++i) {
            if (unitMembers[i]) {
                Destroy(unitMembers[i]);
                unitMembers[i] = null;
            }
        }
    }

    /// <summary>
    /// ユニットメンバーを作成する
    /// </summary>
    /// <param name="cardIds">カードリスト</param>
    private void CreateUnitMembers(int?[] cardIds) {
        // それぞれの部隊枠ごとに生成
        for (int i = 0; i < unitBases.Length; ++i) {
            // Slots are walked by unitBases.Length, so cardIds must have at least as many entries
            // as there are slots.
            int? cardId = cardIds[i];
            // メンバーがいない場合は表示しない
            if (!cardId.HasValue) {
                // Empty slots keep their base sprite and get no thumbnail.
                continue;
            }

            // カードサムネイルを生成し、カードデータを予め設定しておく
            GameObject member = Instantiate(cardThumbnailPrefab) as GameObject;
            CardThumbnailView cardThumbnail = member.gameObject.GetComponent<CardThumbnailView>();
            CardMasterPair pair = GameModel.Current.Card.Cards.GetCardAndMaster(cardId.Value);
            cardThumbnail.SetData(new CardViewModel { Card = pair.Card });
            cardThumbnail.SetInputDelegate(this.OnTouchUnitMember);

            member.transform.parent = unitBases[i].transform;
            member.transform.localPosition = new Vector3(0f, 0f, -0.1f);
            // Kept so DestroyUnitMembers can remove it on the next change.
            unitMembers[i] = member;
        }
    }

    /// <summary>
    /// ユニットがいないときにメッセージを出す
    /// </summary>
    /// <param name="unit">部隊</param>
    private void DisplayMessageArea(Unit unit) {
        // ユニットが解禁されていないチュートリアルページの時
        if (unit == null) {
            // Messages load asynchronously, so the message area appears only when loading
            // completes; the message is chosen from the current tab number minus one.
            GameModel.Current.Master.AwaitUnitUnlockMessages().OnComplete(_ => {
                var index = view.ViewModel.CurrentTabNo;
                var message = GameModel.Current.Master.UnitUnlockMessages.Data[index - 1].Message;
                emptyMessage.Text = message;
                emptyMessage.SetColor(Constants.RedFontColor);
                messageArea.SetActiveRecursively(true);
            });

            return;
        }

        // An unlocked unit with no members gets the empty-unit text in red; otherwise the message
        // area is hidden.
        if (unit.IsEmpty) {
            emptyMessage.Text = TermDefinition.Instance.EmptyUnit;
            emptyMessage.SetColor(Constants.RedFontColor);
            messageArea.SetActiveRecursively(true);

        } else {
            messageArea.SetActiveRecursively(false);
        }
    }
}
