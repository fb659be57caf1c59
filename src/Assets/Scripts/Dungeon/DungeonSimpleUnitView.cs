/*
 * Shows the three card slots of the unit selected in the sortie view model. On each selection
 * change, the previous thumbnails are destroyed and one thumbnail is created for each filled slot.
 * Touching a thumbnail opens a shared card detail panel, which is created on first use; closing it
 * reloads the selection view. The edit button records the village and unit being edited and
 * switches to the Deck scene. The message area shows either an empty-unit warning or, when there
 * is no unit, an unlock message loaded asynchronously.
 */
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.ViewModels;
using FennoRo.Infrastructure;
using FennoRo.Constant;
using FennoRo.Models;

public class DungeonSimpleUnitView : MonoBehaviour {
	[SerializeField]
	GameObject cardThumbnailPrefab;
	[SerializeField]
	DungeonUnitSelectionView view;
	[SerializeField]
	SimpleSprite[] unitBases = new SimpleSprite[3];
	[SerializeField]
	GameObject messageArea;
	[SerializeField]
	SpriteText emptyMessage;
	[SerializeField]
	UIButton changeCardSceneButton;

	CardDetailPopupView cardPopupView;
	GameObject[] unitMembers = new GameObject[3];
	GameObject cardDetailPanel;
	
	//--------------
	// 公開メソッド
	//--------------
	public void RegisterViewModel(SortieViewModel vm){
		// From here on, DisplayUnit runs whenever the view model's selected unit changes.
		vm.SelectedUnitChanged += DisplayUnit;
	}
	
	//--------------
	// イベントリスナ
	//--------------
	void Awake() {
		messageArea.SetActiveRecursively(false);
	}

	void Start() {
		changeCardSceneButton.Text = TermDefinition.Instance.UnitEdit;
		changeCardSceneButton.SetInputDelegate(this.OnTouchChangeCardSceneButton);
	}
	
	void OnTouchChangeCardSceneButton(ref POINTER_INFO ptr) {
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			// DungeonUnitSelectionView reads these values back after the Deck scene. Awake uses
			// EditingVillageId, and ResetView uses IsOnDungeonDispatchView and EditingUnitId to
			// reopen the same tab.
			GameModel.Current.Card.EditingVillageId = view.ViewModel.CurrentVillageId;
			GameModel.Current.Card.EditingUnitId = view.ViewModel.CurrentUnit.UnitId;
			var dungeonModel = GameModel.Current.Dungeon;
			dungeonModel.IsOnDungeonDispatchView = true;
			dungeonModel.IsSortieView = true;
			GameModel.Current.SceneChanger.Change("Deck");
		}
	}
	
	/// <summary>
	/// Called from DungeonUnitSelectionView.ResetView. It drops any open detail popup and hides the
	/// message area.
	/// </summary>
	public void CreateSortieSimpleUnit() {
		if (cardPopupView != null) {
			cardPopupView.ClosePopup ();
		}
		cardPopupView = null;
		messageArea.SetActiveRecursively(false);
	}

	//--------------
	// privateメソッド
	//--------------
	void OnTouchDetailClose() {
		if (cardPopupView != null) {
			cardPopupView.ClosePopup ();
		}
		cardPopupView = null;
		// The popup can close while the selection panel is inactive, and only an active panel is
		// reloaded.
		if (view != null && view.gameObject.active == true) {
			view.Reload ();
		}
	}
	
	void OnTouchUnitMember(int cardId) {
		
		var pair = GameModel.Current.Card.Cards.GetCardAndMaster (cardId);
		if (cardDetailPanel == null) {
			var prefab = Resources.Load ("Card/Prefabs/CardDetailPanel");
			cardDetailPanel = Instantiate (prefab) as GameObject;
			// Places the panel 50 units nearer the camera than the parent, so it draws in front of
			// it.
			cardDetailPanel.transform.position = transform.parent.position + new Vector3 (0, 0, -50);
			cardDetailPanel.name = "CardDetailPanel";
		}
		cardPopupView = cardDetailPanel.GetComponent<CardDetailPopupView>();
		cardPopupView.PopupFromSortie (pair, this.OnTouchDetailClose);
	}

	public void DisplayUnit(Unit unit) {
		//--------
		// 編成枠の表示
		//--------
		DestroyUnitMembers ();
		if (unit != null) {
			CreateUnitMembers(unit.CardIds);
			changeCardSceneButton.controlIsEnabled = true;
		} else {
			changeCardSceneButton.controlIsEnabled = false;
		}

		//--------
		// message領域の表示：編成枠が空の場合
		//--------
		DisplayMessageArea(unit);
	}

	void DestroyUnitMembers() {
		for (int i = 0; i < unitMembers.Length; i++) {
			// Unity's bool conversion is false for null or destroyed objects, so each slot is
			// destroyed at most once.
			if (unitMembers[i]) {
				Destroy(unitMembers[i]);
				unitMembers[i] = null;
			}
		}
	}

	/// <summary>
	/// cardIds must hold at least as many entries as unitBases. A null entry leaves that slot empty
	/// and its unitMembers element null.
	/// </summary>
	void CreateUnitMembers(int?[] cardIds) {
		for (int i = 0; i < unitBases.Length; i++) {
			int? cardId = cardIds[i];
			if (cardId == null) {
				continue;
			}
			var thumbnailPrefab = Instantiate(cardThumbnailPrefab) as GameObject;
			var thumbnailView = thumbnailPrefab.gameObject.GetComponent<CardThumbnailView>();
			thumbnailView.SetData(new CardViewModel() { Card = GameModel.Current.Card.Cards.GetById((int) cardId) });
			thumbnailView.SetInputDelegate(this.OnTouchUnitMember);
			thumbnailPrefab.transform.parent = unitBases[i].transform;
			// The small negative z draws the thumbnail just in front of its base sprite.
			thumbnailPrefab.transform.localPosition = new Vector3(0, 0, -0.1f);
			unitMembers[i] = thumbnailPrefab;
		}
	}

	/// <summary>
	/// A unit with no cards gets the EmptyUnit text. No unit at all gets the unlock message for the
	/// current tab. A unit with cards hides the area.
	/// </summary>
	void DisplayMessageArea(Unit unit) {
		if (unit != null) {
			if (unit.IsEmpty) {
				this.emptyMessage.Text = TermDefinition.Instance.EmptyUnit;;
				this.emptyMessage.SetColor(Constants.RedFontColor);
				messageArea.SetActiveRecursively (true);
			}
			else {
				messageArea.SetActiveRecursively(false);
			}
		} else {
			// The unlock messages may not be loaded yet, so the text is set only after they
			// arrive.
			GameModel.Current.Master.AwaitUnitUnlockMessages().OnComplete(_ => {
				int unitNumber = view.ViewModel.CurrentTabNo;
				var message = GameModel.Current.Master.UnitUnlockMessages.Data[unitNumber - 1].Message;
				this.emptyMessage.Text = message;
				this.emptyMessage.SetColor(Constants.RedFontColor);
				messageArea.SetActiveRecursively(true);
			});
		}
	}
}
