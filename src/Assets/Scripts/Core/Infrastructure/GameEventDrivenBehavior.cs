/*
 * Keeps a subclass subscribed to whichever child models the game currently holds. SetGame
 * subscribes to the current Models and to ModelChanged, whose handler moves subscriptions from the
 * old models to the new ones. On destroy it unsubscribes the Models then current and removes the
 * ModelChanged handler.
 */
using FennoRo.Models;

namespace FennoRo.Infrastructure
{
    public abstract class GameEventDrivenBehavior : EventDrivenBehavior
    {
        protected abstract void SubscribeModel(GameModel.ChildModels model);
        protected abstract void UnsubscribeModel(GameModel.ChildModels model);

        public void SetGame(GameModel game)
        {
            game.ModelChanged += this.OnModelChanged;
            this.SubscribeModel(game.Models);

            this.AddDisposable(() =>
            {
                this.UnsubscribeModel(game.Models);
                game.ModelChanged -= this.OnModelChanged;
            });
        }

        private void OnModelChanged(GameModel game, GameModel.ChildModels oldModel, GameModel.ChildModels newModel)
        {
            this.UnsubscribeModel(oldModel);
            this.SubscribeModel(newModel);
        }
    }
}
