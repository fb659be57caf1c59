/*
 * Runs the card take-over step for the current sub world. It fetches that world's cards, keeps
 * them with the world id in the view model, and starts the deck view. The deck view's selection
 * callback records the chosen ids, then either opens this scene again for the next sub world or
 * moves on to the confirmation scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using FennoRo.Models;
using FennoRo.RPC;





public class TakeOverCardsController : MonoBehaviour
{

	[SerializeField]
	private TakeOverCardsDeckView deckView;


	private TakeOverCardsViewModel	_vm = new TakeOverCardsViewModel();

	private void Start()
	{
		GameModel.Current.SceneChanger.AdjustScreen ();


		TakingOverWorldInfo subWorldInfo = GameModel.Current.TakeOver.GetSubWorld ();

		// When GetSubWorld returns null, nothing is fetched, so the deck view and the fade-in
		// never start.
		if (subWorldInfo != null) {
			GameModel.Current.TakeOver.getSubWorldCardCharacter (
					GameModel.Current.LoginInfo.LoginToken, 
					subWorldInfo.WorldId, 
					(CardCharacterList) => {

						this._vm.SubWorldCardCharacter = CardCharacterList;
					this._vm.worldId = subWorldInfo.WorldId;

					// For example, 3 cards against a limit of 5 are all recorded here before the
					// deck view opens.
					if( CardCharacterList.Count <= GameModel.Current.TakeOver.TakingOverCardNum ){

						
						// 数合わないので全部comitしてnextへいく
						var ids = System.Linq.Enumerable.Select<CardCharacter,int>(CardCharacterList, x => x.CardId);
						GameModel.Current.TakeOver.SetSubWorldCards(subWorldInfo.WorldId, ids.ToList());

					}
						
					this.StartDeckView(subWorldInfo.WorldId, subWorldInfo.WorldName, subWorldInfo.UserName);
					});


				}

	}



	private void	StartDeckView(int worldId,string worldName, string userName)
	{



		// シーンの遷移のアニメーション用
		this.deckView.Begin(worldId,worldName, userName, this._vm, this.NextScene);
		GameModel.Current.SceneChanger.FadeIn();
	}

	private void NextScene (List<int> cardIds)
	{
		// サブワールド情報・取得したレイドで必要なカードリストの１つを管理
		GameModel.Current.TakeOver.SetSubWorldCards(_vm.worldId, cardIds);

		// nextSubWorldがあれば次のサブワールド・サブワールドカードへ移る
		if (GameModel.Current.TakeOver.IsNextSubWorld())
		{			
			GameModel.Current.TakeOver.ForwardSubWorld ();
			GameModel.Current.SceneChanger.Change ("TakeOverCards");
		} else {
			GameModel.Current.SceneChanger.Change ("TakeOverConfirmation");
		}
	}



}
