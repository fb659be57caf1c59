/*
 * On Start, subscribes to GameModel's Errored event and registers the unsubscription through
 * AddDisposable; each error instantiates reloadPrefab. It then closes any open web view and
 * reopens it on the gacha page under HtmlBaseURL, with the user's TssID as a query parameter.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;

public class LotController : EventDrivenBehavior
{
    [SerializeField]
    GameObject reloadPrefab;

    void Start()
    {
        GameModel.Current.Errored += this.ErrorResponsed;
        this.AddDisposable(GameModel.Current, x => x.Errored -= this.ErrorResponsed);
        {
			GameModel.Current.WebViewController.Close();
			
			UserModel user = GameModel.Current.User;
			string Url = GameModel.Current.HtmlBaseURL + "/gacha/index.php?TSSID=" + user.TssID;
			GameModel.Current.WebViewController.Open(Url);
		}
    }

    private void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }

}
