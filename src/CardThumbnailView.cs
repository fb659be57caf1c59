/*
 * Shows one card as a thumbnail: a rarity frame, an element badge, cost, troop count, combat power
 * with its rank icon, HP and morale bars, an illustration loaded asynchronously, and a status
 * overlay. SetData stores the view model and three display flags, then fills each part from the
 * card and master pair found in GameModel.Current. Reload repeats SetData with the stored values
 * when the view is enabled, or when a troop-queue or card-set event names this card. UpdateOverlay
 * turns the flags, unit state and deck state into a tint, a badge and the public isLocked value. A
 * child MoveTypeLabel supplies the move state that decides locking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using FennoRo.Models;
using FennoRo.ViewModels;
using FennoRo.Infrastructure;
using FennoRo.RPC;
using FennoRo.Constant;

public class CardThumbnailView : GameEventDrivenBehavior
{
    /// <summary>
    /// Frame regions in the shared atlas, indexed by rarity minus one, so rarity 1 selects the
    /// first of these six entries.
    /// </summary>
    private static readonly Rect[] CardThumbFrameUVs = new Rect[]
    {
        new Rect(0.0f, 0.0f, 0.2422f, 0.3594f),
        new Rect(0.25f, 0.0f, 0.2422f, 0.3594f),
        new Rect(0.5f, 0.0f, 0.2422f, 0.3594f),
        new Rect(0.75f, 0.0f, 0.2422f, 0.3594f),
        new Rect(0.0f, 0.3672f, 0.2422f, 0.3594f),
        new Rect(0.25f, 0.3672f, 0.2422f, 0.3594f),
    };

    /// <summary>
    /// Element badge regions, indexed by element minus one.
    /// </summary>
    private static readonly Rect[] CardThumbElementUVs = new Rect[]
    {
        new Rect(0.0f, 0.75f, 0.0625f, 0.0625f),
        new Rect(0.0625f, 0.75f, 0.0625f, 0.0625f),
        new Rect(0.125f, 0.75f, 0.0625f, 0.0625f),
        new Rect(0.1875f, 0.75f, 0.0625f, 0.0625f),
        new Rect(0.25f, 0.75f, 0.0625f, 0.0625f),
        new Rect(0.3125f, 0.75f, 0.0625f, 0.0625f),
    };

    /// <summary>
    /// Combat power rank icons. SetCombatPower clamps any rank at or above five to the last entry.
    /// </summary>
    private static readonly Rect[] CardThumbCombatPowerUVs = new Rect[]
    {
        new Rect(0.5f, 0.75f, 0.03125f, 0.03125f),
        new Rect(0.5625f, 0.75f, 0.03125f, 0.03125f),
        new Rect(0.625f, 0.75f, 0.03125f, 0.03125f),
        new Rect(0.6875f, 0.75f, 0.03125f, 0.03125f),
        new Rect(0.75f, 0.75f, 0.03125f, 0.03125f),
    };

    private CardViewModel _vm;

    /// <summary>
    /// Found among the children in Awake. Its move type feeds IsMoveBusy, and SetData hands it the
    /// card id.
    /// </summary>
    private MoveTypeLabel MoveTypeLabel;

    private UIButton thumbnailButton;
    private PackedSprite loadingIcon;

    [SerializeField] SimpleSprite illustSprite;
    [SerializeField] SimpleSprite frameSprite;
    [SerializeField] SimpleSprite elementSprite;
    [SerializeField] SimpleSprite combatPowerRankSprite;
    [SerializeField] SimpleSprite setStatusSprite;

    [SerializeField] SpriteText costTextSprite;
    [SerializeField] SpriteText troopTextSprite;
    [SerializeField] SpriteText combatPowerTextSprite;

    [SerializeField] UIProgressBar hpBar;
    [SerializeField] UIProgressBar staminaBar;
    Material cardTumbMaterial;

    /// <summary>
    /// Flags from the last SetData call, kept so Reload can redraw with the same options.
    /// </summary>
    bool _isCheckCurrentUnit = false;
    bool _isOverlay = false;
    bool _isLock = false;

    /// <summary>
    /// Optional action, run at the end of Start after SetGame.
    /// </summary>
    System.Action startCallBack;

    /// <summary>
    /// ENABLE draws the illustration untinted and hides the status badge, DISABLE darkens it and
    /// shows one badge, and ENGAGED tints it and shows another.
    /// </summary>
    public enum OverlayStatus
    {
        ENABLE = 0,
        DISABLE,
        ENGAGED,
    }

	public CardViewModel ViewModel
	{
		get
		{
			return this._vm;
		}
	}

	/// <summary>
	/// Null until SetData stores a view model. The event handlers compare against it, so a view
	/// with no card never matches any update.
	/// </summary>
	public int? CardId
	{
		get
		{
			return (this._vm == null) ? default(int?) : this._vm.Card.CardId;
		}
	}

	/// <summary>
	/// Set only by UpdateOverlay. When the overlay option is off, it keeps its last value.
	/// </summary>
	public bool isLocked
	{
		get;
		private set;
	}

	/// <summary>
	/// Both accessors read or write the view model, so one must be set before either is used.
	/// Assigning a value also redraws the overlay at once.
	/// </summary>
	public bool isDeckSet
	{
		private get
		{
			return this._vm.IsDeckSet;
		}
		set
		{
			this._vm.IsDeckSet = value;
			this.UpdateOverlay();
		}
	}

	/// <summary>
	/// Caches child components. SetData and SetInputDelegate use them, so they must run after
	/// Awake.
	/// </summary>
	private void Awake()
	{
		this.startCallBack = null;

		this.MoveTypeLabel = base.GetComponentInChildren<MoveTypeLabel>();
		this.thumbnailButton = base.GetComponentInChildren<UIButton>();
		this.loadingIcon = base.GetComponentInChildren<PackedSprite>();

		this._isCheckCurrentUnit = false;
	}

	public void Dispose()
	{
		base.Dispose();
	}

	protected override void SubscribeModel(GameModel.ChildModels model)
	{
		model.Card.TroopQueue.Updated += new Action<QueueUpdateType, IEnumerable<QueueTroop>>(this.OnTroopQueueUpdated);
		model.Card.Cards.Updated += new Action<EntitySet<CardCharacter>.EntitySetUpdateType, IEnumerable<CardCharacter>>(this.OnCardsUpdated);
	}

	protected override void UnsubscribeModel(GameModel.ChildModels model)
	{
		model.Card.TroopQueue.Updated -= new Action<QueueUpdateType, IEnumerable<QueueTroop>>(this.OnTroopQueueUpdated);
		model.Card.Cards.Updated -= new Action<EntitySet<CardCharacter>.EntitySetUpdateType, IEnumerable<CardCharacter>>(this.OnCardsUpdated);
	}

	/// <summary>
	/// The start callback runs only after SetGame has received the current game model.
	/// </summary>
	private void Start()
	{
		this.SetGame(GameModel.Current);

		if (startCallBack != null)
		{
			startCallBack();
		}
	}

    public void SetStartCallBack(Action func)
    {
        startCallBack = func;
    }

	/// <summary>
	/// Redraws if any queue entry in the update carries this card's id. The view ignores entries
	/// for other cards, and ignores all updates while it is inactive.
	/// </summary>
	private void OnTroopQueueUpdated(QueueUpdateType type, IEnumerable<QueueTroop> items)
	{
		if (!base.gameObject.active)
		{
			return;
		}
		QueueTroop queueTroop = null;
		foreach (QueueTroop current in items)
		{
			int cardId = current.CardId;
			int? currentCardId = this.CardId;
			if ((cardId == currentCardId.GetValueOrDefault() && currentCardId.HasValue))
			{
				queueTroop = current;
				break;
			}
		}
		if (queueTroop != null)
		{
			this.Reload();
		}
	}

	/// <summary>
	/// Skips Remove updates, so a card that leaves the set keeps its last drawing. Other update
	/// types that include this card's id trigger a redraw.
	/// </summary>
	private void OnCardsUpdated(EntitySet<CardCharacter>.EntitySetUpdateType type, IEnumerable<CardCharacter> cards)
	{
		if (!base.gameObject.active || type == EntitySet<CardCharacter>.EntitySetUpdateType.Remove)
		{
			return;
		}
		foreach (CardCharacter current in cards)
		{
			int cardId = current.CardId;
			int? currentCardId = this.CardId;
			if ((cardId == currentCardId.GetValueOrDefault() && currentCardId.HasValue))
			{
				this.Reload();
				break;
			}
		}
	}

	/// <summary>
	/// Redraws only when the view is active, a card id is set, and the card is still in the model.
	/// It then calls SetData with the stored view model and flags, so options chosen earlier are
	/// kept.
	/// </summary>
	private void Reload()
	{
		if (!base.gameObject.active)
		{
			return;
		}
		if (this.CardId.HasValue)
		{
			CardMasterPair cardAndMaster = GameModel.Current.Card.Cards.GetCardAndMaster(this.CardId.Value);
			if (cardAndMaster != null)
			{
				this.SetData(this._vm, this._isCheckCurrentUnit, this._isOverlay, this._isLock);
			}
		}
	}

	/// <summary>
	/// Catches up on changes made while the object was inactive, because the event handlers ignore
	/// updates then.
	/// </summary>
	private void OnEnable()
	{
		this.Reload();
	}

    public void SetData(CardViewModel vm)
    {
        SetData(vm, false, false, false);
    }

    /// <summary>
    /// Stores the view model and flags first, because CardId, SetCombatPower, SetTroops,
    /// UpdateOverlay and the illustration callback read them. The card must exist in the model,
    /// since pairMaster is used without a check. The overlay is drawn last, after MoveTypeLabel has
    /// its data, because locking reads the label's move type.
    /// </summary>
    public void SetData(CardViewModel vm, bool isCheckCurrentUnit, bool isOverlay, bool isLock)
	{
		_vm = vm;
        _isCheckCurrentUnit = isCheckCurrentUnit;
        _isOverlay = isOverlay;
        _isLock = isLock;

        var pairMaster = GameModel.Current.Card.Cards.GetCardAndMaster(vm.Card.CardId);

        SetFrame(pairMaster.Master.Rarity);
        SetElement(pairMaster.Master.Element);
        LoadThumbnailIllust(pairMaster.Master.CharacterId);
        SetCombatPower(pairMaster.Card);
        SetCost((int)pairMaster.Master.Cost);
        SetTroops(pairMaster.Card.TroopCount);
        SetStatusBar(pairMaster.Card);

		MoveTypeLabel.SetData(CardId.Value);

		UpdateOverlay();
	}

	/// <summary>
	/// Checks cases in order. With the overlay option off, it draws plainly and leaves isLocked
	/// unchanged. A card already in the deck is darkened and locked. With the lock option on, a
	/// card in a unit is tinted as engaged, unless that unit is being edited and isCheckCurrentUnit
	/// is false, and locking follows IsMoveBusy. Example: lock on, card in the edited unit,
	/// isCheckCurrentUnit false, move type 0 gives a plain drawing and isLocked false.
	/// </summary>
	private void UpdateOverlay()
	{
		if (!_isOverlay)
		{
			SetOverlayColor(OverlayStatus.ENABLE);
			return;
		}

		if (isDeckSet)
		{
			SetOverlayColor(OverlayStatus.DISABLE);
			isLocked = true;
		}
		else if (_isLock)
		{
			if (IsUsed())
			{
				SetOverlayColor((!_isCheckCurrentUnit && IsCurrentUnit()) ? OverlayStatus.ENABLE : OverlayStatus.ENGAGED);
			}
			else
			{
				SetOverlayColor(OverlayStatus.ENABLE);
			}
			isLocked = IsMoveBusy();
		}
		else
		{
			SetOverlayColor(OverlayStatus.ENABLE);
			isLocked = false;
		}
	}

	/// <summary>
	/// True when some unit holds this card.
	/// </summary>
	private bool IsUsed()
	{
		Unit unit	= GameModel.Current.Card.Units.GetByCardId(CardId.Value);

		if (unit == null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Forwards only tap events. It reads the card id at tap time, so after a later SetData a tap
	/// reports the new card.
	/// </summary>
	public void SetInputDelegate(Action<int> inputDelegate)
	{
		thumbnailButton.SetInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			{
				inputDelegate(CardId.Value);
			}
		});
	}

	/// <summary>
	/// True when the label holds a move type other than 0. When no unit holds the card, the type is
	/// null and the result is false.
	/// </summary>
	private bool IsMoveBusy()
	{
        if (MoveTypeLabel.GetMoveType.HasValue)
        {
            return (MoveTypeLabel.GetMoveType.Value != 0);
        }
		return false;
	}

	/// <summary>
	/// True only when this card's unit is the unit being edited.
	/// </summary>
	private bool IsCurrentUnit()
	{
		Unit unit	= GameModel.Current.Card.Units.GetByCardId(CardId.Value);
		return unit != null && GameModel.Current.Card.EditingUnitId == unit.UnitId;
	}

	/// <summary>
	/// Shows the loading animation and a placeholder region from the frame atlas, then requests the
	/// texture. The callback may arrive after the view is destroyed or reused for another card.
	/// Unity's null check skips destroyed views, and the character comparison drops a texture for
	/// an older card. In that case the loading icon stays until the matching load finishes.
	/// </summary>
	private void LoadThumbnailIllust(int character_id)
	{
		loadingIcon.Hide(false);
        loadingIcon.PlayAnim(0);	//create thumbnail's loading anime

        illustSprite.renderer.material = frameSprite.renderer.material;
		illustSprite.SetUVs(new Rect(0.75f, 0.3671875f, 0.25f, 0.30664062f));

		// The thumbnail material is loaded once per view and then reused.
		if(cardTumbMaterial == null)
			cardTumbMaterial = Resources.Load("Card/Materials/CardThumbnail") as Material;

		// Supplies the texture number passed to the loader and the rectangle that SetThumbIllust
		// shows from that texture.
		CardThumbnailIndex mstData = new CardThumbnailIndex(character_id);

        Debug.Log("id: " + mstData);
        Debug.Log("char: " + character_id);

        GameModel.Current.AssetLoader.GetCardThumbnail(mstData.Number,
            delegate(Texture tex)
            {
                if (this != null)
                {
                    CardMasterPair pairMaster = GameModel.Current.Card.Cards.GetCardAndMaster(this.CardId.Value);
                    Debug.Log("masterPair: " + pairMaster.Master.CharacterId);
                    if (character_id == pairMaster.Master.CharacterId)
                    {
                        Debug.Log("masterPair: " + pairMaster.Master.CharacterId);
                        Debug.Log("char: " + character_id);
                        Debug.Log("character_id Equals pairMaster and set thumbnail");

                        SetThumbIllust(new Rect(mstData.U, mstData.V, mstData.Width, mstData.Height), tex);
                        loadingIcon.Hide(true);
                    }
                }
            });

        Debug.Log("id #: " + mstData.Number);
    }

	/// <summary>
	/// Swaps the illustration from the placeholder frame material to the thumbnail material, then
	/// points it at the loaded texture region.
	/// </summary>
	private void SetThumbIllust(Rect rect, Texture tex)
	{
		illustSprite.renderer.material = cardTumbMaterial;
		illustSprite.renderer.material.mainTexture = tex;
		illustSprite.SetUVs(rect);
	}

	/// <summary>
	/// Rarity 3 gives index 2.
	/// </summary>
	private void SetFrame(int rarity)
	{
		int num = rarity - 1;
		frameSprite.SetUVs(CardThumbnailView.CardThumbFrameUVs[num]);
	}

	private void SetElement(int element)
	{
		int num = element - 1;
		elementSprite.SetUVs(CardThumbnailView.CardThumbElementUVs[num]);
	}

	/// <summary>
	/// D2 pads to two digits, so cost 5 shows as 05.
	/// </summary>
	private void SetCost(int cost)
	{
		costTextSprite.Text = cost.ToString("D2");
	}

	/// <summary>
	/// The shown number includes the troop bonus only when the view model says so. The color always
	/// compares power without the bonus against the card's limit: with a limit of 500, a bare power
	/// of 480 takes the first color and 500 the second. The rank icon comes from the base combat
	/// power, clamped so rank 7 uses index 4.
	/// </summary>
	private void SetCombatPower(CardCharacter card)
	{
		int combatPower = GameModel.Current.Card.GetCombatPower (card.CardId, _vm.IsIncludeTroopBonus);
		int combatPower2 = GameModel.Current.Card.GetCombatPower(card.CardId, false);
        int limitPow = GameModel.Current.Card.GetLimitCombatPower(card.CardId);
        string color = combatPower2 < limitPow ? "[#24162A]" : "[#E00000]";
		combatPowerTextSprite.Text = ( color + combatPower.ToString() );
        int combatPowerRankNo = GameModel.Current.Master.GetCombatPowerRank(card.BaseCombatPower);
		if (combatPowerRankNo >= CardThumbnailView.CardThumbCombatPowerUVs.Length)
		{
			combatPowerRankNo = CardThumbnailView.CardThumbCombatPowerUVs.Length - 1;
		}
		combatPowerRankSprite.SetUVs(CardThumbnailView.CardThumbCombatPowerUVs[combatPowerRankNo]);
	}

	/// <summary>
	/// The count is blanked when the view model excludes the troop bonus. Otherwise its color shows
	/// whether this card has training in the troop queue.
	/// </summary>
	private void SetTroops(int troops)
	{
		string empty = string.Empty;
        if (GameModel.Current.Card.TroopQueue.CheckTraining(CardId.Value))
        {
            empty = "[#FF3C3C]";
        }
        else
        {
            empty = "[#24162A]";
        }

        troopTextSprite.Text = _vm.IsIncludeTroopBonus ? (empty + troops.ToString()) : string.Empty;
	}

	/// <summary>
	/// HP ratio is nowHp over maxHp, or 0 when maxHp is zero or less. For example, 30 of 40 gives
	/// 0.75. The bar is white only at 1, lighter grey at or above the required deck ratio, and
	/// darker grey below it. Morale is read as a percentage, so 100 fills the bar and only exactly
	/// 1 draws it white.
	/// </summary>
	private void SetStatusBar(CardCharacter card)
	{
		int nowHp = GameModel.Current.Card.Cards.GetNowHp(card.CardId);
		int maxHp = GameModel.Current.Card.Cards.GetMaxHp(card.CardId);
		float num = (maxHp <= 0) ? 0f : ((float)nowHp / (float)maxHp);
        double num2 = GameModel.Current.User.RequiredHpRatioForDeck;
        this.hpBar.Value = num;
        if ( num >= 1.0f )
        {
            this.hpBar.SetColor(new Color(1.0f, 1.0f, 1.0f));
        }
        else if ( num >= num2 )
        {
            this.hpBar.SetColor(new Color(0.75f, 0.75f, 0.75f));
        }
        else
        {
            this.hpBar.SetColor(new Color(0.5f, 0.5f, 0.5f));
        }

        float num3 = (float)GameModel.Current.Card.Cards.GetNowMorale(card.CardId) * 0.01f;
		this.staminaBar.Value = num3;
		
        this.staminaBar.SetColor(( num3 == 1.0f ? new Color(1.0f, 1.0f, 1.0f) : new Color(0.5f, 0.5f, 0.5f) ) );
    }

	public void SetOverlayColor(OverlayStatus status)
	{
		switch (status)
		{
		case OverlayStatus.ENABLE:
			illustSprite.SetColor(new Color(1.0f, 1.0f, 1.0f));
			setStatusSprite.Hide(true);
			break;
        case OverlayStatus.DISABLE:
            illustSprite.SetColor(new Color(0.35f, 0.35f, 0.35f));
			setStatusSprite.SetUVs(new Rect(0.875f, 0.875f, 0.08203125f, 0.03515625f));
			setStatusSprite.Hide(false);
			break;
		case OverlayStatus.ENGAGED:
            illustSprite.SetColor(new Color(0.7f, 0.5f, 0.0f));
			setStatusSprite.SetUVs(new Rect(0.75f, 0.875f, 0.08203125f, 0.03515625f));
			setStatusSprite.Hide(false);
			break;
		default:
			break;
		}
	}
}
