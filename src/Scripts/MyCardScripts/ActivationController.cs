/*
 * Runs the activation screen. Start sets the texts and enables the activate button only when
 * LoginInfo.IsActivated is false; tapping it opens the platform select panel. Completion arrives
 * as a "ReceivedActivation" hook message, and a true value marks the login activated, disables the
 * button and shows a success dialog. The back button leaves the scene and, when activated, posts
 * the stored login token and passes the reply to AndroidWebViewWrapper.
 */
using UnityEngine;
using FennoRo.Models;
using Solleren.IteratorTasks;
using FennoRo.Models.Tasks;
using FennoRo.Infrastructure;
using System.Collections;

public class ActivationController : EventDrivenBehavior
{
	[SerializeField]
	private SpriteText message;

	[SerializeField]
	private SpriteText submessage;

	[SerializeField]
	private UIButton backButton;

	[SerializeField]
	private UIButton activateButton;

	[SerializeField]
	private UIPanel platformSelectPanel;


	private string foid;

	private void Start()
	{
		GameModel.Current.SceneChanger.FadeIn();

		this.activateButton.SetInputDelegate(this.ActivateButtonDelegate);
		this.backButton.SetInputDelegate(this.BackButtonDelegate);

		if (GameModel.Current.LoginInfo.IsActivated == true) {
			this.message.Text = "[#FF3C3C]" + TermDefinition.Instance.AlreadyActivated;
			this.submessage.Text = string.Empty;
			// The button is disabled when already activated, so activation cannot be started
			// again.
			this.activateButton.controlIsEnabled = false;
		} else {
			this.message.Text = "[#24162A]" + TermDefinition.Instance.ActivationMessage;
			this.submessage.Text = "[#24162A]" + TermDefinition.Instance.ActivationSubMessage;
			this.activateButton.controlIsEnabled = true;
		}

		this.backButton.Text = TermDefinition.Instance.Back;
		this.activateButton.Text = TermDefinition.Instance.DoActivation;

		GameModel.Current.HookController.MessageReceived += this.OnMessageReceived;
		this.AddDisposable(GameModel.Current.HookController, x => x.MessageReceived -= this.OnMessageReceived);

		// The panel's messages are set once here, ready for when the activate button brings the
		// panel in.
		this.platformSelectPanel.GetComponent<PlatformMenuController>().SetBackButtonMessage(TermDefinition.Instance.BackToGameMessage);
		this.platformSelectPanel.GetComponent<PlatformMenuController>().SetHeaderMessage (TermDefinition.Instance.SettingAccountMessage);
		this.platformSelectPanel.GetComponent<PlatformMenuController>().SetSubMessage (TermDefinition.Instance.SettingAccountSubMessage);

	}

	private void OnMessageReceived(string _HookMethodName, string _value)
	{
		if(_HookMethodName == "ReceivedActivation")
		{
			// Only a non-empty value that parses as true counts; "false" leaves the screen
			// unchanged, and text that bool.Parse cannot read throws.
			if (string.IsNullOrEmpty (_value) != true && bool.Parse(_value)) {
				GameModel.Current.KpiDriver.LogEvent("oAuthEnd");

				GameModel.Current.LoginInfo.IsActivated = true;
				this.activateButton.controlIsEnabled = false;

				message.Text = "[#FF3C3C]" + TermDefinition.Instance.AlreadyActivated;
				this.submessage.Text = string.Empty;
				this.SuccessPopup();
			}
		}
	}

	private void ErrorPopup()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.ActivationFailed, new CommonDialogWindow.ButtonStruct(
			TermDefinition.Instance.Close,
			f => {
				GameModel.Current.CloseDialog();
			}), null);
	}

	private void SuccessPopup()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.ActivationSuccess, new CommonDialogWindow.ButtonStruct(
			TermDefinition.Instance.Close,
			f => {
				GameModel.Current.CloseDialog();
			}), null);
	}

	private void ActivateButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			GameModel.Current.KpiDriver.LogEvent("oAuthStart");
			this.platformSelectPanel.GetComponent<PlatformMenuController>().SetIsClearCache(true);
			this.platformSelectPanel.BringIn();
		}
	}

	private void BackButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			GameModel.Current.SceneChanger.Back();

			// The post starts after SceneChanger.Back. The coroutine belongs to this behaviour and
			// stops if the behaviour is destroyed or deactivated.
			if(GameModel.Current.LoginInfo.IsActivated){
				var token = new AndroidLoginTokenReader() ;
				foid = token.Read();

				WWWForm form = new WWWForm();
				form.AddField("login_token", foid);

				WWW w = new WWW("http://game-world.example/api/google/login.php", form);
				StartCoroutine(tokens(w));
			}
		}
	}
	/// <summary>
	/// Waits for the request, then forwards any reply other than the literal "failed" to
	/// ConnectToApi and logs it otherwise.
	/// </summary>
	IEnumerator tokens(WWW ww){
		yield return ww; 	
		if (ww.text != "failed") {
				AndroidWebViewWrapper.ConnectToApi(ww.text);
		}else{
				AndroidWebViewWrapper.LogD("WorldSelect", "Else condition: " + ww.text);
		}
	}
}
