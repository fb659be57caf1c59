/*
 * Panel for choosing a hunting time for a dungeon. SetData fills one button per hunt detail and
 * writes the bonus text. Tapping a button stores that detail and the dungeon on the dungeon model
 * and asks DungeonController to show the troop panel. Closing dismisses the panel and has the
 * controller refresh its tutorial. While the DungeonEntry key quest is active, arrow and balloon
 * positions are sent through DungeonEntryTutorialChanged once a listener is attached.
 */
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HuntTimeSelectionView : MonoBehaviour
{
	[SerializeField]
	private List<UIButton> selectButtons = new List<UIButton>();

	[SerializeField]
	private SpriteText message;

	[SerializeField]
	private SpriteText statusBonusHeader;

	[SerializeField]
	private SpriteText statusLabel;

	[SerializeField]
	private SpriteText statusBonus;

	[SerializeField]
	private UIButton backButton;

	[SerializeField]
	private CommonPanelBackground background;

	private UIPanel panel;

	private Dungeon dungeon;

	private DungeonController controller;

	private List<string> statusLabels;

	/// <summary>
	/// Position of the first select button, saved by the coroutine and reused by UpdateTutorial.
	/// </summary>
	private Vector3 arrowPos;

	public event Action<Tutorial, Vector3> DungeonEntryTutorialChanged;

	// Use this for initialization
	private void Start()
	{
		// The controller is looked up by the scene object name "DungeonController". The close and
		// back buttons both route to OnClose.
		controller = GameObject.Find("DungeonController").GetComponent<DungeonController>();

		panel = GetComponent<UIPanel>();
		background.CloseButton.SetInputDelegate(OnClose);
		backButton.SetInputDelegate(OnClose);

		backButton.Text = TermDefinition.Instance.Back;
		statusBonusHeader.Text = TermDefinition.Instance.HuntBonus;
		message.Text = "[#24162A]" + TermDefinition.Instance.PleaseChooseHuntingTime;

		this.SetStatusLabels();
	}

	/// <summary>
	/// Joins the six labels one per line, each followed by a newline.
	/// </summary>
	private void SetStatusLabels()
	{
		this.statusLabels = new List<string>()
		{
			TermDefinition.Instance.HP,
			TermDefinition.Instance.MP,
			TermDefinition.Instance.AttackPoint,
			TermDefinition.Instance.SpeedPoint,
			TermDefinition.Instance.MovePoint,
			TermDefinition.Instance.DestroyPower
		};
		string label = string.Empty;
		foreach (string t in this.statusLabels)
		{
			label += t + "\n";
		}
		this.statusLabel.Text = label;
	}

	private void OnClose(ref POINTER_INFO ptr)
	{
		// Only taps are handled; other pointer events are ignored.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			panel.Dismiss();
			this.controller.UpdateTutorial();
		}
	}

	private void OnButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// The HuntDetail comes from the button's data, which SetData assigned.
			HuntDetail d = ((IEZDragDrop)ptr.targetObj).Data as HuntDetail;

			// セッションを狩り時間に保存する
			GameModel.Current.Dungeon.SortieHuntDetail = d;

			GameModel.Current.Dungeon.SortieDungeon = this.dungeon;

			controller.ShowTroopPanel(this.dungeon, d);
		}
	}

	public void SetData(Dungeon data)
	{
		// All buttons are hidden first. With null data they stay hidden. Delegates are reattached
		// on every call.
		ResetData();
		for (int i = 0; i < this.selectButtons.Count; i++)
		{
			this.selectButtons[i].SetInputDelegate(OnButton);
		}
		if (data != null)
		{
			this.dungeon = data;
			string status = string.Empty;
			foreach (string s in data.ParameterBonusEffect)
			{
				status += s + "\n";
			}
			this.statusBonus.Text = status;
			// Each hunt detail fills button i directly, so there must not be more details than
			// buttons. A button that is not selectable is disabled; ResetData re-enables it on the
			// next call.
			for (int i = 0; i < data.HuntDetail.Count; i++)
			{
				this.selectButtons[i].Hide(false);
				this.selectButtons[i].Text = data.HuntDetail[i].Detail;
				this.selectButtons[i].data = data.HuntDetail[i];
				if (!data.HuntDetail[i].IsSelectable)
				{
					this.selectButtons[i].controlIsEnabled = false;
				}
			}
			// There is no space before "Lv.", so level 3 shows as the name followed directly by
			// "Lv.3".
			this.background.Title = data.DungeonName + "Lv." + data.DungeonLevel;
			if (GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry) && data.HuntDetail.Count > 0)
			{
				StartCoroutine(this.CheckTutorialDungeonEntry(this.selectButtons[0].transform.position));
			}
		}
	}

	private void ResetData()
	{
		for (int i = 0; i < this.selectButtons.Count; i++)
		{
			// Only visible buttons are cleared, re-enabled and hidden.
			if (!this.selectButtons[i].IsHidden())
			{
				this.selectButtons[i].Text = string.Empty;
				this.selectButtons[i].controlIsEnabled = true;
				this.selectButtons[i].Hide(true);
			}
		}
	}

	private IEnumerator CheckTutorialDungeonEntry(Vector3 pos)
	{
		this.arrowPos = pos;
		if (!GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry))
		{
			yield break;
		}
		// Waits at least one frame, then waits until some listener subscribes, so the tutorial
		// event is not raised with nobody attached.
		yield return null;
		while (this.DungeonEntryTutorialChanged == null)
		{
			yield return null;
		}
		this.UpdateTutorial();
	}

	public void UpdateTutorial()
	{
		Vector3 posision = this.arrowPos;
		if (!GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry))
		{
			return;
		}
		if (this.DungeonEntryTutorialChanged == null)
		{
			return;
		}
		Tutorial tutorial = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DungeonTimeSelect);
		// For example, an arrowPos of (x, 100, 5) puts the arrow at y 134 and z 3.9, and the
		// balloon position is then built from z 4.0. Each of the two tutorials is sent only if it
		// is current.
		posision.y += 34f;
		posision.z -= 1.1f;
		if (tutorial != null)
		{
			this.DungeonEntryTutorialChanged(tutorial, posision);
		}
		posision.z += 0.1f;
		tutorial = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DungeonTimeSelectBalloon);
		if (tutorial != null)
		{
			this.DungeonEntryTutorialChanged(tutorial, TutorialViewModel.DefaultBalloonPosision(posision.z));
		}
	}
}
