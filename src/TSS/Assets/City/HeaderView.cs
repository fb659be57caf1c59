/*
 * Drives the city header: localized captions for gold, mana, crystal and population, and the
 * current amounts beside them. Start fills the captions, then passes GameModel.Current to SetGame
 * and computes population once. SubscribeModel attaches the resource, facility queue and
 * village-load handlers, and raises a resource update at once so the amounts appear without
 * waiting. Gold and mana show current against maximum plus combined hourly income. Population is a
 * sum over villages, redone whenever the facility queue changes or villages load.
 */
using UnityEngine;

using FennoRo;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using System.Collections.Generic;

public class HeaderView : GameEventDrivenBehavior {
	[SerializeField]
	private SpriteText goldLabel;

	[SerializeField]
	private SpriteText manaLabel;
	
	[SerializeField]
	private SpriteText crystalLabel;
	
	[SerializeField]
	private SpriteText populationLabel;
	
	[SerializeField]
	private SpriteText goldAmount;
	
	[SerializeField]
	private SpriteText goldBonusAmount;
	
	[SerializeField]
	private SpriteText manaAmount;
	
	[SerializeField]
	private SpriteText manaBonusAmount;
	
	[SerializeField]
	private SpriteText crystalAmount;
	
	[SerializeField]
	private SpriteText populationAmount;
	
	[SerializeField]
	private Color bonusColor;
	
	[SerializeField]
	private Color chargeColor;

	/// <summary>
	/// Captions come from TermDefinition before model binding. Population is computed here because
	/// SubscribeModel only triggers the resource refresh, not a population count.
	/// </summary>
	private void Start() {
		goldLabel.Text = TermDefinition.Instance.Gold;
		manaLabel.Text = TermDefinition.Instance.Mana;
		crystalLabel.Text = TermDefinition.Instance.Crystal;
		populationLabel.Text = TermDefinition.Instance.Population;
		SetGame(GameModel.Current);
		UpdatePopulation();
		
		// mobageモード時は村の総人口NumがA村よりも右側にオーバーフローした為調整を行う
		if(GameModel.Current.MobageMode)
		{
			populationAmount.transform.localPosition = new Vector3(205f, -5f, -1f);
		}
	}

	protected override void SubscribeModel(GameModel.ChildModels model) {
		CityModel city = model.City;
		city.ResourceUpdated += OnResourceUpdated;
		// Raising right after attaching makes OnResourceUpdated run now with the city's current
		// values.
		city.RaiseUpdateResource();
		city.FacilityQueue.Updated += OnFacilityQueueUpdated;
		
		city.Villages.Loaded += OnVillageLoaded;
	}

	/// <summary>
	/// Mirrors SubscribeModel handler for handler, so a replaced or torn-down view gets no further
	/// callbacks.
	/// </summary>
	protected override void UnsubscribeModel(GameModel.ChildModels model) {
		CityModel city = model.City;
		city.ResourceUpdated -= OnResourceUpdated;
		city.FacilityQueue.Updated -= OnFacilityQueueUpdated;
		
		city.Villages.Loaded -= OnVillageLoaded;
	}

	public void OnResourceUpdated(ResourceStatus resource) {
		// The current amount is evaluated at GameModel.Current.Now, so it includes accrual since
		// the stored snapshot, and is shown as "current / max", for example "1200 / 5000".
		goldAmount.Text = resource.GetCurrentMoney(GameModel.Current.Now) + " / " + 
			resource.MaxResource.Money;
		
		// Income is the sum of base, bonus and charge-bonus hourly gold: 100 + 20 + 0 shows "120".
		goldBonusAmount.Text = (resource.HourMoney + resource.BonusHourMoney + resource.ChargeBonusHourMoney).ToString();
		
		// Any nonzero charge bonus selects chargeColor; otherwise bonusColor is used, even when
		// every bonus is zero.
		Color goldBoundG = resource.ChargeBonusHourMoney != 0 ?
			chargeColor : bonusColor;
			
		goldBonusAmount.SetColor(goldBoundG);

		manaAmount.Text = resource.GetCurrentMana(GameModel.Current.Now) + " / " + 
			resource.MaxResource.Mana;
		manaBonusAmount.Text = (resource.HourMana + 
			resource.BonusHourMana + resource.ChargeBonusHourMana).ToString();
		
		Color manaBoundG = resource.ChargeBonusHourMana != 0 ?
			chargeColor : bonusColor;
		
		manaBonusAmount.SetColor(manaBoundG);

		// Crystal has no maximum or rate here, only the stored current value.
		crystalAmount.Text = resource.CurrentResource.Crystal.ToString();
	}
	
	/// <summary>
	/// Sums Population over every village in the city, not just the current one. An empty village
	/// list shows "0".
	/// </summary>
	private void UpdatePopulation()
	{
		var villages = GameModel.Current.City.Villages;
        int allPopulation = 0;
        foreach (var village in villages)
        {
            allPopulation = allPopulation + village.Population;
        }
        populationAmount.Text = allPopulation.ToString();
	}
	
	/// <summary>
	/// The update kind and items are ignored; any queue change triggers a full recount.
	/// </summary>
	private void OnFacilityQueueUpdated(QueueUpdateType updateType, IEnumerable<QueueFacility> items)
	{
        UpdatePopulation();
	}

    private void OnVillageLoaded(IEnumerable<Village> villages)
    {
        UpdatePopulation();
    }
}
