/*
 * On start, hooks the game model's error event (unhooked through a registered disposable) and
 * opens the limited dungeon info page for the reward dungeon id; any error spawns the reload
 * prefab.
 */
using FennoRo.Infrastructure;
using System;
using UnityEngine;
using Models = FennoRo.Models;

public class DungeonRewardsController : EventDrivenBehavior
{
	[SerializeField]
	private GameObject reloadPrefab;

	private void Start()
	{
		Models.GameModel.Current.Errored += new Action(ErrorResponsed);
		this.AddDisposable<Models.GameModel>(Models.GameModel.Current, sender => { sender.Errored -= new Action(ErrorResponsed); });

		Models.GameModel.Current.OpenPage("/dungeon/limited_info", "&id=" + Models.GameModel.Current.HtmlData.DungeonIdForReward);
	}

	private void ErrorResponsed()
	{
		Instantiate(this.reloadPrefab);
	}
}
