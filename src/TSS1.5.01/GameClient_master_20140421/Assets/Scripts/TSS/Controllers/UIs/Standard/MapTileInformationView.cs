/*
 * Fills a tile information panel with localized captions and the values of one map tile: level,
 * staying power, population, panel counts, rank, defence bonus and resource output. Display waits
 * until the map-tile master data has loaded, then DisplayInternal resets every value to a
 * placeholder and fills in whatever the tile's data supports. It reads the tileData argument, the
 * tile stored in the world map at the given position, and the master record matched by outline id
 * or panel-pattern id. One of two child groups is shown by setting its scale to one while the
 * other is scaled to zero.
 */
using UnityEngine;
using FennoRo.Map;
using FennoRo.RPC;
using FennoRo.Constant;
using FennoRo.Models;
using FennoRo.Views;
using FennoRo.Infrastructure;
using FennoRo.ViewModels;
using Solleren.IteratorTasks;

public class MapTileInformationView : MonoBehaviour {

    /// <summary>
    /// Two alternative groups. Only one is visible at a time, and the switch is made through
    /// localScale rather than by activating or deactivating them.
    /// </summary>
    [SerializeField]
    GameObject forNonVillageObject = null;
    [SerializeField]
    GameObject forVillageObject = null;
    [SerializeField]
    SpriteText tileLevelLabel = null;
    [SerializeField]
    SpriteText tileLevel = null;
    [SerializeField]
    SpriteText stayingPowerLabel = null;
    [SerializeField]
    SpriteText stayingPower = null;
    [SerializeField]
    SpriteText populationLabel = null;
    [SerializeField]
    SpriteText population = null;
    [SerializeField]
    SpriteText populationUnit = null;
    [SerializeField]
    SpriteText tilesLabel = null;
    [SerializeField]
    SpriteText expansionNumLabel = null;
    [SerializeField]
    SpriteText expansionNum = null;
    [SerializeField]
    SpriteText tileRankLabel = null;
    [SerializeField]
    SpriteText tileRank = null;
    [SerializeField]
    SpriteText defenseBonusLabel = null;
    [SerializeField]
    SpriteText defenseBonus = null;
    [SerializeField]
    SpriteText resourcesLabel = null;
    [SerializeField]
    ResourceCountView moneyView;
    [SerializeField]
    ResourceCountView manaView;
    [SerializeField]
    ResourceCountView crystalView;

	/// <summary>
	/// Sets the fixed captions once. The value fields stay untouched until DisplayInternal fills
	/// them.
	/// </summary>
	void Start() {
        tileLevelLabel.Text = TermDefinition.Instance.TileLevel;
        stayingPowerLabel.Text = TermDefinition.Instance.StayingPower;
        populationLabel.Text = TermDefinition.Instance.Population;
        populationUnit.Text = TermDefinition.Instance.PopulationUnit;
        tilesLabel.Text = TermDefinition.Instance.EmptyPanelNum;
        // Joins two terms with a slash so the caption matches the "normal / expansion" pair that
        // SetPanelCount writes.
        expansionNumLabel.Text = string.Format("{0}/{1}", TermDefinition.Instance.BefoerExpansion, TermDefinition.Instance.AfterExpansion);
        tileRankLabel.Text = TermDefinition.Instance.TileRank;
        defenseBonusLabel.Text = TermDefinition.Instance.BonusDefense;
        resourcesLabel.Text = TermDefinition.Instance.ProductionResourceNum;
	}

    /// <summary>
    /// Clears values left from a previously shown tile, so fields that the new tile cannot fill
    /// show placeholders instead of stale data.
    /// </summary>
    void ResetInformation()
    {
        tileLevel.Text = "--";
        stayingPower.Text = "--";
        population.Text = "--";
        expansionNum.Text = "0 / 0";
        // Restored because DisplayInternal overwrites this label with the rank string of the
        // current tile.
        tileRankLabel.Text = TermDefinition.Instance.TileRank;
        defenseBonus.Text = "--";
        tileRank.Text = "--";

        forNonVillageObject.transform.localScale = new Vector3(1, 1, 1);
        forVillageObject.transform.localScale = new Vector3(0, 0, 0);
    }

    public void Display(FennoRo.Models.Point pos, MapTileData tileData)
    {
        // DisplayInternal reads MapTiles.Data, so it runs only once the master data is available.
        // The completion result itself is ignored.
        GameModel.Current.Master.AwaitMapTiles().OnComplete((_) => DisplayInternal(pos, tileData));
    }

