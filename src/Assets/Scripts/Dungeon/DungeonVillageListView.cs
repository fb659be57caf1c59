/*
 * Builds a radio list with one button per village. Each button stores its village id, and the view
 * model's current village is marked as selected. Tapping a button passes its id to the selection
 * view and re-marks the selection across the list. After building, the list scrolls to the city's
 * current village.
 */
using UnityEngine;
using FennoRo.RPC;
using FennoRo.Models;

public class DungeonVillageListView : MonoBehaviour
{
	//--------------
	// 変数・プロパティ
	//--------------
	[SerializeField] DungeonUnitSelectionView view;
	[SerializeField] GameObject villageListButton;
	[SerializeField] UIScrollList villageList;
	UIListItemContainer _currentItem;
	//--------------
	// 公開メソッド
	//--------------
	public void CreateVillageList() {
		var villages = GameModel.Current.City.Villages;
		if (villages != null) {
			if (villageList.Count > 0) {
				// Clears the old items first, so that repeated resets do not stack duplicate
				// buttons.
				villageList.ClearList(true);
			}
			foreach(var village in villages) {
				var quest = Instantiate (villageListButton) as GameObject;
				var button = quest.GetComponent<CommonListItemButton> ().Create (CommonListItemButton.ButtonType.Radio, new Vector2 (210f, 38f));
				button.RadioButton.Text = village.VillageName;
				button.RadioButton.Value = village.VillageId == view.ViewModel.CurrentVillageId;
				var item = quest.gameObject.GetComponent<UIListItemContainer> ();
				button.RadioButton.data = village.VillageId;
				button.RadioButton.SetInputDelegate (this.OnTouchVillageButton);
				villageList.AddItem (item);
				// This tracks the city's current village, which may differ from the village
				// selected in the view model.
				if(village.VillageId == GameModel.Current.City.CurrentVillageId) _currentItem = item;
			}
			// Unity's bool check skips the scroll when no item was ever found or the remembered
			// item has been destroyed.
			if(_currentItem) villageList.ScrollToItem (_currentItem, .1f);
		}
	}
	
	//--------------
	// privateメソッド
	//--------------
	private void OnTouchVillageButton(ref POINTER_INFO ptr) {
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			IUIObject targetObj = ptr.targetObj;
			// Reads back the village id that was stored in the button's data during
			// CreateVillageList.
			int villageId = (int)(ptr.targetObj as IEZDragDrop).Data;
			view.ChangeVillage (villageId);
			ListItemUpDateSelected (FindListItemButton (targetObj));
		}
	}

	/// <summary>
	/// Walks up from the touched object to its first ancestor, itself included, that has a
	/// CommonListItemButton. Returns null if there is none.
	/// </summary>
	private CommonListItemButton FindListItemButton(IUIObject obj) {
		var component = obj as Component;
		var t = component != null ? component.transform : null;
		while (t != null) {
			var b = t.GetComponent<CommonListItemButton> ();
			if (b != null) return b;
			t = t.parent;
		}
		return null;
	}

	/// <summary>
	/// Sets each item's radio value to true only if the button under that item is the touched one,
	/// so exactly one stays selected when it is found.
	/// </summary>
	private void ListItemUpDateSelected(CommonListItemButton button) {
		for (int j = 0; j < villageList.Count; j++) {
			var obj = villageList.GetItem (j).gameObject;
			var btn = obj.GetComponentInChildren<CommonListItemButton> ();
			var com = obj.GetComponent<CommonListItemButton> ();
			com.RadioButton.Value = btn == button;
		}
	}
}
