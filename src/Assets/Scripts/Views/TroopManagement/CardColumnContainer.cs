/*
 * Builds a panel of ten CardColumnDetail rows under this object, in two columns of five. It fills
 * them either from a list of card masters or from card IDs looked up in the game model. Each
 * SetData call destroys the previous rows and creates fresh blank ones before writing, so rows
 * beyond the given cards stay empty.
 */
using System.Collections.Generic;
using System.Linq;
using FennoRo.RPC;
using FennoRo.Models;
using UnityEngine;

public class CardColumnContainer : MonoBehaviour
{
	#region SerializeField
	[SerializeField]
	private SpriteText cardsHeader;		// カードタイトル

	[SerializeField]
	private GameObject cardDetailPrefab;	// カード情報プレファブ
	#endregion

	#region Field
	private List<GameObject> cardObjectList;
	#endregion

	// 以前に生成したカードの削除
	private void DestroyCardPrefab()
	{
		if (cardObjectList != null)
		{
			foreach(var cardObj in cardObjectList) {
				Destroy(cardObj);
			}	
		}
	}

	private void CreateCardPrefab()
	{
		float columnX = -73.0f;	// 1行目のX座標
		float columnY = 31.5f;	// 1行目のY座標

		// 初期化
		DestroyCardPrefab();

		cardObjectList = new List<GameObject>();	// 新規作成

		// Rows step down 16 units. For i = 0 to 4, x is -73 and y is 31.5, 15.5, -0.5, -16.5 and
		// -32.5; at i = 5, x moves to 73 and y restarts at 31.5.
		for (int i = 0; i < 10; ++i)
		{
			if (i == 5)
			{
				columnX += 146.0f;
				columnY = 31.5f;
			}

			GameObject cardDetail = Instantiate(cardDetailPrefab) as GameObject;

			cardDetail.transform.parent = gameObject.transform;
			cardDetail.transform.localPosition = new Vector3(columnX, columnY, -0.3f);
			cardObjectList.Add(cardDetail);
			//カードの表示をリセットする
			cardDetail.GetComponent<CardColumnDetail>().Reset();

			columnY -= 16.0f;
		}
	}

	/// <summary>
	/// カードのセット。カードの名前とレアリティのみセットする場合。
	/// </summary>
	/// <param name="materialCard">カード配列。</param>
	public void SetData(List<CardCharacterMaster> materialCard, string cardsHeaderText)
	{
		cardsHeader.Text = cardsHeaderText;

		CreateCardPrefab();

		// Only ten rows exist, so passing more than ten cards, here or in the ID overload, makes
		// cardObjectList[i] throw.
		for (int i = 0; i < materialCard.Count; ++i)
		{
			var Script = cardObjectList[i].GetComponent<CardColumnDetail>();
			Script.SetData(materialCard[i].CharacterName, materialCard[i].RarityDisplay, materialCard[i].IsHighRarity);
		}
	}

	/// <summary>
	/// カードのセット。カードのIDから名前とレアリティをセットする場合。
	/// </summary>
	/// <param name="materialCardIds">カードのID配列。</param>
	public void SetData(IEnumerable<int> materialCardIds, string cardsHeaderText)
	{
		cardsHeader.Text = cardsHeaderText;
		CreateCardPrefab();
		for (int i = 0; i < materialCardIds.Count(); ++i) {
			var Script = cardObjectList[i].GetComponent<CardColumnDetail>();
			var cardId = materialCardIds.ElementAt(i);

			// CardMasterの取得
			var cardMaster = GameModel.Current.Card.Cards.GetCardAndMaster(cardId);
			Script.SetData(
				cardMaster.Master.CharacterName,
				cardMaster.Master.RarityDisplay,
				cardMaster.Master.IsHighRarity
			);
		}
	}
}
