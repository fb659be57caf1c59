/*
 * Renders one row of the battle queue panel for the entry whose id is held in QueueId, and always
 * re-reads that entry from GameModel.Current.Card.BattleQueue instead of keeping it. SetQueueItem
 * fills the labels and the coordinate buttons, and lazily creates the cancel and immediate-return
 * buttons. UpdateRemainingTime is then called repeatedly to refresh the countdown and to
 * re-evaluate the cancel button. Cancel and immediate-return taps open a confirm dialog through
 * ShowDialog before asking the battle queue to act. Coordinate taps move the map camera or switch
 * to the Map scene.
 */
using UnityEngine;
using System;
using FennoRo.RPC;
using FennoRo.Models;
using FennoRo.ViewModels;

public class BattleQueueListItem : MonoBehaviour
{
	[SerializeField]
	private SpriteText actionText;
	
	[SerializeField]
	private SpriteText timeText;
	
	[SerializeField]
	private UIButton fromButton;
	
	[SerializeField]
	private UIButton toButton;
	
	[SerializeField]
	private SpriteText unitText;

	[SerializeField]
	private SimpleSprite arrow;

	[SerializeField]
	private GameObject cancelButtonPrefab;
	
	[SerializeField]
	private GameObject toChatButtonPrefab;

	[SerializeField]
	private UIButton returnTroopsNowButtonPrefab;

	/// <summary>
	/// Looked up by GameObject name in Awake; stays null when no object named MapController is in
	/// the scene.
	/// </summary>
	private MapController mapController;

	/// <summary>
	/// Created from cancelButtonPrefab only the first time the cancel rule allows it; after that
	/// SetCancelButton just shows or hides it.
	/// </summary>
	private GameObject cancelButton;
	
	private GameObject toChatButton;

	private UIButton returnTroopsNowButton;

	/// <summary>
	/// Text positions captured on the first ShowReturnTroopsNowButton call and used to restore the
	/// layout when the return button is hidden; Vector3.zero marks them as not yet captured.
	/// </summary>
	private Vector3 defaultActionTextLoc;

	private Vector3 defaultTimeTextLoc;

	private FennoRo.Models.IDialogManager _dialog;

	/// <summary>
	/// Colour markup prefixes that SetQueueDetails puts in front of the action label, one per
	/// operation kind.
	/// </summary>
	private string offenseColorTag = "[#66C7FF]";
	private string defenseColorTag = "[#FF6666]";
	private string aidColorTag = "[#CCFFCC]";
	private string returnTag = "[#FFDEB4]";
    private string dungeonTag = "[#66C7FF]";

	private Rect rightArrowUVs = new Rect (0f, 0f, 0.36f, 0.8125f);

	/// <summary>
	/// Id of the queue entry this row shows. Every handler looks the entry up again by this id, so
	/// a null lookup means the entry is no longer in the queue.
	/// </summary>
	public int QueueId { get; set; }

	void Awake()
	{
		var mapControllerObj = GameObject.Find ("MapController");
		if (mapControllerObj != null) {
			mapController = mapControllerObj.GetComponent<MapController>();
		}
	}
	
	/// <summary>
	/// Falls back to a zero time string when the entry is gone. It re-runs SetCancelButton so the
	/// button turns off once a reload time appears or the entry disappears.
	/// </summary>
	public void UpdateRemainingTime()
	{
		var card = GameModel.Current.Card;
		var queue = card.BattleQueue.GetById (QueueId);
		var timeRemains = (queue != null) ? queue.GetRemainingTimeString (GameModel.Current.Now) : "00:00:00";
		timeText.Text = TermDefinition.Instance.RemainingTime + " " + timeRemains;

		SetCancelButton ();
	}
	
	/// <summary>
	/// The id is stored first because SetCancelButton looks the entry up by QueueId rather than
	/// using the parameter.
	/// </summary>
	public void SetQueueItem(QueueBattle queue)
	{
		QueueId = queue.QueueId;
		SetQueueDetails (queue);
		SetCancelButton ();
	}


