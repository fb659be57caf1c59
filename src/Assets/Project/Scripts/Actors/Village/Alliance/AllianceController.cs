/*
 * On start, opens the alliance web page for the current user in the web view and suspends game
 * tasks. The selected alliance id is added when one is set, so an id of 12 appends "&id=12". While
 * the component lives, each game error spawns the reload prefab; the handler is removed on
 * dispose.
 */
using FennoRo.Models;
using FennoRo.Infrastructure;
using Solleren.IteratorTasks;
using UnityEngine;

public class AllianceController : EventDrivenBehavior
{
    [SerializeField]
    GameObject reloadPrefab;

    void Start()
    {
        GameModel.Current.Errored += this.ErrorResponsed;

        this.AddDisposable(GameModel.Current, (x) => x.Errored -= this.ErrorResponsed);
		UserModel user = GameModel.Current.User;
		GameModel.Current.WebViewController.Close();
        
		string paramater = string.Empty;
		if(GameModel.Current.HtmlData.SelectAllianceId != null)
		{
			paramater = "&id=" + GameModel.Current.HtmlData.SelectAllianceId;
		}
        string url = GameModel.Current.HtmlBaseURL + "/alliance/index.php?TSSID=" + user.TssID + paramater;

        GameModel.Current.WebViewController.Open(url);
        GameModel.Current.SuspendTasks();
    }

    void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }
}
