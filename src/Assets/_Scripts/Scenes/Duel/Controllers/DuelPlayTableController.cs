/*
 * Opens the duel tournament table in the web view when the scene starts. The URL is built from the
 * HTML base URL, the league or normal path and the user's TssID, and any reported error spawns the
 * reload prefab.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.Infrastructure;

public class DuelPlayTableController : EventDrivenBehavior
{
    [SerializeField]
    GameObject reloadPrefab;

    #region Lifecycle

    void Start()
    {
        GameModel.Current.Errored += ErrorResponsed;
        AddDisposable(GameModel.Current, x => x.Errored -= ErrorResponsed);

        bool? showLeagueDuel = GameModel.Current.HtmlData.ShowLeagueDuel;
        string baseLink = showLeagueDuel != null && showLeagueDuel == true ? "/pvp_league" : "/pvp";
        GameModel.Current.WebViewController.Close();
        var url = GameModel.Current.HtmlBaseURL + baseLink
          + "/tournament.php?TSSID=" + GameModel.Current.User.TssID;

        GameModel.Current.WebViewController.Open(url);
    }

    void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }

    #endregion
}
