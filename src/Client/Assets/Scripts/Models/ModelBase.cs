/*
 * Base for game models. The constructor subscribes to the game's updater changes and registers the
 * unsubscription with the shared Disposer. Each non-null updater is passed to
 * RegisterIntervalUpdate, and the disposables it returns are collected so that Dispose releases
 * them all together.
 */
using System;
using System.Collections.Generic;
using FennoRo.Infrastructure;
using FennoRo.Models;

namespace FennoRo.Models
{
	public class ModelBase : IDisposable
	{
		private Disposer _disposer = new Disposer();
		public ModelBase(GameModel game)
		{
			this.Game = game;
			
			game.UpdaterChanged += SetUpdater;
			
			Disposer.Add(() =>
			{
				this.Game.UpdaterChanged -= SetUpdater;
			});
		}

		public GameModel Game
		{
			get;
			private set;
		}
		
		protected Disposer Disposer { get { return _disposer; } }

		private void SetUpdater(IUpdater updater)
		{
			if (updater == null)
				return;

			var disposers = RegisterIntervalUpdate(updater);
			
			if (disposers == null)
				return;
			
			foreach (var d in disposers)
				Disposer.Add(d);
		}

		/// <summary>
		/// Subclasses override this to register interval work. Returning null, as the base does,
		/// registers nothing.
		/// </summary>
		protected virtual IEnumerable<IDisposable> RegisterIntervalUpdate(IUpdater updater)
		{
			return null;
		}

        public void Dispose()
        {
            Disposer.Dispose();
        }		
	}
}
