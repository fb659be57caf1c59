/*
 * On Start, wires errors to instantiate reloadPrefab and opens the territory status page through
 * GameModel.OpenPage. The page gets "&v=" plus the village id when
 * HtmlData.VillageIdByManageTerritory has a value; for example, 12 gives "&v=12", and no value
 * passes null.
 */
using FennoRo.Models;
using UnityEngine;
using FennoRo.Infrastructure;

public class ManageTerritoryController : EventDrivenBehavior {

    [SerializeField]
    GameObject reloadPrefab;

    void Start(){
		GameModel.Current.Errored += this.ErrorResponsed;
		this.AddDisposable(GameModel.Current, x => x.Errored -= this.ErrorResponsed);

        int? villageId = GameModel.Current.HtmlData.VillageIdByManageTerritory;
        string param = (villageId != null ? "&v=" + villageId : null);
        GameModel.Current.OpenPage("/manage/territory_status", param);
	}

	private void ErrorResponsed() 
	{
        Instantiate(reloadPrefab);
    }
}
