/*
 * Keeps the client's map state: a WorldMap cache sized 1001, a TerritoryQueue, and the square size
 * used for map fetches. GetMap shows the loading indicator and calls Game.Api.GetMapAsync. When
 * the call completes, it always ends the indicator, and only on success writes the returned tiles
 * into the WorldMap and then marks that square as loaded. The TerritoryQueue is ticked with
 * Game.Now from the interval updater. The remaining helpers classify a tile's relation, build its
 * rank label, and compute its production from master data, scaling hourly money and mana by a
 * percentage bonus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solleren.IteratorTasks;
using FennoRo.Map;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using UnityEngine;

namespace FennoRo.Models
{
	public class MapModel : ModelBase// マップモデル
	{
		public MapModel(GameModel gameModel) : base(gameModel)
		{
			// Size 1001 gives coordinates -500..500 around a centre offset of 500, which matches
			// WorldMap.WholeRange.
			_worldMap = new WorldMap(1001, gameModel);
			_territoryQueue = new TerritoryQueue(gameModel);
			// Starting at 1 means GetMap(x, y) fetches a single tile until some call passes a
			// larger size.
			LoadMapSize = 1;
		}

		public Point CurrentTilePoint { get; set; }

		public WorldMap WorldMap { get { return _worldMap; } }
		public TerritoryQueue TerritoryQueue { get { return _territoryQueue; } }

		/// <summary>
		/// ワールドマップ情報のリセット
		/// </summary>
		public void ResetWorldMap()
		{
			_worldMap.ResetWorldMap();
		}
		public bool isTileDetail { get; set; }

		public bool IsSortieView { get; set; }

		protected override IEnumerable<IDisposable> RegisterIntervalUpdate(IUpdater updater)
		{
			// The updater runs the territory queue at an interval of 30, passing the game clock
			// each time.
			yield return updater.RegisterIntervalUpdate(30, () => _territoryQueue.Update(Game.Now));
		}

		public int LoadMapSize { get; set; }

		public void GetMap(int centerX, int centerY)
		{
            // This reuses whatever size the last three-argument GetMap call stored.
            GetMap(centerX, centerY, LoadMapSize);
		}

        public void GetMapOnePanel(int centerX, int centerY)
        {
            // This goes through the three-argument overload, so LoadMapSize is also set back to 1.
            GetMap(centerX, centerY, 1);
        }

		public struct TileProductResource
		{
			public float Money;
			public float Mana;
			public float Crystal;

			public TileProductResource(float money, float mana, float crystal)
			{
				this.Money = money;
				this.Mana = mana;
				this.Crystal = crystal;
			}
		}

		//拠点として存在するタイルに対する情報
		public MapDetailRelationType GetMapDetailRelation(MapTileData tile)
		{
			// Relation 1 is split by village type: sortie territory becomes OwnTerritory, the
			// territory and occupation types become OwnVillage, and castle and Kachinko both
			// become OwnCastle. Relation 2 is alliance, 3 is non-aggression, 4 is NPC and 5 is
			// enemy. Relation 1 with any other village type matches none of the later checks and
			// ends as None.
			MapDetailRelationType rlType = MapDetailRelationType.None;
			if (tile.Detail == null) { 
				//空き地ですね。
				rlType = MapDetailRelationType.EmptyTerritory;
			}else{
				//自分
				if(tile.Detail.RelationType == 1 && tile.Detail.Village.VillageType == (int)MapVillageType.SortieTerritory){
					rlType = MapDetailRelationType.OwnTerritory;
				}else if (tile.Detail.RelationType == 1 && (tile.Detail.Village.VillageType == (int)MapVillageType.Territory || tile.Detail.Village.VillageType == (int)MapVillageType.OccupationTerritory)) {
					rlType = MapDetailRelationType.OwnVillage;
				}else if(tile.Detail.RelationType == 1 && tile.Detail.Village.VillageType == (int)MapVillageType.Castle){
					rlType = MapDetailRelationType.OwnCastle;
				}else if(tile.Detail.RelationType == 1 && tile.Detail.Village.VillageType == (int)MapVillageType.KachinkoTerritory){
					rlType = MapDetailRelationType.OwnCastle;
				}else if(tile.Detail.RelationType == 5){
					rlType = MapDetailRelationType.EnemyTerritory;
				}else if(tile.Detail.RelationType == 3){
					rlType = MapDetailRelationType.NonAggressionTerritory;
				}else  if(tile.Detail.RelationType == 2){
					rlType = MapDetailRelationType.AllianceTerritory;
				}else  if(tile.Detail.RelationType == 4){
					rlType = MapDetailRelationType.NpcTerritory;
				}else{
					rlType = MapDetailRelationType.None;
				}
			}

			return rlType;
		}

		public List<string> GetTileRankString(MapTileData tile)
		{
			var ret = new List<string> ();

			// The result is always a two-item list of label then value. A detail with an NPC power
			// uses the NPC fort label. A detail with a non-null RelationType otherwise shows
			// TilePower. A detail whose RelationType is null, or a bare tile with TilePower 0 or
			// less, gets "--".
			if (tile.Detail != null) { 
				if (tile.Detail.RelationType != null) {
					if (tile.Detail.Village.NpcPower != null) {
						ret.Add (TermDefinition.Instance.NPCFortRank);
						ret.Add (tile.Detail.Village.NpcPower.ToString ());
						return ret;
					}
					else if (tile.Detail.Village.VillageType != (int)MapVillageType.Castle) { 
							ret.Add(TermDefinition.Instance.TileRank);
							ret.Add(tile.TilePower.ToString());
						return ret;
						}else if(tile.Detail.Village.VillageType != (int)MapVillageType.KachinkoTerritory) { 
							//城
							ret.Add(TermDefinition.Instance.TileRank);
							ret.Add(tile.TilePower.ToString());
						return ret;
						}
				}
			}else if (tile.TilePower > 0) {
				ret.Add(TermDefinition.Instance.TileRank);
				ret.Add(tile.TilePower.ToString());
				return ret;
			}
			//その他
			ret.Add(TermDefinition.Instance.TileRank);
			ret.Add("--");
			return ret;
		}
			

		public Task<GetMapResponse> GetMap(int centerX, int centerY, int size)
		{
			// The size is stored first, so later two-argument GetMap calls reuse it even if this
			// request fails.
			LoadMapSize = size;

			GameModel.Current.IndicatorController.BeginIndicator();

			var task = Game.Api.GetMapAsync(centerX, centerY, size).OnComplete(t => {
				// The indicator ends before the error check, so it is balanced on failure as well.
				GameModel.Current.IndicatorController.EndIndicator();
				if (t.Error == null) {
					// LoadMapTile may clear the whole cache and its flags. Marking the square
					// afterwards keeps this square's flags set.
					_worldMap.LoadMapTile(t.Result.MapTile, centerX, centerY, size);
					_worldMap.SetLoadedFlag(centerX, centerY, size);
				}
			});
			// The task is started here and returned so callers can chain further work on the
			// response.
			Game.StartTask(task);
			return task;
		}

		private IEnumerator ParseTileInfoId(string mapTileInfo)
		{
			yield return null;
		}

		public float GetResourceProduct(int product, float bonus)
		{
			// The multiplication uses float, so nothing is truncated. For example, product 120
			// with bonus 25 gives 120 * 125 / 100 = 150.
			return product * (100 + bonus) / 100;
		}

		public TileProductResource GetTileProductResource(MapTileData tile)
		{
			if (tile.Detail != null) {

				// A tile with detail is matched by its panel pattern and gets the territory
				// level's BonusMaterial when a village level exists. A tile without detail is
				// matched by its outline id and gets no bonus.
				var mst = GameModel.Current.Master.MapTiles.Data.Find(x => x.PanelPatternId == tile.Detail.PanelPatternId);

				if(tile.Detail.Village.VillageLevel.HasValue){
					var territoryMst = GameModel.Current.Master.GetTerritoryLevelMaster(tile.Detail.Village.VillageLevel.Value);
					return GetTileProductResource(mst, territoryMst.BonusMaterial);
				}else{
					return GetTileProductResource(mst, 0);
				}
			} else {
				var mst = GameModel.Current.Master.MapTiles.Data.Find(x => x.MapTileInfoId == tile.OutlineID);
				return GetTileProductResource(mst, 0);
			}
		}

		public TileProductResource GetTileProductResource(MapTileMaster mapTile, float bonus)
		{
			float money;
			if (mapTile.HourMoney != null) {
				money = GetResourceProduct ((int)mapTile.HourMoney, bonus);
			} else {
				money = 0;
			}

			float mana;
			if (mapTile.HourMana != null) {
				mana = GetResourceProduct ((int)mapTile.HourMana, bonus);
			} else {
				mana = 0;
			}
			// Daily crystal ignores the bonus. Any null master value counts as 0.
			return new TileProductResource (money, mana, mapTile.DayCrystal != null ? (int)mapTile.DayCrystal : 0);

		}

		private readonly WorldMap _worldMap;

		private TerritoryQueue _territoryQueue;
	}

}