	/// <summary>
	/// Cancel is allowed only when the entry has no positive reload time, has no DispatchUser, and
	/// is an Attack, ReInforcement or Dungeon operation. For example, a UnitReturn entry or an
	/// entry with ReloadTime 3 leaves it inactive.
	/// </summary>
	private void SetCancelButton()
	{
		var active = false;
		var queue = GameModel.Current.Card.BattleQueue.GetById(QueueId);
		// When the entry is gone the existing button is only disabled, not hidden, and nothing
		// else changes.
		if (queue == null) 
		{
            if (cancelButton)
            {
                cancelButton.GetComponent<UIButton>().controlIsEnabled = false;
            }
			return;
		}
		if (queue.ReloadTime.HasValue && queue.ReloadTime.Value > 0)
		{
			active = false;
		}
		else if(queue.DispatchUser == null
			&& (queue.OperationKindId == (int)QueueOperationKind.Attack 
			|| queue.OperationKindId == (int)QueueOperationKind.ReInforcement 
		    || queue.OperationKindId == (int)QueueOperationKind.Dungeon))
		{
			active = true;
		}
		// The button is built only once it is first needed, and its data holds the queue id.
		if(active && !cancelButton)
		{
			cancelButton = Instantiate(cancelButtonPrefab) as GameObject;
			cancelButton.transform.parent = gameObject.transform;
			cancelButton.transform.localPosition = new Vector3(-117f, 22, -0.2f);
			cancelButton.GetComponent<UIButton>().data = queue.QueueId;
			cancelButton.GetComponent<UIButton>().SetInputDelegate(OnClickedCancelButton);
		}
		if(cancelButton)
		{
			cancelButton.SetActiveRecursively(active);
		}
	}
	
