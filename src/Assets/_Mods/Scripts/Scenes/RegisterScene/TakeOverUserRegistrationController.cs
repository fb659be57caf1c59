/*
 * Registers the player in the take-over world, bringing the cards chosen earlier. Start fills one
 * shared view model from the current game model and hands it to both the name entry view and the
 * location view. It wires their back and forward callbacks to the panel manager, then brings in
 * the name entry panel. The name view runs Register as a task: a server call wrapped by the
 * loading indicator, ending either in an error dialog or in the view's finish step.
 */
using System.Collections;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.Models;
using FennoRo.Constant;

// 引き継ぎ先ワールドへの登録(選んだカードを持って)
public class TakeOverUserRegistrationController : MonoBehaviour
{
	[SerializeField]
	private GoddessSpeechView		goddessSpeech;
	[SerializeField]
	private UserNameEntryView		userNameEntryView;
	[SerializeField]
    private LocationSelectView      locationSelectView;

    private UIPanelManager panelManager;

    public WorldSelectionViewModel ViewModel = new WorldSelectionViewModel();

	void Awake()
	{
		// Start uses this manager, so it must be found here; it needs a scene object named
		// UIPanelManager.
		panelManager = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
	}

    void Start()
    {
        var takeOver = GameModel.Current.TakeOver;
        ViewModel.worldId = GameModel.Current.World.WorldId;
        ViewModel.worldName = GameModel.Current.World.WorldName;
        GameModel.Current.SceneChanger.AdjustScreen();
        GameModel.Current.SceneChanger.FadeIn();

        locationSelectView.ViewModel = ViewModel;
        userNameEntryView.ViewModel = ViewModel;
        userNameEntryView.IsTakeOver = true;
        var mainWorld = takeOver.GetTakingOverWorldInfo(takeOver.SelectWorldId);
        // Null when the selected world has no taken-over info, so no name is prefilled.
        userNameEntryView.DefaultUserName = mainWorld != null ? mainWorld.UserName : null;
        // Each call builds a new Task, so every registration attempt runs Register from its start.
        userNameEntryView.RegisterTaskGenerator = () => new Task(Register);

        locationSelectView.MoveBack = MoveBack;
        locationSelectView.MoveForward = MoveBack;
        userNameEntryView.MoveBack = MoveBack;
        userNameEntryView.MoveForward = MoveForward;
        ViewModel.directionName = TermDefinition.Instance.RandomDirection;
        ViewModel.directionId = 0;

		panelManager.BringIn(userNameEntryView.GetComponent<UIPanel>());
        userNameEntryView.Initialize();
	}

    private void MoveForward()
    {
        // 名前入力画面に戻った時、入力した名前が本ワールドの名前に戻らないように
        userNameEntryView.DefaultUserName = ViewModel.userName;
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
        GameModel.Current.IndicatorController.BeginIndicator();
        var deviceName = Solleren.NativeCodes.SystemBinding.GetDeviceName();
        bool hasError = false;
        // The OnComplete callback sets hasError only when the finished task carries an Error.
        yield return game.StartTask(game.TakeOverRegisterUser(
            ViewModel.userName, ViewModel.worldId, game.TakeOver.SelectWorldId, ViewModel.directionId, deviceName, game.TakeOver.SubWorldCards)
            .OnComplete(t => hasError = t.Error != null), Constants.UserRegistTimeOutTime);
        // Runs on both paths, so the indicator is gone before the dialog or the finish step.
        GameModel.Current.IndicatorController.EndIndicator();
        if (hasError)
        {
            GameModel.Current.ShowDialog(
                TermDefinition.Instance.FailedRegisterContinuationMessage,
                new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, f =>
                {
                    GameModel.Current.SceneChanger.Change("Title");
                    GameModel.Current.CloseDialog();
                }),
                new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, f =>
                {
                    // Decline only closes the dialog, which leaves the player on this scene.
                    GameModel.Current.CloseDialog();
                }));
            yield break;
        }
        userNameEntryView.FinishRegister();
    }
}
