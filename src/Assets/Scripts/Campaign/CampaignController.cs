/*
 * Campaign screen that fades in, shows a loading indicator and opens the login news page, then
 * hides the indicator when the web view reports that loading finished or failed. Handlers on the
 * hook controller and game model are registered through AddDisposable so they are detached later.
 * A model error spawns the reload dialog prefab, and pressing close changes to the City scene.
 */
using UnityEngine;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.Constant;

public class CampaignController : EventDrivenBehavior
{
	private void Start()
	{
		GameModel.Current.SceneChanger.AdjustScreen();
		GameModel.Current.SceneChanger.FadeIn();

		GameModel.Current.HookController.MessageReceived += OnMessageReceived;
		AddDisposable(GameModel.Current.HookController, x =>
        {
            x.MessageReceived -= OnMessageReceived;
		});

		GameModel.Current.IndicatorController.BeginIndicator();

		this.closeButton.Text = TermDefinition.Instance.Close;
		this.closeButton.SetInputDelegate(OnCloseButton);

		//イベントの発火を監視
		GameModel.Current.Errored += ErrorResponsed;
		AddDisposable(GameModel.Current, x =>
        {
            x.Errored -= ErrorResponsed;
		});

		GameModel.Current.OpenPage("/login_news/index");
	}

	private void OnMessageReceived(string _HookMethodName, string _value)
	{
		if(_HookMethodName == "WebViewLoadFinished" || _HookMethodName == "WebViewLoadError")
		{
			GameModel.Current.IndicatorController.EndIndicator();
		}
	}

	private void OnCloseButton(ref POINTER_INFO ptr)
    {
    	if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			GameModel.Current.SceneChanger.Change("City");
		}
    }

	//APIレスポンスのエラー時にリロード用ダイアログを展開
	private void ErrorResponsed()
	{
		Instantiate(this.reloadPrefab);
	}

	[SerializeField]
	private GameObject reloadPrefab;

	[SerializeField]
	private UIButton closeButton;
}
