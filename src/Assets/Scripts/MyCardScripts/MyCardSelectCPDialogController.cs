/*
 * Runs the first step of a purchase flow. A tapped row's id goes to GetInfoMyCardBillingAsync, and
 * the first row of the JSON reply (service id, product name, price) is handed to the purchase
 * dialog controller. That dialog is then shown and this one hidden. A busy indicator surrounds the
 * request; on error the indicator ends and this dialog stays open.
 */
using UnityEngine;
using FennoRo.Models;
using Solleren.IteratorTasks;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using FennoRo.Infrastructure;
using LitJson.Solleren;
using System.Collections.Generic;

public class MyCardSelectCPDialogController : MonoBehaviour
{
	[SerializeField]
	private MyCardSelectCPDialogView view;

	[SerializeField]
	private MyCardSelectPurchaseDialogController nextController;

	private void Start()
	{
		if (this.view == null) {
			Debug.Log (view==null);
			this.view = this.gameObject.GetComponentInChildren<MyCardSelectCPDialogView> ();
		}
		Debug.Log (view==null);
		// Runs in Start, so by then the view must be assigned or findable among the children.
		this.view.SetDelegates (OnScrollButton, OnDecline, OnClose);
	}

	public void SetCpProductMaster(List<CpProductMaster> master)
	{
		this.view.CpProductMaster = master;
	}

	public void SetInfoMyCardBilling(List<string> cp_list)
	{
		this.view.getInfoMyCardBilling = cp_list;
	}

	public void Show()
	{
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
		
	private void OnScrollButton(string paymentId)
	{
		GameModel.Current.IndicatorController.BeginIndicator();

		var apimethod = "ProductQueryForPrice";
		var paymenttype= paymentId;

			 GameModel.Current.StartTask(GameModel.Current.Api.GetInfoMyCardBillingAsync(apimethod,paymenttype)
				.OnComplete((Task<GetInfoMyCardBillingResponse> t) => {
								GameModel.Current.IndicatorController.EndIndicator();
								if (t.Error  == null) {
									JsonData json = JsonMapper.ToObject(t.Result.Result);
									string serviceId = json["Table"][0]["StoreProductServiceId"].ToString();
									string itemName = json["Table"][0]["GameProductName"].ToString();
									string price = json["Table"][0]["Price"].ToString();

									// The details are passed before Show so the next dialog
									// already has them when it opens.
									nextController.SetItemInfoMyCard(serviceId, itemName, price);

									Hide();
									nextController.Show();
								}
			}));

	}
}
