/*
 * Opens the report list in the shared web view when the scene starts, and spawns a copy of
 * reloadPrefab each time the game model raises Errored.
 */
using UnityEngine;

using FennoRo.Models;
using FennoRo.Infrastructure;
using FennoRo.RPC;

public class ReportController : EventDrivenBehavior {
	#region Fields
	[SerializeField] GameObject reloadPrefab;
	#endregion

	#region MonoBehaviour
	void Start() {
		GameModel.Current.Errored += ErrorResponsed;
		AddDisposable(GameModel.Current, x => x.Errored -= ErrorResponsed);

		GameModel.Current.User.ClearReportInfo();
		GameModel.Current.WebViewController.Close();

		// The page is always list.php; only HtmlBaseURL and the user's TssID vary.
		var url = GameModel.Current.HtmlBaseURL + "/report/list.php?TSSID=" + GameModel.Current.User.TssID;
		GameModel.Current.WebViewController.Open(url);
	}
	#endregion

	#region privates
	void ErrorResponsed() {
		Instantiate(reloadPrefab);
	}
	#endregion
}
