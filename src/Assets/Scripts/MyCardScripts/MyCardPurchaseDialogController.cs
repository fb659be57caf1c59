/*
 * Entry dialog for MyCard charging. Start sets the message and button labels from TermDefinition
 * and binds both taps. SetCpProductMaster hands the product lists to the follow-up dialogs. Each
 * tap sets WindowType on a purchase dialog and then shows the first dialog of its route.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

/// <summary>
/// マイカード決済の入口: Billing（CPを選んでから商品を選ぶ）か電子ウォレットかを選ぶ
/// </summary>
public class MyCardPurchaseDialogController : MonoBehaviour
{
	[SerializeField]
	private SpriteText message;

	[SerializeField]
	private UIButton billingButton;

	[SerializeField]
	private UIButton eWalletButton;

	// Billing: CP一覧 → 商品一覧（billingPurchaseDialog はその次のダイアログ）
	[SerializeField]
	private MyCardSelectCPDialogController billingDialog;

	[SerializeField]
	private MyCardSelectPurchaseDialogController billingPurchaseDialog;

	[SerializeField]
	private MyCardSelectPurchaseDialogController eWalletDialog;

	private void Start()
	{
		this.message.Text = TermDefinition.Instance.MyCard_ChargeCPDialogMessage;
		this.billingButton.Text = TermDefinition.Instance.MyCard_BillingButton;
		this.eWalletButton.Text = TermDefinition.Instance.MyCard_EWalletButton;
		this.billingButton.SetInputDelegate(this.OnBillingButton);
		this.eWalletButton.SetInputDelegate(this.OnEWalletButton);
	}

	/// <summary>
	/// The billing list holds one string per "b" product: its id, a pipe, its Cp value and the CP
	/// term. For example, id "b1" with Cp 50 becomes "b1|50" followed by that term. The e-wallet
	/// dialog receives the whole list unfiltered.
	/// </summary>
	public void SetCpProductMaster(List<CpProductMaster> master)
	{
		// Billingの商品は "b"、電子ウォレットの商品は "w" で始まる
		this.billingDialog.SetInfoMyCardBilling(master.Where(x => x.ProductId.StartsWith("b"))
			.Select(x => x.ProductId + "|" + x.Cp + TermDefinition.Instance.CP).ToList());
		this.eWalletDialog.SetCpProductMaster(master);
	}

	private void OnBillingButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			// WindowType goes to billingPurchaseDialog, the dialog after the CP list, not to the
			// billingDialog shown next. It is true on this route and false on the e-wallet route.
			this.billingPurchaseDialog.WindowType = true;
			this.billingDialog.Show();
		}
	}

	private void OnEWalletButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			this.eWalletDialog.WindowType = false;
			this.eWalletDialog.Show();
		}
	}
}
