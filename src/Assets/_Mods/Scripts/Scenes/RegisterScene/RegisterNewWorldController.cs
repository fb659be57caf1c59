/*
 * Runs the new-player registration flow. Start copies the current world into one
 * WorldSelectionViewModel and hands that same instance to the location and name views, which fill
 * in the player's choices. It then wires their navigation callbacks to the panel manager. The
 * intro speech leads to the name entry panel. The name view later runs Register through the task
 * generator set here. Register sends the collected data to the server with a timeout and either
 * offers a return to the title screen on failure or tells the name view to finish.
 */
using System.Collections;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.Models;
using FennoRo.Constant;

public class RegisterNewWorldController : MonoBehaviour
{
	[SerializeField]
	private GoddessSpeechView		goddessSpeech;
	[SerializeField]
	private UserNameEntryView		userNameEntryView;
	[SerializeField]
    private LocationSelectView      locationSelectView;

    private UIPanelManager panelManager;

    /// <summary>
    /// Shared by every panel, so all of them read and write a single set of choices.
    /// </summary>
    public WorldSelectionViewModel ViewModel = new WorldSelectionViewModel();
	
	void Awake()
	{
		panelManager = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
	}

    // Use this for initialization
    void Start()
    {
        GameModel.Current.KpiDriver.LogEvent("RegisterStart");
        ViewModel.worldId = GameModel.Current.World.WorldId;
        ViewModel.worldName = GameModel.Current.World.WorldName;
        ViewModel.CanInvite = GameModel.Current.World.CanInvite;
        GameModel.Current.SceneChanger.AdjustScreen();
        GameModel.Current.SceneChanger.FadeIn();

        locationSelectView.ViewModel = ViewModel;
        userNameEntryView.ViewModel = ViewModel;
        // Returns a new Task on each call, so registration can be attempted again after a failure.
        userNameEntryView.RegisterTaskGenerator = ()=> new Task(Register);

        goddessSpeech.Call(TermDefinition.Instance.DialogRegisterNewGameIntro, GotoUserNameEntry);
        locationSelectView.MoveBack = MoveBack;
        locationSelectView.MoveForward = MoveBack;
        userNameEntryView.MoveBack = MoveBack;
        userNameEntryView.MoveForward = MoveForward;
        // Defaults to the random direction, id 0 being DirectionID.RandomDirection, for when no
        // location is chosen.
        ViewModel.directionName = TermDefinition.Instance.RandomDirection;
        ViewModel.directionId = 0;
	}
	
	#region MoveForward
	private void GotoUserNameEntry()
	{
		GameModel.Current.Fader.FadeIn();
		panelManager.BringIn(userNameEntryView.GetComponent<UIPanel>());
        // Initialize is called after the panel is brought in, each time the speech ends.
        userNameEntryView.Initialize();
    }
	#endregion

	#region MoveBack
	/// <summary>
	/// Tap handler that leaves registration for the title scene.
	/// </summary>
	private void GotoSceneStart(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			GameModel.Current.SceneChanger.Change("Title");
		}
	}
	#endregion

    private void MoveForward()
    {
        panelManager.MoveForward();
        GameModel.Current.Fader.FadeIn();
    }
    private void MoveBack()
    {
        panelManager.MoveBack();
        GameModel.Current.Fader.FadeIn();
    }

    private IEnumerator Register()
    {
        var game = GameModel.Current;

        // Overwrites any card picked earlier with the first starter card's number before sending.
        ViewModel.cardNumber = int.Parse(TermDefinition.Instance.InitialFirstCardNumber);
        GameModel.Current.IndicatorController.BeginIndicator();
        var deviceName = Solleren.NativeCodes.SystemBinding.GetDeviceName();
        bool hasError = false;
        // Waits for the registration call, bounded by the registration timeout. hasError is set
        // only from the task's completion callback.
        yield return game.StartTask(game.RegisterUser(
            ViewModel.userName, ViewModel.cardNumber, ViewModel.worldId, ViewModel.directionId, deviceName, ViewModel.InvitationCode)
		 .OnComplete(t => hasError = t.Error != null), Constants.UserRegistTimeOutTime)
            ;
        GameModel.Current.IndicatorController.EndIndicator();
        if (hasError)
        {
            // Accept returns to the title scene, while Decline closes the dialog and leaves the
            // player on the name panel to try again.
            GameModel.Current.ShowDialog(
                TermDefinition.Instance.FailedRegisterContinuationMessage,
                new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, f =>
                {
                    GameModel.Current.SceneChanger.Change("Title");
                    GameModel.Current.CloseDialog();
                }),
                new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, f =>
                {
                    GameModel.Current.CloseDialog();
                }));
            yield break;
        }
        GameModel.Current.KpiDriver.TargetComplete(KpiAction.RegistUser);
        GameModel.Current.KpiDriver.ActionComplete(KpiAction.RegistUser);
        GameModel.Current.KpiDriver.LogEvent("RegisterEnd");
        
        // Only reached on success; it starts the closing speech and scene change.
        userNameEntryView.FinishRegister();
    }
}
