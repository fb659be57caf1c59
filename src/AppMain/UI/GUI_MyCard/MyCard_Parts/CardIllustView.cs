/*
 * Shows one card's illustration on a tappable view. SetData records the card number and starts an
 * asynchronous texture load, while the given material and a spinning loading icon stand in. The
 * loader callback swaps in the shared illustration material and texture only if the view still
 * exists and still wants that card. Each new load releases the previous reserved texture first,
 * and OnDestroy releases the last one.
 */
using UnityEngine;
using System;

using FennoRo.Models;
using FennoRo.RPC;

public class CardIllustView : MonoBehaviour
{
	[SerializeField] private SimpleSprite illustSprite = null;
	[SerializeField] private PackedSprite loadingIcon = null;
	[SerializeField] private SpriteText skillLevelTextSprite = null;

	private Material cardIllustMaterial;
	private UIButton uiButton;
	private Action OnTapCallBack;

	/// <summary>
	/// Number of the card whose texture is currently reserved with the loader; null means there is
	/// nothing to release.
	/// </summary>
	private int? _lastCardNumber = null;
	private int CardNumber {get; set;}

	private void Awake()
	{
		uiButton = GetComponentInChildren<UIButton>();
		uiButton.SetInputDelegate(OnCardInput);
	}

	private void OnDestroy() {
		UnloadCardIllust();
	}

	public void SetData(CardMasterPair pair,Material mat)
	{
		this.CardNumber = pair.Master.CardNumber;
		LoadCardIllust(pair, mat);
	}

    private void OnCardInput(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
		case POINTER_INFO.INPUT_EVENT.TAP:
			// A tap hides the whole view before the callback runs.
			this.gameObject.SetActiveRecursively(false);
			if(OnTapCallBack != null)
			{
				OnTapCallBack();
			}
			break;
        }
    }

	public void SetTapCallBack(Action func)
	{
		OnTapCallBack = func;
	}

	private void UnloadCardIllust()
	{
		if (_lastCardNumber.HasValue)
		{
			GameModel.Current.AssetLoader.UnloadCardIllustReserved((int)_lastCardNumber, "CardIllust_");
			_lastCardNumber = null;
		}
	}

	private void LoadCardIllust(CardMasterPair pair,Material preMaterial) {
		this.illustSprite.renderer.material = preMaterial;
		illustSprite.SetUVs(new Rect(0, 0, 1, 1));
		if(preMaterial.name == "CardDetailIllustMaterial")
		{
			// Only the detail material shows the skill level before loading. Skill[0] needs the
			// card to have at least one skill.
			SetSkillLevel(pair.Card.Skill[0].SkillLevel);
		}

		if (cardIllustMaterial == null) {
			cardIllustMaterial = Resources.Load("Card/Materials/CardIllust") as Material;
		}
		loadingIcon.Hide(false);
		loadingIcon.PlayAnim(0);
		// Releasing before recording the new number keeps each view holding at most one
		// reservation.
		UnloadCardIllust();
		
		var cardNumber = pair.Master.CardNumber;
		_lastCardNumber = cardNumber;
		//カード画像のロード
		GameModel.Current.AssetLoader.GetCardIllust(cardNumber, "CardIllust_", (tex) =>
        {
			// `this != null` is false once Unity has destroyed the component; the reservation made
			// above is then released instead of applied.
			if(this != null) {
				// CardNumber moves on if SetData is called again before this load finishes, so a
				// stale texture is dropped here.
				if(cardNumber == CardNumber) {
					SetCardIllust( new Rect(0, 0, 1, 1), tex);
					SetSkillLevel( pair.Card.Skill[0].SkillLevel);
					loadingIcon.Hide(true);
				}
			} else {
				UnloadCardIllust();
			}
		});
	}

    /// <summary>
    /// カードイラストのセット
    /// </summary>
    /// <param name="rect"></param>
    /// <param name="tex"></param>
    private void SetCardIllust (Rect rect, Texture tex)
    {
        this.illustSprite.renderer.material = cardIllustMaterial;
        this.illustSprite.renderer.material.mainTexture = tex;
        illustSprite.SetUVs(rect);
    }

	private void SetSkillLevel(int level) {
		skillLevelTextSprite.Text = level.ToString();
	}
}