	/// <summary>
	/// Compares the remaining seconds with the user's cancellation limit, which is in seconds. With
	/// a limit of 300 and 400 seconds left, a confirm dialog appears. With 200 seconds left, a
	/// refusal appears naming 300 / 60 = 5 minutes.
	/// </summary>
	void OnClickedCancelButton(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			var queue = GameModel.Current.Card.BattleQueue.GetById(QueueId);
			var timeRemains = queue.GetRemainingTime(GameModel.Current.Now);
			var timeRemainsSeconds = timeRemains.TotalSeconds;
			var timeLimitSeconds = GameModel.Current.User.DispatchCancellationLimitTime;
			var timeLimitMinutes = timeLimitSeconds / 60;
			if(timeRemainsSeconds > timeLimitSeconds)
			{
				string msg = string.Empty;
                // Entries carrying a dungeon name get the hunt wording; all others get the battle
                // wording.
                if (!string.IsNullOrEmpty(queue.DungeonName))
                {
                    msg = queue.DungeonName + TermDefinition.Instance.WantToCancelHunt + "\n";
                }
                else
                {
                    msg = TermDefinition.Instance.CancelBattleOrNot + "\n";
                }
			
				msg = msg + TermDefinition.Instance.RemainingTime + " " + queue.GetRemainingTimeString(GameModel.Current.Now);

				// CancelQueueBattle runs only on Accept; Decline just closes the dialog.
				ShowDialog(msg, s =>
				{
					GameModel.Current.Card.BattleQueue.CancelQueueBattle(this.QueueId);
				}, s =>
				{});
			}
			else
			{
                string msg = string.Empty;
                if (queue.OperationKindId == (int)QueueOperationKind.Dungeon)
                {
                    msg = String.Format(TermDefinition.Instance.CannotCancelHuntOnTimeLimit, timeLimitMinutes);
                }
                else
                {
                    msg = String.Format(TermDefinition.Instance.CannotCancelDispatchOnTimeLimit, timeLimitMinutes);
                }

                GameModel.Current.ShowDialog(msg, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => GameModel.Current.CloseDialog()));
			}
		}
	}

	/// <summary>
	/// Waits for charge items to load before deciding, so the button and text layout change inside
	/// the callback, not when this method returns. The button shows only for UnitReturn entries
	/// whose immediate-return charge item exists and is sold. Showing it moves both labels to fixed
	/// positions to make room.
	/// </summary>
	private void ShowReturnTroopsNowButton(bool isUnitReturn)
	{
		if (defaultActionTextLoc == Vector3.zero) 
		{
			defaultActionTextLoc = new Vector3(actionText.transform.localPosition.x, actionText.transform.localPosition.y, actionText.transform.localPosition.z);
			defaultTimeTextLoc = new Vector3(timeText.transform.localPosition.x, timeText.transform.localPosition.y, timeText.transform.localPosition.z);
		}

		var showButton = false;
		GameModel.Current.Master.AwaitChargeItems().OnComplete( t => {
			var shopIteam = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_IMMEDIATE_RETURN);
			showButton = isUnitReturn && shopIteam != null && shopIteam.IsSold;

			if(showButton)
			{
				if(!returnTroopsNowButton)
				{
					returnTroopsNowButton = Instantiate(returnTroopsNowButtonPrefab) as UIButton;
					returnTroopsNowButton.transform.parent = gameObject.transform;
					returnTroopsNowButton.transform.localPosition = new Vector3(-100f, 18, -0.2f);
					returnTroopsNowButton.width = 55f;
					returnTroopsNowButton.Text = TermDefinition.Instance.ReturnTroopsNow;
					returnTroopsNowButton.GetComponent<UIButton>().SetInputDelegate(OnClickedReturnTroopsNowButton);
				}				

				actionText.transform.localPosition = new Vector3(-73f, 19, actionText.transform.localPosition.z);
				timeText.transform.localPosition = new Vector3(-42f, 19, timeText.transform.localPosition.z);
			}
			else
			{
				actionText.transform.localPosition = defaultActionTextLoc;
				timeText.transform.localPosition = defaultTimeTextLoc;
			}

			// Hides the button again when a row is reused for an entry that no longer qualifies.
			if(returnTroopsNowButton)
			{
				returnTroopsNowButton.gameObject.SetActiveRecursively(showButton);
			}
		});
	}

	/// <summary>
	/// Reloads charge items before checking the price. If the user's CP covers the price, a confirm
	/// dialog leads to ReturnTroopsNow; otherwise the not-enough-CP popup is shown. Nothing happens
	/// when the item is not sold.
	/// </summary>
	void OnClickedReturnTroopsNowButton(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			var queue = GameModel.Current.Card.BattleQueue.GetById(QueueId);

			GameModel.Current.Master.AwaitChargeItems().OnComplete( t => {	

				var returnItem = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_IMMEDIATE_RETURN);
				if(returnItem.IsSold)
				{
					if(GameModel.Current.User.UserPoint.Cp >= returnItem.Price)
					{					
						var msg = String.Format(TermDefinition.Instance.ReturnTroopsNowConfirmation, returnItem.Price, GameModel.Current.User.UserPoint.Cp);
						ShowDialog(msg, s => 
						{
							GameModel.Current.Card.BattleQueue.ReturnTroopsNow(this.QueueId);
						}, s => {});
					}
					else
					{
						GameModel.Current.ShopNotEnoughCPPopup(returnItem.Price);
					}
				}
			});
		}
	}
	
    /// <summary>
    /// Wraps both callbacks so the shared dialog closes before the chosen action runs, which means
    /// callers never call CloseDialog themselves.
    /// </summary>
    private void ShowDialog(string message, Action<string> onOk, Action<string> onCancel)
    {
        Action<string, Action<string>> close = delegate(string s, Action<string> action)
        {
            GameModel.Current.CloseDialog();
            action(s);
        };
        GameModel.Current.ShowDialog(message, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, s => close(s, onOk)){}, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, s => close(s, onCancel)){});
    }

	/// <summary>
	/// An Attack entry with a DispatchUser is labelled as an enemy raid. Unknown kinds leave the
	/// label and arrow unchanged.
	/// </summary>
	private void SetQueueDetails(QueueBattle queue)
	{
		switch ((QueueOperationKind)queue.OperationKindId) 
		{
		case QueueOperationKind.Attack:
			if (queue.DispatchUser == null)
			{
				actionText.Text = offenseColorTag + TermDefinition.Instance.Attack;
			}
			else
			{
				actionText.Text = defenseColorTag + TermDefinition.Instance.EnemyRaid;
			}
			arrow.SetUVs (rightArrowUVs);
			break;
		case QueueOperationKind.ReInforcement:
			actionText.Text = aidColorTag + TermDefinition.Instance.Reinforce;
			arrow.SetUVs (rightArrowUVs);
			break;
		case QueueOperationKind.UnitReturn:
			actionText.Text = returnTag + TermDefinition.Instance.Return;
			arrow.SetUVs (rightArrowUVs);
			break;
		case QueueOperationKind.Dungeon:
			actionText.Text = dungeonTag + TermDefinition.Instance.Hunt;
			arrow.SetUVs (rightArrowUVs);
			break;
		default: 
			break;
		}

		// Called for every entry, so a reused row loses the return button when its new entry is
		// not a return.
		ShowReturnTroopsNowButton(queue.OperationKindId == (int)QueueOperationKind.UnitReturn);

		fromButton.Text = "(" + queue.FromX + "," + queue.FromY + ")";
		fromButton.data = new Point(queue.FromX, queue.FromY);
		fromButton.SetInputDelegate(OnMoveTargetTile);

		// Dungeon entries show the dungeon name on a disabled target button instead of target
		// coordinates.
		if (queue.OperationKindId != (int)QueueOperationKind.Dungeon) 
		{
			toButton.Text = "(" + queue.TargetX + "," + queue.TargetY + ")";
			toButton.data = new Point (queue.TargetX, queue.TargetY);
			toButton.SetInputDelegate (OnMoveTargetTile);
			toButton.controlIsEnabled = true;
		} 
		else if (!string.IsNullOrEmpty (queue.DungeonName)) 
		{
			toButton.Text = queue.DungeonName;
			toButton.controlIsEnabled = false;
		}
		// Unit text appears only for entries without a DispatchUser, as the TroopsUnit term
		// followed by the unit's index.
		var unitIndex = GameModel.Current.Card.Units.GetIndex(queue.UnitId);
		unitText.Text = queue.DispatchUser == null ? TermDefinition.Instance.TroopsUnit + unitIndex : string.Empty;
	}

	/// <summary>
	/// Reads the Point stored in the tapped button's data and sets it as the current map tile in
	/// both branches. In the Map scene the camera is placed at an offset from the tile, e.g. tile
	/// (10,5) gives camera point (12,6), and that tile's frame blinks. Outside the Map scene, the
	/// scene changes to Map.
	/// </summary>
	void OnMoveTargetTile(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
			var data = (Point)ptr.targetObj.gameObject.GetComponent<UIButton>().data;
			GameModel.Current.Map.CurrentTilePoint = data;
			if(Application.loadedLevelName == "Map")
			{
				var cameraPoint = new Point(data.X + 2, data.Y + 1);
				mapController.GetComponent<MapController>().SetCameraPosition(cameraPoint);

				var mapWholeView = GameObject.Find("MapWholeView").GetComponent<MapWholeView>();
				mapWholeView.SetBlinkFrame(data);
			}
			else
			{
				GameModel.Current.SceneChanger.Change("Map");
			}
        }
    }

	/// <summary>
	/// Creates the chat button only once, parented to this row at a fixed local position.
	/// </summary>
	private void SetToChatButton()
	{
		if (toChatButton == null) 
		{
			toChatButton = Instantiate(toChatButtonPrefab) as GameObject;
			toChatButton.transform.parent = gameObject.transform;
			toChatButton.transform.localPosition = new Vector3(117f, 22, -0.2f);
		}
	}

	/// <summary>
	/// Builds a chat message from the unit's summed combat power, the formatted reserve date and
	/// the target coordinates. Empty card slots and cards that cannot be found are skipped. The
	/// chat opens on the Footer found by its clone name.
	/// </summary>
	void OnClickedToChatButton(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			var queue = GameModel.Current.Card.BattleQueue.GetById(QueueId);
			var targetX = queue.TargetX;
			var targetY = queue.TargetY;
			var reserveDateTime = queue.GetReserveDate();
			var reserveDateString = string.Format(TermDefinition.Instance.BattleQueueToChatDateFormat, reserveDateTime.Day, reserveDateTime.Hour, reserveDateTime.Minute, reserveDateTime.Second);
			var unit = GameModel.Current.Card.Units.GetById(queue.UnitId);
			var cp = 0;
			foreach (var cardId in unit.CardIds)
			{
				if (cardId.HasValue)
				{
					var cardCharacter = GameModel.Current.Card.Cards.GetById(cardId.Value);
					if (cardCharacter != null)
					{
						cp += GameModel.Current.Card.GetCombatPower(cardCharacter.CardId, true);
					}
				}
			}
			var toMessageString = String.Format(TermDefinition.Instance.BattleQueueToChatMessageFormat, cp, reserveDateString, targetX, targetY);
			var footer = GameObject.Find("Footer(Clone)").GetComponent<Footer>();
			footer.OpenChat(toMessageString);
		}
	}
}
