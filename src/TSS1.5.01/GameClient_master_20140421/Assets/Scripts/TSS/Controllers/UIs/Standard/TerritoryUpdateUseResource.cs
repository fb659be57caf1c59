/*
 * Shows a description together with money, mana and crystal amounts for a territory level. One
 * overload derives the amounts from the tile master and the level's BonusMaterial through
 * GetTileProductResource. The other overload shows the numbers it is given. Neither adds a
 * per-hour or per-day suffix.
 */
using UnityEngine;
using FennoRo.RPC;
using FennoRo.Models;

public class TerritoryUpdateUseResource : MonoBehaviour {

    [SerializeField]
    SpriteText descriptionText;
    [SerializeField]
    ResourceCountView moneyView;
    [SerializeField]
    ResourceCountView manaView;
    [SerializeField]
    ResourceCountView crystalView;

    public void SetData(string message, MapTileMaster tileMaster, TerritoryLevelMaster levelMaster)
    {
        descriptionText.Text = message;
        MapModel map = GameModel.Current.Map;
        // The level master provides only its BonusMaterial. The base output comes from the tile
        // master.
        var result = map.GetTileProductResource(tileMaster, levelMaster.BonusMaterial);
        moneyView.SetData(ResourceCountView.ImageType.Gold, result.Money.ToString());
        manaView.SetData(ResourceCountView.ImageType.Mana, result.Mana.ToString());
        crystalView.SetData(ResourceCountView.ImageType.Crystal, result.Crystal.ToString());
    }

    public void SetData(string message, int money, int mana, int crystal)
    {
        descriptionText.Text = message;
        moneyView.SetData(ResourceCountView.ImageType.Gold, money.ToString());
        manaView.SetData(ResourceCountView.ImageType.Mana, mana.ToString());
        crystalView.SetData(ResourceCountView.ImageType.Crystal, crystal.ToString());
    }
}