    public void DisplayInternal(FennoRo.Models.Point pos, MapTileData tileData)
    {
        ResetInformation();

        MapTileData detail = GameModel.Current.Map.WorldMap[pos.X, pos.Y];
        var mapTileMasters = GameModel.Current.Master.MapTiles.Data;

        // Looks up the master by outline id first. When the tile has Detail, the panel-pattern
        // match replaces it. If neither matches, tileMaster stays null and the early return below
        // is taken.
        var tileMaster = mapTileMasters.Find(x => x.MapTileInfoId == tileData.OutlineID);
        if (tileData.Detail != null) {
            tileMaster = mapTileMasters.Find(x => x.PanelPatternId == tileData.Detail.PanelPatternId);
        }

        // When the detail carries a relation type and an NPC power, resources and panel counts are
        // forced to zero instead of being read from the master.
        if (tileData.Detail != null && tileData.Detail.RelationType != null && tileData.Detail.Village.NpcPower != null) {
            SetResources(0, 0, 0);
            SetPanelCount(0, 0);
        }else {
            if (tileMaster != null) {
                var resources = GameModel.Current.Map.GetTileProductResource(tileData);
                SetResources((int)resources.Money, (int)resources.Mana, (int)resources.Crystal);
                SetPanelCount(tileMaster.PanelCount, tileMaster.ExpandPanelCount);
            }else {
                // With no master record, the resource views show "-1/h", "-1/h" and "-1/d". Every
                // other field keeps the placeholder set by ResetInformation.
                SetResources(-1, -1, -1);
                return;
            }
        }

        if (tileData.Detail != null) {
            if (tileData.Detail.Village != null) {
                // The level is shown only when VillageLevel is set and the world-map tile's
                // RelationType equals 1. Every other case shows "??".
                if (tileData.Detail.Village.VillageLevel != null && detail.Detail.RelationType == 1) {
                    tileLevel.Text = tileData.Detail.Village.VillageLevel.ToString();
                } else {
                    tileLevel.Text = "??";
                }
            } else {
                tileLevel.Text = "??";
            }
        }

        if (tileData.Detail != null) {
            // If the village is one of the player's own city villages, its live staying power is
            // shown. Otherwise the NPC values carried in the tile detail are used, or "??/??" when
            // either of them is missing.
            var village = GameModel.Current.City.Villages.GetById(detail.Detail.Village.VillageId);
            var tileDetail = tileData.Detail.Village;
            if (village != null) {
                stayingPower.Text = village.StayingPowerCurrent.ToString() + "/" + village.StayingPowerMax.ToString();
            } else {
                if (tileDetail.NpcStayingPowerCurrent != null && tileDetail.NpcStayingPowerMax != null)
                    stayingPower.Text = tileDetail.NpcStayingPowerCurrent + "/" + tileDetail.NpcStayingPowerMax;
                else
                    stayingPower.Text = "??/??";
            }

            if (tileDetail.Population != null) {
                population.Text = tileDetail.Population.ToString();
            } else {
                population.Text = "--";
            }
            // Non-territory village types show the village group. Territories keep the non-village
            // group.
            if (detail.Detail.Village.VillageType != (int)VillageType.CODE_VILLAGE_ATTRIBUTE_TERRITORY) {
                forNonVillageObject.transform.localScale = new Vector3(0, 0, 0);
                forVillageObject.transform.localScale = new Vector3(1, 1, 1);
            } else {
                forNonVillageObject.transform.localScale = new Vector3(1, 1, 1);
                forVillageObject.transform.localScale = new Vector3(0, 0, 0);
            }

            
        }

        
        // GetTileRankString returns a pair: element 0 becomes the caption and element 1 the value.
        // MapTileOutlineView uses the same pair for its title.
        var tileRankInfo = GameModel.Current.Map.GetTileRankString(tileData);
        tileRankLabel.Text = tileRankInfo[0];
        tileRank.Text = tileRankInfo[1];

        if (tileData.Detail != null) {
            // With RelationType 1 and a level, the bonus comes from that level's territory master.
            // For example, if the level-3 master has BonusDefense 10, the text reads "+10%".
            if (detail.Detail.RelationType == 1) {
                if (detail.Detail.Village.VillageLevel != null) {
                    int bonusDefense = GameModel.Current.Master.GetTerritoryLevelMaster((int)detail.Detail.Village.VillageLevel).BonusDefense;
                    defenseBonus.Text = "+" + bonusDefense + "%";
                } else
                    defenseBonus.Text = "+0%";
            } else {
                defenseBonus.Text = "??%";
            }
        }
    }

    /// <summary>
    /// Appends the rate unit: money and mana are per hour, crystal per day. For example, (120, 40,
    /// 2) shows "120/h", "40/h" and "2/d".
    /// </summary>
    void SetResources(int moneyCount, int manaCount, int crystalCount)
    {
        moneyView.SetData(ResourceCountView.ImageType.Gold, moneyCount + "/h");
        manaView.SetData(ResourceCountView.ImageType.Mana, manaCount + "/h");
        crystalView.SetData(ResourceCountView.ImageType.Crystal, crystalCount + "/d");
    }

    /// <summary>
    /// For example, (5, 8) gives "5 / 8", the same format as the "0 / 0" reset value.
    /// </summary>
    void SetPanelCount(int normal, int expansion) {
        expansionNum.Text = string.Format("{0} / {1}", normal, expansion);
    }
}
