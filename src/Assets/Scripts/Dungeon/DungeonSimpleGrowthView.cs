/*
 * Shows a card's combat power before and after a dungeon, plus its thumbnail illustration, which
 * loads asynchronously. While the load runs, the card sprite shows blockMaterial and a loading
 * animation parented to it. When the texture arrives, the thumbnail material, texture, UVs and
 * clipping rect are applied and the animation is hidden. The loading icon and the thumbnail
 * material are created once and reused on later calls.
 */
using UnityEngine;
using FennoRo.RPC;
using FennoRo.ViewModels;
using FennoRo.Infrastructure;
using FennoRo.Models;
using Solleren.IteratorTasks;

public class DungeonSimpleGrowthView : MonoBehaviour {
	[SerializeField]
	SpriteText growthInfo;
	[SerializeField]
	SimpleSprite cardIllust;
	[SerializeField]
	Material blockMaterial;
	[SerializeField]
	GameObject loadingIconPrefab;
	
	Material cardTumbMaterial;
	GameObject loadingIcon;
	
	public void SetData(DungeonCharacterGrowInfo info) {
		growthInfo.Text = string.Format (TermDefinition.Instance.CombatPowerGrowthInDungeon, info.BeforeCombatPower, info.AfterCombatPower);
		CardMasterPair pair = GameModel.Current.Card.Cards.GetCardAndMaster (info.CardId);
		LoadThumbnailIllust (pair.Master.CharacterId, info.CardId);
	}

	void LoadThumbnailIllust(int character_id, int cardId) {
		if(loadingIcon == null) {
			loadingIcon = Instantiate(loadingIconPrefab) as GameObject;
			loadingIcon.transform.parent = cardIllust.transform;
			loadingIcon.transform.localPosition = new Vector3(0f, 0f, -1.0f);
		}
		cardIllust.renderer.material = blockMaterial;
		var sp = loadingIcon.GetComponent<PackedSprite>();
		sp.Hide(false);
		sp.PlayAnim(0);
		if(cardTumbMaterial == null) {
			cardTumbMaterial = Resources.Load("Card/Materials/CardThumbnail") as Material;
		}
		var index = new CardThumbnailIndex(character_id);
		GameModel.Current.AssetLoader.GetCardThumbnail(index.Number, tex => {
			// Unity's overloaded equality makes this false once the component is destroyed, so a
			// late callback does nothing.
			if(this != null) {
				var pair = GameModel.Current.Card.Cards.GetCardAndMaster(cardId);
				// Applies the texture only if the card's master still has the character the load
				// was started for.
				if(character_id == pair.Master.CharacterId) {
					SetThumbIllust(new Rect(index.U, index.V, index.Width, index.Height), tex);
					sp.Hide(true);
				}
			}
		});
	}

	void SetThumbIllust(Rect rect, Texture tex) {
		var cx = cardIllust.transform.position.x;
		var cy = cardIllust.transform.position.y;
		cardIllust.renderer.material = cardTumbMaterial;
		cardIllust.renderer.material.mainTexture = tex;
		cardIllust.SetUVs(rect);
		// Clips to a 32.2 by 39.5 box centred on the sprite's world position. For example, with cx
		// 10 and cy 5 the corners are (-6.1, 24.75), (26.1, 24.75) and (-6.1, -14.75).
		cardIllust.ClippingRect = new Rect3D(
			new Vector3(-(16.1f-cx), 19.75f + cy),
			new Vector3(16.1f + cx, 19.75f + cy),
			new Vector3(-(16.1f-cx), -19.75f + cy)
			);
	}
}
