/*
 * Opens a full-screen web view on a form page whose query carries the login token and the current
 * world id, then switches to the Title scene once the web view reports it has closed.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

public class StopAccountExplanationController : FennoRo.Infrastructure.EventDrivenBehavior
{
	
	void Start ()
	{
		//MessageReceivedにフックします
		GameModel.Current.HookController.MessageReceived += HookReceived;
		//画面切り替え時に元に戻すように設定しておきます。
		AddDisposable(GameModel.Current.HookController, (x => x.MessageReceived -= HookReceived));

		// Runs before HtmlBaseURL is read below, so the page URL is built from the reset base.
		GameModel.Current.ResetHtmlAndAPIBaseURL();
		//WebBoard表示
		GameModel.Current.WebViewController.OpenFullScreen(
			GameModel.Current.HtmlBaseURL +
			"/form/explanation_form.php?t=" + GameModel.Current.LoginInfo.LoginToken+"&s="+GameModel.Current.World.WorldId,
		    TermDefinition.Instance.BackToGameMessage);
	}

	
	private void HookReceived (string _HookMethodName, string _value)
	{
		//WebViewの表示が終わったら呼ばれます
		if (_HookMethodName == "WebViewClose") {
			GameModel.Current.SceneChanger.Change("Title");
		}
	}
}
