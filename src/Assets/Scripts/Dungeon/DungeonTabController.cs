/*
 * Each radio tab stores its 0-based index in data and is labelled with the TroopsUnit term plus a
 * 1-based number, such as index 0 becoming "…1". Tapping a tab or calling ChangeTab writes that
 * index to the view model's CurrentTabNo. ChangeTab also checks the radio button, so the highlight
 * matches a selection made from code.
 */
using System.Collections.Generic;
using UnityEngine;
using FennoRo.Constant;
using FennoRo.Models;
using FennoRo.RPC;

public class DungeonTabController : MonoBehaviour {
	[SerializeField]
	DungeonUnitSelectionView view;
	[SerializeField]
	List<UIRadioBtn> tabList = new List<UIRadioBtn>();

	void Start() {
		for(int i=0; i < tabList.Count; ++i) {
			tabList[i].data = i;
			tabList[i].SetInputDelegate(OnTouchTab);
			tabList[i].Text = TermDefinition.Instance.TroopsUnit + (i+1);
		}
	}
	
	public void OnTouchTab(ref POINTER_INFO ptr) {
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			var btn = ptr.targetObj.gameObject.GetComponent<UIRadioBtn>();
			view.ViewModel.CurrentTabNo = (int)btn.data;
		}
	}

	public void ChangeTab(int tabNo) {
		tabList[tabNo].Value = true;
		view.ViewModel.CurrentTabNo = tabNo;
	}
}
