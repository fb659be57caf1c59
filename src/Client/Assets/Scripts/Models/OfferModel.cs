/*
 * Requests the first-time offer bonus through Game.Api. On success it copies the returned user
 * point total into the current user.
 */
using Solleren.IteratorTasks;
using FennoRo.RPC;
using UnityEngine;
using FennoRo.Models.Tasks;
using FennoRo.Views;

namespace FennoRo.Models
{
	public class OfferModel : ModelBase
	{
		public OfferModel(GameModel game)
			: base(game) {}

		/// <summary>
		/// オファーの初回ボーナスを受け取る
		/// </summary>
		/// <param name="firstOwnerID">初回ボーナスを受け取る君主</param>
		/// <param name="world_id">ワールドID</param>
        public Task<TransferOfferRewardResponse> RequestTransferOfferReward(string firstOwnerID, int world_id)
		{
			var first = Game.Api.TransferOfferRewardAsync(firstOwnerID, world_id)
			.OnComplete(t =>
			{
				if (t.Error == null)
				{
                    GameModel.Current.User.UserPoint = t.Result.UserPoint;
				}
			});

			// The same task is started here and returned, so callers can attach further
			// continuations or watch its result.
			Game.StartTask(first);

			return first;
		}
	};

}
