/*
 * Opens the unit status page with optional village and tab parameters, and spawns the reload
 * prefab on every game model error.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.Infrastructure;

public class UnitManagerController : EventDrivenBehavior
{
	[SerializeField]
	private GameObject reloadPrefab;
	void Start()
	{
		GameModel.Current.Errored += ErrorResponsed;
		this.AddDisposable(GameModel.Current, x => x.Errored -= ErrorResponsed);
		string param = GameModel.Current.HtmlData.VillageIdByUnitManager != null ? "&v=" + GameModel.Current.HtmlData.VillageIdByUnitManager : null;
		param += !string.IsNullOrEmpty(GameModel.Current.HtmlData.TabIdByUnitManager) ? "&t=" + GameModel.Current.HtmlData.TabIdByUnitManager : null;
		// Clearing the stored ids makes them apply to one opening only. With neither id set, the
		// parameter ends up an empty string.
		GameModel.Current.HtmlData.VillageIdByUnitManager = null;
		GameModel.Current.HtmlData.TabIdByUnitManager = null;
		GameModel.Current.OpenPage("/manage/unit_status", param);
	}
	private void ErrorResponsed()
	{
		Instantiate(reloadPrefab);
	}
}
