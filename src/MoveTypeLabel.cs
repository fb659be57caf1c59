/*
 * Shows the movement state of the unit holding a given card, and keeps it current from unit
 * Replace events. SetData stores the card id and reads that card's unit. UnitUpdate refreshes the
 * label when a replaced unit holds the card in any of its three slots. The stored move type is
 * exposed for CardThumbnailView, which treats any nonzero value as busy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoRo.Models;
using static FennoRo.Models.UnitSet;
using FennoRo.Infrastructure;
using FennoRo.RPC;
using FennoRo.Constant;

public class MoveTypeLabel : GameEventDrivenBehavior
{

		private SpriteText text;
		private SimpleSprite sprite;
		private int CardId;
        /// <summary>
        /// Null when no unit holds the card; otherwise the unit's raw move type.
        /// </summary>
        private int? moveType = null;

        public int? GetMoveType
        {
            get { return moveType; }
        }

	private void Awake ()
	{
		this.text = base.gameObject.GetComponentInChildren<SpriteText> ();
		this.sprite = base.gameObject.GetComponent<SimpleSprite> ();
		this.sprite.SetUVs (new Rect (0.00390625f, 0.875f, 0.2421875f, 0.0703125f));
	}

	protected override void SubscribeModel (GameModel.ChildModels model)
	{
		model.Card.Units.Updated += this.UnitUpdate;
	}

	protected override void UnsubscribeModel (GameModel.ChildModels model)
	{
		model.Card.Units.Updated -= this.UnitUpdate;
	}

	private void Start ()
	{
		this.SetGame (GameModel.Current);
	}

	private void Update ()
	{
	}

	/// <summary>
	/// Does nothing before Awake has found the text component, so a call made earlier leaves the
	/// card id unset.
	/// </summary>
	public void SetData (int cardId)
	{
		if (this.text == null) {
			return;
		}
		this.CardId = cardId;
		Unit unit = GameModel.Current.Card.Units.GetByCardId (this.CardId);
		this.SetMoveType (unit);
	}

	/// <summary>
	/// Handles only Replace updates. A unit with this card in its front, middle or back slot
	/// refreshes the label.
	/// </summary>
	private void UnitUpdate (EntitySet<Unit>.EntitySetUpdateType type, IEnumerable<Unit> items)
	{
		if (type != EntitySet<Unit>.EntitySetUpdateType.Replace) {
			return;
		}
		foreach (Unit current in items) {
			if (current.FrontCardId == this.CardId
				|| current.MiddleCardId == this.CardId
				|| current.BackCardId == this.CardId) {
				this.SetMoveType (current);
			}
		}
	}

	/// <summary>
	/// Clears first, so a missing unit leaves empty text and a null type. The badge sprite is
	/// hidden when there is no unit or the move type is 0.
	/// </summary>
	private void SetMoveType (Unit unit)
	{
        moveType = null;
        this.text.Text = string.Empty;
		if (unit != null) {
			this.text.Text = GetMoveTypeString ((MoveType)unit.MoveType);
            moveType = unit.MoveType;
		}
        bool flag = moveType.HasValue ? (moveType.Value == 0) : true;
		this.sprite.Hide (flag);
	}

	/// <summary>
	/// Stay and any unlisted value give an empty string. The other values map to their term text.
	/// </summary>
	public static string GetMoveTypeString (MoveType mType)
	{
		string result = string.Empty;
		switch (mType) {
		case MoveType.Stay:
			result = string.Empty;
			break;
		case MoveType.ReInforcement:
			result = TermDefinition.Instance.ReinforceTroopsIsDispatching;
			break;
		case MoveType.Attack:
			result = TermDefinition.Instance.TroopsIsDispatching;
			break;
		case MoveType.UnitReturn:
			result = TermDefinition.Instance.TroopsIsReturning;
			break;
		case MoveType.StayOther:
			result = TermDefinition.Instance.ReinforceTroopsWaiting;
			break;
		case MoveType.Dungeon:
			result = TermDefinition.Instance.TroopsIsHunting;
			break;
		default:
			break;
		}
		return result;
	}
}
