/*
 * Opens the duel history web page when the scene starts: the detail page for a stored duel id,
 * otherwise the list page. Any reported error spawns the reload prefab, and the unsubscription is
 * registered through AddDisposable.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.Infrastructure;

public class DuelHistoryController : EventDrivenBehavior
{
    [SerializeField]
    GameObject reloadPrefab;

    #region Lifecycle

    void Start()
    {
        GameModel.Current.Errored += ErrorResponsed;
        AddDisposable(GameModel.Current, x => x.Errored -= ErrorResponsed);

        GameModel.Current.WebViewController.Close();

        string openPageString = string.Empty;
        string nextParameters = null;
        int? duelId = GameModel.Current.HtmlData.DuelId;
        bool? showLeagueDuel = GameModel.Current.HtmlData.ShowLeagueDuel;
        // Only an explicit true selects the league path; null and false both fall back to "/pvp".
        string baseLink = showLeagueDuel != null && showLeagueDuel == true ? "/pvp_league" : "/pvp";

        if (duelId != null)
        {
            openPageString = baseLink + "/detail";
            nextParameters = "&id=" + duelId + "&from_unity=true";
        }
        else
        {
            openPageString = baseLink + "/list";
        }

        GameModel.Current.OpenPage(openPageString, nextParameters);
    }
    
    void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }

    #endregion
}
