/*
 * Shows queued advice one at a time in a dialog. Each frame DialogUpdate hides the view while a
 * web page is open. Otherwise it starts the next advice when none is shown, re-shows the view
 * while one is pending, and hides it when idle. nowAdvice holds the advice on screen and is
 * cleared only by the dialog's buttons, after the model marks it read.
 */
using System;
using System.Linq;
using UnityEngine;

using FennoRo.Infrastructure;
using FennoRo.Models;

public class AdviceController : EventDrivenBehavior
{
	[SerializeField]
	AdviceView adviceView;

	GameModel _game;
	string nowAdvice = string.Empty;

	void Awake()
	{
		if(adviceView == null)
		{
			adviceView = GetComponent<AdviceView>();
		}
	}

	void Start()
	{
		_game = GameModel.Current;
	}

	void Update()
	{
		DialogUpdate();
	}

	void PopUpAdvice ()
	{
		if(!string.IsNullOrEmpty(nowAdvice))
		{
			return;
		}

		var list = _game.Advice.WaitingList;

		if(list == null || list.Count <= 0)
		{
			nowAdvice = string.Empty;
			return;
		}

		// nowAdvice is set before the master arrives asynchronously, so later frames treat the
		// dialog as busy and don't pop the same advice twice.
		nowAdvice = list.First();
		
		_game.Master.GetAdviceMaster(nowAdvice, (master) => 
		{
			Action close = () =>
			{
				_game.Advice.ReadAndSave(nowAdvice);
				nowAdvice = string.Empty;
			};
			
			if(!string.IsNullOrEmpty(master.NaviSceneName))
			{
				adviceView.ShowAdvice(master, close, () =>
				{
					_game.Advice.ReadAndSave(nowAdvice);
					nowAdvice = string.Empty;
					
					_game.SceneChanger.Change(master.NaviSceneName);
				});
			}
			else
			{
				adviceView.ShowAdvice(master, close, null);
			}
		});
	}

	void DialogUpdate()
	{
		if(GameModel.Current.WebViewController.IsOpenWebPage)
		{
			if(this.adviceView.gameObject.active)
			{
				this.adviceView.gameObject.SetActiveRecursively(false);
			}
			return;
		}

		if(_game.Advice != null && _game.Advice.WaitingList.Any() && string.IsNullOrEmpty(nowAdvice))
		{
			PopUpAdvice();
		}
		else if(!string.IsNullOrEmpty(nowAdvice) && !adviceView.gameObject.active)
		{			
			adviceView.gameObject.SetActiveRecursively(true);
		}
		else if(string.IsNullOrEmpty(nowAdvice) && gameObject.active)
		{
			adviceView.gameObject.SetActiveRecursively(false);
		}
	}


}
