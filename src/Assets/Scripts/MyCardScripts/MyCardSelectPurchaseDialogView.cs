/*
 * Shows the product list for the purchase dialog, filtered by window type. OnEnable makes a prefab
 * row for each CpProductMaster whose ProductId starts with "b" in billing mode or "w" in wallet
 * mode. Each row's button posts "productId|price" to SelectButtonDelegate; close and decline taps
 * go to delegates set by SetDelegates. SetWindowType must run before activation, as the
 * controller's Show does, so that the message and the filter match the mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

public class MyCardSelectPurchaseDialogView : MonoBehaviour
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

	private bool _windowType;

	public List<CpProductMaster> CpProductMaster = new List<CpProductMaster>();
	public List<string> chargeCpMyCard = new List<string>();

	private void Awake()
	{
		this._windowType = false;
	}

	private void Start()
	{
		Terms terms = TermDefinition.Instance;
		this.declineButton.Text = TermDefinition.Instance.Back;
		this.InitializeButtonDelegates();

		// Start hides the dialog, so each later Show triggers OnEnable.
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

	/// <summary>
	/// Sets the mode and the header text together; OnEnable reads _windowType when it builds rows.
	/// </summary>
	public void SetWindowType(bool type)
	{
		this._windowType = type;
		Terms terms = TermDefinition.Instance;
		if (this._windowType == true) {
			this.message.Text = terms.MyCard_Billing_CPItemListMessage;
		} else {
			this.message.Text = terms.MyCard_EWallet_CPItemListMessage;
		}
		Debug.Log ("MyCardSelectPurchaseDialogView_SetWindowType:"+ message.Text);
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
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && this.SelectButtonDelegate != null) {
			var button = ptr.targetObj.gameObject.GetComponent<AutoSpriteControlBase>();
			// The data field holds "productId|price", as set by
			// SimpleSelectPurchaseView.SetCPItem.
			string data = (string)button.data;
			this.SelectButtonDelegate(data);
		}
	}

	private void OnEnable()
	{
		if (this.scrollList != null) {
			// Rows are built only while the list is empty, so they are created once and kept on
			// later activations.
			if(null != CpProductMaster && this.scrollList.Count <= 0 && CpProductMaster.Count > 0)
			{
				Debug.Log("MyCardSelectPurchaseDialogView_cp"+CpProductMaster.Count);
				foreach(CpProductMaster mst in CpProductMaster)
				{
					// Only the first character is compared. For example, ProductId "w300" passes
					// in wallet mode and is skipped in billing mode.
					var temp = mst.ProductId.Substring(0,1);
					var compareChar = "b";

					if (this._windowType == false) {
						compareChar = "w";
					}

					if (temp.CompareTo (compareChar) != 0)
						continue;

					Debug.Log ("ProductId:" + mst.ProductId.ToString ());

					GameObject go = Instantiate(this.cpItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;

					var itemview = go.GetComponent<SimpleSelectPurchaseView>();
					itemview.SetCPItem(mst);
					this.scrollList.AddItem(go.GetComponent<UIListItemContainer>());
					itemview.SelectButton.SetInputDelegate(this.OnSelectButton);
				}
			}
		}
		Debug.Log("MyCardSelectPurchaseDialogView_cp"+CpProductMaster.Count);
	}
}
