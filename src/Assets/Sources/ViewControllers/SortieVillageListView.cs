/*
 * Fills a scroll list with one radio button per village, each carrying its village id as data, and
 * keeps the selection in step with SortieView. The list is rebuilt only when the city's village
 * set is a different object from the one last built. Each call then scrolls to the current
 * village's item. Tapping a button switches the view's village and then sets the radio states.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

public class SortieVillageListView : MonoBehaviour {
	[SerializeField]
	SortieView view;
	
	[SerializeField]
	GameObject villageListButton;
	
	[SerializeField]
	UIScrollList scrollList;
	
	UIListItemContainer _currentItem;
	
	VillageSet _villages;
	
	public void CreateVillageList()
	{
		VillageSet villages = GameModel.Current.City.Villages;
		if(villages != null)
		{
			// This compares references, so the same VillageSet instance is not rebuilt even if its
			// contents changed.
			if(scrollList != null && villages != _villages)
			{
				if(scrollList.Count > 0)
				{
					scrollList.ClearList(true);
				}
				foreach(Village village in villages)
				{
					GameObject item = Instantiate(villageListButton) as GameObject;
					CommonListItemButton listButton = item.GetComponent<CommonListItemButton>().Create(CommonListItemButton.ButtonType.Radio, new Vector2(210f, 38f));
					listButton.RadioButton.Text = village.VillageName;
					listButton.RadioButton.Value = village.VillageId == view.ViewModel.CurrentVillageId;
					UIListItemContainer container = item.GetComponent<UIListItemContainer>();
					listButton.RadioButton.data = village.VillageId;
					listButton.RadioButton.SetInputDelegate(OnTouchVillageButton);
					scrollList.AddItem(container);
				}
				_villages = villages;
			}
			ScrollToCurrentVillage();
		}
	}
	
	void OnTouchVillageButton(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			IUIObject button = ptr.targetObj;
			// The id is the data stored on the radio button when its item was built.
			int villageId = (int)ptr.targetObj.Data;
			
			view.ChangeVillage(villageId);
			
			ListItemUpDateSelected(FindListButton(button));
		}
	}
	
	private CommonListItemButton FindListButton(IUIObject target)
	{
		for(int i = 0; i < scrollList.Count; i++)
		{
			CommonListItemButton listButton = scrollList.GetItem(i).transform.GetComponent<CommonListItemButton>();
			if(listButton != null && ReferenceEquals(listButton.RadioButton, target))
			{
				return listButton;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Turns on only the item whose component is button. A null button turns every item off.
	/// </summary>
	void ListItemUpDateSelected(CommonListItemButton button)
	{
		for(int i = 0; i < scrollList.Count; i++)
		{
			Transform itemTransform = scrollList.GetItem(i).transform;
			CommonListItemButton temp = itemTransform.GetComponent<CommonListItemButton>();
			CommonListItemButton listButton = itemTransform.GetComponent<CommonListItemButton>();
			listButton.RadioButton.Value = temp == button;
		}
	}
	
	/// <summary>
	/// Reads back each item's stored id to find the current village's item. If several match, the
	/// last one is used.
	/// </summary>
	void ScrollToCurrentVillage()
	{
		for(int i = 0; i < scrollList.Count; i++)
		{
			UIListItemContainer item = (UIListItemContainer)scrollList.GetItem(i);
			int villageId = (int)item.transform.GetComponent<CommonListItemButton>().RadioButton.data;
			if(villageId == view.ViewModel.CurrentVillageId)
			{
				_currentItem = item;
			}
		}
		if(_currentItem != null)
		{
			scrollList.ScrollToItem(_currentItem, 0.1f);
		}
	}
}
