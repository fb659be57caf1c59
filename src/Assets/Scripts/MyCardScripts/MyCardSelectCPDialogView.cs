/*
 * Shows a vendor list whose entries are strings set through getInfoMyCardBilling before
 * activation. OnEnable turns each entry into a prefab row, and the row's button reports its id
 * through SelectButtonDelegate. Close and decline taps go to delegates set by SetDelegates, so the
 * controller decides what happens next. Start hides the object, so later Show calls trigger
 * OnEnable again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

public class MyCardSelectCPDialogView : MonoBehaviour
{
	[SerializeField]
	private SpriteText message;

	[SerializeField]
	private UIButton closeButton;

	[SerializeField]
	private UIButton declineButton;

	public Action CloseButtonDelegate;
	public Action DeclineButtonDelegate;
	public Action<string> SelectButtonDelegate;

	[SerializeField]
	private UIScrollList scrollList = null;

	[SerializeField]
	private GameObject cpItemPrefab;

	public List<CpProductMaster> CpProductMaster = new List<CpProductMaster>();

	public List<string> getInfoMyCardBilling = new List<string>();


	private void Awake()
	{
	}

	private void Start()
	{
		Terms terms = TermDefinition.Instance;
		this.message.Text = terms.MyCard_Billing_CPListMessage;
		this.declineButton.Text = TermDefinition.Instance.Back;
		this.InitializeButtonDelegates();

		// Start deactivates the dialog; the next activation through Show runs OnEnable with the
		// list data filled in.
		if (this.gameObject.active == true) {
			this.gameObject.SetActiveRecursively(false);
		}
	}

	private void InitializeButtonDelegates()
	{
		this.closeButton.SetInputDelegate(this.OnCloseButton);
		this.declineButton.SetInputDelegate(this.OnDeclineButton);

	}

	public void SetDelegates(Action<string> onSelect, Action onDecline, Action onClose)
	{
		Debug.Log ("1");
		this.DeclineButtonDelegate = onDecline;
		this.CloseButtonDelegate = onClose;
		this.SelectButtonDelegate = onSelect;
	}

	private void OnCloseButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if (this.CloseButtonDelegate != null)
				this.CloseButtonDelegate ();
		}
	}

	private void OnDeclineButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if (this.DeclineButtonDelegate != null)
				this.DeclineButtonDelegate ();
		}
	}

	private void OnSelectButton(ref POINTER_INFO ptr)
	{
		// Each row carries its payment id in the button's data field, which
		// SimpleSelectCPView.SetVenderData sets.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && this.SelectButtonDelegate != null) {
			var button = ptr.targetObj.gameObject.GetComponent<AutoSpriteControlBase>();
			string data = (string)button.data;
			Debug.Log("paymentId:"+ data);
			this.SelectButtonDelegate(data);
		}
	}
		


	private void OnEnable()
	{
		if (this.scrollList != null) {
			// Rows are built only while the scroll list is empty, so reopening the dialog reuses
			// the existing rows instead of adding them again.
			if (null != getInfoMyCardBilling && this.scrollList.Count <= 0 && getInfoMyCardBilling.Count > 0) {
				Debug.Log("MyCardSelectCPDialogView_cp_IN:"+getInfoMyCardBilling.Count);
				foreach(string i_billing in getInfoMyCardBilling){
					GameObject go = Instantiate(this.cpItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;

					var itemview = go.GetComponent<SimpleSelectCPView>();
					itemview.SetVenderData(i_billing);
					this.scrollList.AddItem(go.GetComponent<UIListItemContainer>());
					itemview.SelectButton.SetInputDelegate(this.OnSelectButton);
				}
			}
		}
		Debug.Log("MyCardSelectCPDialogView_cp_OUT:"+ getInfoMyCardBilling.Count);
	}
}
