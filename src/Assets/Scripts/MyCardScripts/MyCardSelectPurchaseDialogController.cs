/*
 * Runs the second step of the purchase flow: it lists products, starts a charge on tap and reports
 * the result that arrives through the hook channel. The previous step calls SetItemInfoMyCard with
 * service id, name and price before Show. WindowType chooses ChargeCpMyCardBillingAsync when true
 * (this path uses that service id) or ChargeCpMyCardWalletAsync when false. A successful reply
 * opens a web view and a notice panel. The later "MyCardResult" hook closes both and shows a
 * dialog comparing the saved CP/KP with the new values.
 */
using System;
using UnityEngine;
using FennoRo.Models;
using Solleren.IteratorTasks;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using FennoRo.Infrastructure;
using System.Collections.Generic;


public class MyCardSelectPurchaseDialogController : EventDrivenBehavior
{
	private bool _windowType = false;
	/// <summary>
	/// Set while a result dialog is open, so repeated hook messages are ignored until that dialog
	/// is closed.
	/// </summary>
	private bool _windowCheck = false;
	private string _serviceId = null;
	private string _cpName = null;
	private string _price = null;
	/// <summary>
	/// Point values captured before a charge; the result dialog shows them as the "before" figures
	/// and replaces them once closed.
	/// </summary>
	private UserPoint _beforePoint = null;

	[SerializeField]
	private MyCardSelectPurchaseDialogView view;

	[SerializeField]
	private UIPanel noticePanel;

	private void Start()
	{
		if (this.view == null) {
			Debug.Log (view==null);
			this.view = this.gameObject.GetComponentInChildren<MyCardSelectPurchaseDialogView> ();
		}
		Debug.Log (view==null);

		this.view.SetDelegates(OnScrollButton, OnDecline, OnClose);
		this.noticePanel.Dismiss();
		_beforePoint = new UserPoint (GameModel.Current.User.UserPoint.Sp, GameModel.Current.User.UserPoint.Cp,
			GameModel.Current.User.UserPoint.Kp);

		GameModel.Current.HookController.MessageReceived += this.HookReceived;
		// The removal lambda is registered so the handler is detached from the shared
		// HookController together with this behaviour's other disposables.
		this.AddDisposable(GameModel.Current.HookController, x=>x.MessageReceived -= this.HookReceived);
	}

	public void SetCpProductMaster(List<CpProductMaster> master)
	{
		this.view.CpProductMaster = master;
	}

	public void SetItemInfoMyCard(List<string> item_list)
	{
		this.view.chargeCpMyCard = item_list;
	}

	public void SetItemInfoMyCard(string service_id, string cp_name, string price)
	{
		_serviceId = service_id;
		_cpName = cp_name;
		_price = price;
	}

	public void Show()
	{
		this.view.SetWindowType(_windowType);
		this.view.gameObject.SetActiveRecursively (true);
	}

	public void Hide()
	{
		this.view.gameObject.SetActiveRecursively (false);
	}

	private void OnDecline()
	{
		this.Hide();
	}

	private void OnClose()
	{
		this.Hide();
	}

	private void OnScrollButton(string item_list)
	{
		GameModel.Current.IndicatorController.BeginIndicator();


		_beforePoint.Cp = GameModel.Current.User.UserPoint.Cp;
		_beforePoint.Kp = GameModel.Current.User.UserPoint.Kp;
		int user_id = GameModel.Current.User.SimpleUser.UserId;
		string worldId = GameModel.Current.GetWorldId();

		// Row data is "productId|price" from SimpleSelectPurchaseView.SetCPItem. For example,
		// "b100|150" gives item_name "b100" and _price "150", and this price replaces the one set
		// earlier.
		string[] item_box= item_list.Split('|');
		string item_name = item_box[0];
		_price = item_box[1];

		Debug.Log ("item_box[0]:" + item_name);
		Debug.Log ("item_box[1]:" + _price);

		// The billing path sends the user id as a string plus the service id from the previous
		// step; the wallet path sends the int id and no price.
		if (_windowType == true) {
			string ws_userId = string.Empty + user_id;
			GameModel.Current.StartTask(GameModel.Current.Api.ChargeCpMyCardBillingAsync(ws_userId, worldId, _serviceId, _price, item_name)
				.OnComplete((Task<ChargeCpMyCardBillingResponse> t) => {
					GameModel.Current.IndicatorController.EndIndicator();
					if (t.Error  == null) {
						string authCode = t.Result.AuthCode;
						string url = "http://test.mycard520.com.tw/MyCardBilling/?AuthCode=" + authCode;
						this.Hide();
						this.noticePanel.BringIn();
						GameModel.Current.WebViewController.Close();
						GameModel.Current.WebViewController.Open(url);
					}
				}));
		} else {
			GameModel.Current.StartTask(GameModel.Current.Api.ChargeCpMyCardWalletAsync(user_id, worldId, item_name)
				.OnComplete((Task<ChargeCpMyCardWalletResponse> t) => {
					GameModel.Current.IndicatorController.EndIndicator();
					if (t.Error  == null) {
						int status = t.Result.Status;
						string authCode = t.Result.AuthCode;
						string url= t.Result.MycardLoginUrl;
						// Only status 1 opens the web view; any other status just ends the
						// indicator.
						if (status == 1) {
							this.Hide();
							this.noticePanel.BringIn();
							GameModel.Current.WebViewController.Close();
							GameModel.Current.WebViewController.Open(url);
						}
					}
				}));
		}

	}

	public bool WindowType {
		get {
			return _windowType;
		}
		set {
			_windowType = value;
		}
	}

	private void HookReceived(string _HookMethodName, string _value)
	{
		if (_HookMethodName == "MyCardResult"){
			if (_windowCheck == true) return;
			GameModel.Current.WebViewController.Close();
			this.noticePanel.Dismiss();

			// Expects "success|message|cp|kp", for example "1|ok|500|20". It needs all four
			// fields, and the last two go through int.Parse.
			string[] results = _value.Split('|');
			string isSuccess = null;
			if (results [0] != null) {
				isSuccess = results [0];
			}

			string message = null;
			if (results [1] != null) {
				message = results [1];
			}

			var value_after_cp = 0;
			if (results [2] != null) {
				value_after_cp= int.Parse(results[2]);
			}

			var value_after_kp = 0;
			if (results [3] != null) {
				value_after_kp = int.Parse(results[3]);
			}
			_windowCheck = true;
			if (isSuccess == "1") {
				var text = "\n\n" + _beforePoint.Cp + TermDefinition.Instance.CP +
					" => " + value_after_cp + TermDefinition.Instance.CP;
				// The KP line is added only when KP rose, for example from 20 before to 25 after.
				if (value_after_kp > _beforePoint.Kp) {
					text += "\n" + _beforePoint.Kp + TermDefinition.Instance.KP +
						" => " + value_after_kp + TermDefinition.Instance.KP;
				}
				GameModel.Current.ShowDialog(TermDefinition.Instance.ChargeCPComplete + text,
					new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Close, f => {
						GameModel.Current.CloseDialog ();
						_windowCheck = false;

						_beforePoint.Cp = value_after_cp;
						_beforePoint.Kp = value_after_kp;
							
					}),null);
			} else {
				GameModel.Current.ShowDialog(message,
					new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Close, f => {
						GameModel.Current.CloseDialog ();
						_windowCheck = false;
					}),null);
			}
				
		}
	}
}
