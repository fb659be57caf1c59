/*
 * Opens the present box web page. Start hooks the game model's Errored event so that a failure
 * shows a reload dialog, and closes any open web view. It then builds the page URL from the
 * default HTML base plus the user ID and hash.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.Infrastructure;
using Solleren.IteratorTasks;


public class WorldPresentBoxController : EventDrivenBehavior
{
	[SerializeField] private GameObject reloadPrefab;
	
	// Use this for initialization
	void Start () {
		//ExceptionHandlerを登録
		GameModel.Current.Errored += ErrorResponsed;
		//メソッドの登録解除のため
		this.AddDisposable(GameModel.Current, x => x.Errored -= ErrorResponsed);
		//遷移前に念のため、webview閉じる
		GameModel.Current.WebViewController.Close();
		//HTML DOMAINの原本
		string saveHtmlDomain = GameModel.Current.HtmlBaseURL;
		GameModel.Current.ResetHtmlAndAPIBaseURL();
		MobageModel mobageModel = GameModel.Current.Mobage;
		string universal_web_page_url = GameModel.Current.HtmlBaseURL 
			+ "/present/world_index.php?mobage_user_id=" + mobageModel.MobageUserID 
			+ "&user_id_hash=" + mobageModel.GetUserHash();
		// Restores the saved base so that the reset only affects this one URL.
		GameModel.Current.HtmlBaseURL = saveHtmlDomain;
		GameModel.Current.WebViewController.Open(universal_web_page_url);
	}
	
	private void ErrorResponsed()
	{
		//リロード用のダイアログを表示
		Instantiate(reloadPrefab);
	}
}
