/*
 * Collects the player's name and an optional invite code, confirms the choices in a dialog and
 * starts registration. Initialize sets the length limits, keeps the shared view model in step with
 * each text field, localizes the labels and hides the invite controls when the world allows no
 * invites. The next button opens the confirmation dialog. Accepting runs the task from
 * RegisterTaskGenerator, while the select-position button moves forward to the location panel.
 * When this panel is enabled again after that, OnEnable reopens the confirmation dialog directly.
 * FinishRegister ends the flow with a speech and a scene change based on the tutorial state.
 */
using System;
using Solleren.IteratorTasks;
using FennoRo.Models;
using UnityEngine;
using FennoRo.Constant;

public class UserNameEntryView : MonoBehaviour
{
    /// <summary>
    /// Limit used both for the field in normal mode and for the length check before confirming.
    /// </summary>
    private const int MaxRegistedNameCharacters = 12;
    private const int MaxRegistedNameCharactersMobage = 6;

    private const int MaxInviteCodeCharacters = 8;

    /// <summary>
    /// Must be set before GameStart runs, since it is called there without a check.
    /// </summary>
    public System.Func<Task> RegisterTaskGenerator { private get; set; }

    /// <summary>
    /// When set, OnEnable prefills the name field and the view model and shows the take-over
    /// warning.
    /// </summary>
    public string DefaultUserName { get; set; }
    public bool IsTakeOver { get; set; }

    [SerializeField]
    private UITextField nameInputField;
	[SerializeField]
	private UITextField	inviteInputField;
    [SerializeField]
    private UIButton nextButton;
    [SerializeField]
    private UIButton backButton;
    [SerializeField]
    private SpriteText nameInputMessage;
	[SerializeField]
	private SpriteText inviteMessage;
	[SerializeField]
	private SpriteText	inviteNoticeMessage;
	[SerializeField]
	private SpriteText	takeOverWarningMessage;
	[SerializeField]
    private GoddessSpeechView goddessSpeechView;
	[SerializeField]
	private ConversationView	conversationView;
    
    [SerializeField]
    UserRegistrationConfirmDialog userRegistrationConfirmDialog;

    UIScrollList scrollistForDirection;

    private WorldSelectionViewModel viewModel;
    public WorldSelectionViewModel ViewModel
    {
        set {viewModel = value;}
    }

    public System.Action MoveBack;
    public System.Action MoveForward;

    /// <summary>
    /// Localized labels cached by Initialize and used to build the confirmation text.
    /// </summary>
    string OK = string.Empty;
    string NO = string.Empty;
    string confirmWorldLabel = string.Empty;
    string confirmNameLabel = string.Empty;
    string confirmCardLabel = string.Empty;
    string confirmDirectionLabel = string.Empty;
    string confirmMessage = string.Empty;
	string confirmInviteCodeLabel = string.Empty;
	
	void Awake()
	{
	}
    // Use this for initialization
    public void Initialize()
    {
        // Mobage mode allows 6 characters, otherwise 12. The same value is formatted into the
        // prompt text below.
        nameInputField.maxLength = GameModel.Current.MobageMode ? MaxRegistedNameCharactersMobage : MaxRegistedNameCharacters;
		inviteInputField.maxLength	= MaxInviteCodeCharacters;
        nameInputField.SetCommitDelegate(NameCommit);
        // Keeps viewModel.userName equal to the field, and enables the next button only while the
        // name is non-empty.
        nameInputField.AddValueChangedDelegate(t =>
        {
            viewModel.userName = nameInputField.Text;
            nextButton.controlIsEnabled = (nameInputField.text.Length > 0);
        });
		
		inviteInputField.SetCommitDelegate(InviteCommit);
		inviteInputField.AddValueChangedDelegate(t =>
        {
            viewModel.InvitationCode = inviteInputField.Text;
        });

        OK = TermDefinition.Instance.Confirm;
        NO = TermDefinition.Instance.NeedChange;
        confirmWorldLabel = TermDefinition.Instance.World + " : ";
        confirmNameLabel = TermDefinition.Instance.Name + " : ";
        confirmCardLabel = TermDefinition.Instance.ConfirmInitCard + " : ";
        confirmDirectionLabel = TermDefinition.Instance.CastleDirection + " : ";
		confirmInviteCodeLabel	= TermDefinition.Instance.InviteCode + " : ";
        confirmMessage = TermDefinition.Instance.UserRegisterConfirmationMessage;

        nextButton.Text = TermDefinition.Instance.Confirm;
        nextButton.SetInputDelegate(FinalCheck);

        if (backButton != null)
        {
            backButton.Text = TermDefinition.Instance.Back;
            backButton.SetInputDelegate(OnBack);
        }

        if (GameModel.Current.MobageMode)
        {
            // Extra tap check used only in Mobage mode to refresh the next button's enabled state.
            nameInputField.AddInputDelegate(InputNameDelegate);
        }


        nameInputMessage.Text = "[#24162A]" + string.Format(TermDefinition.Instance.PleaseInputUserName, nameInputField.maxLength);
        inviteMessage.Text = "[#24162A]" + TermDefinition.Instance.PleaseInputInviteCode;

        inviteNoticeMessage.Text = "[#675B6B]" + TermDefinition.Instance.InviteCodeNoticeMessage;

        // With invites disabled, the label, notice, background sprite and field are all hidden.
        // ConfirmDetail then sees the field's text unchanged.
        if (!viewModel.CanInvite)
        {
            inviteMessage.Hide(true);
            inviteNoticeMessage.Hide(true);
            var inviteSprite = inviteInputField.GetComponentInChildren<SimpleSprite>();
            if (inviteSprite != null)
            {
                inviteSprite.Hide(true);
            }
            inviteInputField.gameObject.SetActiveRecursively(false);
        }
    }
    
