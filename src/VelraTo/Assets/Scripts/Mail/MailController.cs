/*
 * On Start, wires GameModel's Errored event to instantiate reloadPrefab and registers the
 * unsubscription through AddDisposable. It then opens either the present page or the mail inbox in
 * the web view, and suspends tasks while the page is shown.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;

public class MailController : EventDrivenBehavior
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
			string location = GameModel.Current.HtmlBaseURL;
			// ShowPresent is tested as a boxed bool, so null or any non-bool value falls through
			// to the inbox. It is reset to false, so one request opens the present page only once.
			if(GameModel.Current.HtmlData.ShowPresent is bool && (bool)GameModel.Current.HtmlData.ShowPresent)
			{
				location += "/present/index.php?TSSID=" + user.TssID + "&from_unity=true";
				GameModel.Current.HtmlData.ShowPresent = false;
			}
			else
			{
				location += "/mail/inbox.php?TSSID=" + user.TssID;
			}
			GameModel.Current.WebViewController.Open(location);
			GameModel.Current.SuspendTasks();
		}
    }

    private void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }
}
