/*
 * Opens a ranking page in the shared web view when the scene starts, and spawns a copy of
 * reloadPrefab each time the game model raises Errored. Start pairs that subscription with its
 * removal through AddDisposable, then clears report info and closes any open page before opening
 * the new URL.
 */
using UnityEngine;

using FennoRo.Models;
using FennoRo.Infrastructure;

public class RankingController : EventDrivenBehavior {
	#region Fields
	[SerializeField] GameObject reloadPrefab;
	#endregion

	#region MonoBehaviour
	void Start() {
		GameModel.Current.Errored += ErrorResponsed;
		AddDisposable(GameModel.Current, x => x.Errored -= ErrorResponsed);
		var user = GameModel.Current.User;
		
		user.ClearReportInfo();
		GameModel.Current.WebViewController.Close();
		var url = GameModel.Current.HtmlBaseURL;
		// Only null versus non-null matters here; the flag's value itself is never read.
		if (GameModel.Current.HtmlData.ShowRankingDuel != null) {
			url += "/ranking/pvp.php?TSSID=" + user.TssID;
		}
		else {
			url += "/ranking/index.php?TSSID=" + user.TssID;
		}
		// Clearing the flag right after reading it makes it a one-shot request: the next entry
		// opens index.php unless something sets ShowRankingDuel again.
		GameModel.Current.HtmlData.ShowRankingDuel = null;
		GameModel.Current.WebViewController.Open(url);
	}
	#endregion

	#region privates
	void ErrorResponsed() {
		Instantiate(reloadPrefab);
	}
	#endregion
}
