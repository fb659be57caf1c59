/*
 * Carries the sub world's fetched cards and id into the deck view.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.RPC;

	//TakeOverCardsデッキ画面のViewModelです
	public class TakeOverCardsViewModel
	{
		public List<CardCharacter> SubWorldCardCharacter;

		public int worldId;
	}
