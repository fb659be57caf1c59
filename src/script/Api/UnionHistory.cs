/*
 * Opens the compound list page on start and spawns the reload prefab each time the game model
 * raises an error.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.Infrastructure;

public class UnionHistoryController : EventDrivenBehavior
{
	[SerializeField]
	private GameObject reloadPrefab;
	void Start()
	{
		GameModel.Current.Errored += ErrorResponsed;
		this.AddDisposable(GameModel.Current, x => x.Errored -= ErrorResponsed);
		GameModel.Current.OpenPage("/compound/list");
	}
	private void ErrorResponsed()
	{
		Instantiate(reloadPrefab);
	}
}