    void OnEnable()
    {
        GameModel.Current.KpiDriver.LogEvent("UserNameEntry");
        // After returning from position selection, the name prompt is skipped because the
        // confirmation dialog opens again at the end of this method.
        if (conversationView != null && !userRegistrationConfirmDialog.IsSelectPosition)
        {
            conversationView.Completed += CompletedMessage;
            conversationView.WindowSize = new Vector2(452.0f, 46.0f);
            conversationView.gameObject.SetActiveRecursively(true);
            conversationView.Modal = true;
            conversationView.SetMessage(TermDefinition.Instance.PleaseTellYourPlayerName);
        }
        if (!string.IsNullOrEmpty(DefaultUserName))
        {
            nameInputField.Text = DefaultUserName;
            viewModel.userName = nameInputField.Text;
            if(takeOverWarningMessage!=null){
				takeOverWarningMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.TakeOverWarningMessage;
			}
        }
        // Rechecked on every enable, since the name may have been prefilled above.
        nextButton.controlIsEnabled = (nameInputField.text.Length > 0);
        if (userRegistrationConfirmDialog.IsSelectPosition)
        {
            ShowUserRegistrationDialog();
        }
    }
		
	private void CompletedMessage(){
		if(conversationView != null){
			conversationView.gameObject.SetActiveRecursively(false);
		}
	}

	private void InputNameDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            nextButton.controlIsEnabled = (nameInputField.text.Length == 0) ? false : true;
        }
    }

    private void OnBack(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (MoveBack != null) MoveBack();
        }
    }
    private void OnForward(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (MoveForward != null) MoveForward();
        }
    }

    private void FinalCheck(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            CallConfirmDialog();
        }
    }

    private void NameCommit(IKeyFocusable field)
    {
        nameInputField.Text = field.Content;
    }

	private void InviteCommit(IKeyFocusable field)
	{
		inviteInputField.Text = field.Content;
	}
	
	/// <summary>
	/// Returns true when the name has 12 characters or fewer. For example, 13 characters gives
	/// false and an empty name gives true.
	/// </summary>
	private bool CheckUserNameLenght(string str)
    {
        int MaxCharacters = MaxRegistedNameCharacters;

        if (str.Length > MaxCharacters)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// An over-long name gets a notice with a single button, and the confirmation dialog is not
    /// shown.
    /// </summary>
    public void CallConfirmDialog()
    {
		if(!CheckUserNameLenght(nameInputField.Text))
        {
			GameModel.Current.ShowDialog(TermDefinition.Instance.RegistedNameLenghtOver,
                new CommonDialogWindow.ButtonStruct(OK, f =>
                {
                    GameModel.Current.CloseDialog();
                }), null);
        }
        else
        {

            ShowUserRegistrationDialog();
        }
    }

    private void ShowUserRegistrationDialog()
    {
        // The second callback runs after the dialog has set IsSelectPosition, which makes OnEnable
        // reopen this dialog on return.
        userRegistrationConfirmDialog.Show(ConfirmDetail(),
            () =>
            {
                GameStart();
                userRegistrationConfirmDialog.Hide();
            },
            () =>
            {
                //位置選択画面へ遷移
                if (MoveForward != null)
                {
                    MoveForward();
                }
                userRegistrationConfirmDialog.Hide();
            });
    }

    private void GameStart()
    {
		// Asks the generator for a new task on every accept, and runs it with the registration
		// timeout.
		GameModel.Current.StartTask(RegisterTaskGenerator(), Constants.UserRegistTimeOutTime);
    }

	/// <summary>
	/// Builds lines of world, direction and name, plus an invite line only when a code was typed,
	/// then a blank line and the confirmation message. For example: "World : A", "Castle : North
	/// East", "Name : Bob", blank line, message.
	/// </summary>
	string ConfirmDetail(){
		var str = string.Empty;
        str += confirmWorldLabel + viewModel.worldName + "\n";
        str += confirmDirectionLabel + viewModel.directionName + "\n";
        str += confirmNameLabel + viewModel.userName + "\n";
        if (inviteInputField.Text != string.Empty)
        {
            str += confirmInviteCodeLabel + inviteInputField.Text + "\n";
        }
        str += "\n" + confirmMessage;
		return str;
	}
	
	/// <summary>
	/// Called by the controller after a successful registration.
	/// </summary>
	public void FinishRegister()
    {
        goddessSpeechView.Call(TermDefinition.Instance.DialogRegisterNewGameEnd, NextScene);
    }

    /// <summary>
    /// Tutorial users go to the Quest scene and all others to City, both through the animation
    /// screen.
    /// </summary>
    private void NextScene()
    {
        GameModel.Current.SceneChanger.Clear();
        if (GameModel.Current.User.IsTutorial)
        {
            GameModel.Current.SceneChanger.Change("Quest", "AnimationScreen");
        }
        else
        {
            GameModel.Current.SceneChanger.Change("City", "AnimationScreen");
        }
    }
}
