/*
 * Chooses which region of the map-tile sprite sheet a tile draws. GetSpritePosition classifies a
 * MapTileData into a MapTileSpriteType and looks up its UV rect in
 * Constants.MapTileSpritePositionsTable. Tiles with village detail are classed by village type,
 * background id and population. MagicSt villages, and village types with no case below, fall
 * through to the classification by tile type and power. GetTileElement separately turns tile or
 * card element values into zero-based indices.
 */
using System;

using UnityEngine;

using FennoRo.Constant;
using FennoRo.Map;
using FennoRo.Models;
using FennoRo.RPC;

namespace FennoRo.Views
{
    public class MapTileViewModel
    {
        /// <summary>
        /// Power ranks: exactly 1 gives Plain1, below 3 gives Plain2, below 5 tier 1, below 8 tier
        /// 2, and anything else tier 3. A Money tile with power 4 gives Gold1. Power 0 gives
        /// Plain2, since only equality with 1 yields Plain1.
        /// </summary>
        private const int RankPowerThresholdlowest = 1;
        private const int RankPowerThresholdLow = 3;
        private const int RankPowerThresholdMiddle = 5;
        private const int RankPowerThresholdHigh = 8;

        /// <summary>
        /// A village population under 100 picks the smallest building sprite, under 500 the middle
        /// one, and 500 or more the largest.
        /// </summary>
        private const int PopulationThresholdLow = 100;
        private const int PopulationThresholdHigh = 500;

        public static Rect GetSpritePosition(MapTileData data)
        {
            MapTileSpriteType spriteType = GetMapTileSpriteType(data);
            return Constants.MapTileSpritePositionsTable[spriteType];
        }

        /// <summary>
        /// The same Base rect that unmatched tile types get from the classifier.
        /// </summary>
        public static Rect LoadingSpritePosition
        {
            get { return Constants.MapTileSpritePositionsTable[MapTileSpriteType.Base]; }
        }

        public static Rect BlockSpritePosition
        {
            get { return Constants.MapTileSpritePositionsTable[MapTileSpriteType.Block]; }
        }



        private static MapTileSpriteType GetMapTileSpriteType(MapTileData data)
        {
            if (data.Detail != null)
            {
                return GetMapTileSpriteType(data.Detail, data.TileType, data.TileElement, data.TilePower);
            }
            else
            {
                return GetMapTileSpriteType(data.TileType, data.TileElement, data.TilePower);
            }
            
        }


        /// <summary>
        /// Money, Mana and Composite share the power ranking and differ only in sprite family.
        /// Crystal, Barren and the three NPC types each map to one sprite, and any other type gets
        /// Base.
        /// </summary>
        private static MapTileSpriteType GetMapTileSpriteType(MapTileData.Type tileType, MapTileData.Element element, int power)
        {
            Debug.Log("tileType: " + tileType);
                  
            switch (tileType)
            {
                
                case MapTileData.Type.Money:          //GOLD
                    if (power == RankPowerThresholdlowest)
                    {
                        return MapTileSpriteType.Plain1;
                    }
                    else if (power < RankPowerThresholdLow)
                    {
                        return MapTileSpriteType.Plain2;
                    }
                    else if (power < RankPowerThresholdMiddle)
                    {
                        return MapTileSpriteType.Gold1;
                    }
                    else if (power < RankPowerThresholdHigh)
                    {
                        return MapTileSpriteType.Gold2;
                    }
                    else
                    {
                        return MapTileSpriteType.Gold3;
                    }

                case MapTileData.Type.Mana:          //MANA
                    if (power == RankPowerThresholdlowest) 
                    {
                        return MapTileSpriteType.Plain1;
                    }
                    else if (power < RankPowerThresholdLow) 
                    {
                        return MapTileSpriteType.Plain2;
                    }
                    else if (power < RankPowerThresholdMiddle) 
                    {
                        return MapTileSpriteType.Mana1;
                    }
                    else if (power < RankPowerThresholdHigh) 
                    {
                        return MapTileSpriteType.Mana2;
                    }
                    else
                    {
                        return MapTileSpriteType.Mana3;
                    }

                case MapTileData.Type.Composite:   //MANA+GOLD
                    if (power == RankPowerThresholdlowest)
                    {
                        return MapTileSpriteType.Plain1;
                    }
                    else if (power < RankPowerThresholdLow)
                    {
                        return MapTileSpriteType.Plain2;
                    }
                    else if (power < RankPowerThresholdMiddle)
                    {
                        return MapTileSpriteType.Composite1;
                    }
                    else if (power < RankPowerThresholdHigh)
                    {
                        return MapTileSpriteType.Composite2;
                    }
                    else
                    {
                        return MapTileSpriteType.Composite3;
                    }
                 
                case MapTileData.Type.Crystal:
                    return MapTileSpriteType.Crystal;

                case MapTileData.Type.Barren:
                    return MapTileSpriteType.Barren;

                case MapTileData.Type.NpcCastle:
                    return MapTileSpriteType.NpcCastle;

                case MapTileData.Type.NpcCitadel:
                    return MapTileSpriteType.NpcCitadel;

                case MapTileData.Type.NpcFort:
                    return MapTileSpriteType.NpcFort;

                default:
                    return MapTileSpriteType.Base;
            }
        }

        /// <summary>
        /// Classifies village tiles: a non-NPC castle with population 250 gives Castle2.
        /// </summary>
        private static MapTileSpriteType GetMapTileSpriteType(MapTile tile, MapTileData.Type tileType, MapTileData.Element element, int power)
        {
            Debug.Log("tile.Village.VillageType: " + tile.Village.VillageType);
			switch (tile.Village.VillageType)
			{
				case Constants.VillageTypeCastle: 
                    // BackgroundId 3 (for castles and citadels) or 4 (for fortresses) selects the
                    // NPC sprite regardless of population.
                    if (tile.Village.BackgroundId == 3)
                      { 
					        return MapTileSpriteType.NpcCastle;
					  }
					  else
					  {
					    if( tile.Village.Population < 100)
					    {
					        return MapTileSpriteType.Castle1;
					    }else if( tile.Village.Population < 500)
					    {
					        return MapTileSpriteType.Castle2;
					    }else
					    {
					        return MapTileSpriteType.Castle3;
					    }
				    }

				// Citadels reuse the Castle sprite family.
				case Constants.VillageTypeCitadel: 
					 if (tile.Village.BackgroundId == 3)  
				      {
                        Debug.Log("CITADEL Line 162: MapTileSpriteType.NpcCitadel");
					      return MapTileSpriteType.NpcCitadel;
				      }
				      else
				      {
					        if( tile.Village.Population < PopulationThresholdLow)
					        {
                                Debug.Log("CITADEL Line 168: MapTileSpriteType.Castle1");
					            return MapTileSpriteType.Castle1;
					        }else if( tile.Village.Population < PopulationThresholdHigh)
					        {
                                Debug.Log("CITADEL Line 173: MapTileSpriteType.Castle2");
					            return MapTileSpriteType.Castle2;
					        }else
					        {
                                Debug.Log("CITADEL Line 178: MapTileSpriteType.Castle3");
					            return MapTileSpriteType.Castle3;
					        }
				      }
                       

				case Constants.VillageTypeFortress: 
					 if (tile.Village.BackgroundId == 4) 
				      {
					  return MapTileSpriteType.NpcFort;
				      }else
				      {
					   // The literals 100 and 500 equal PopulationThresholdLow and
					   // PopulationThresholdHigh.
					   if( tile.Village.Population < 100)
					    {
						    return MapTileSpriteType.Fort1;
					    }else if( tile.Village.Population < 500)
					    {
						    return MapTileSpriteType.Fort2;
					    }else
					    {
						    return MapTileSpriteType.Fort3;
					    }
				      }

			// MagicSt breaks out of the switch, so it is classified by tile type and power below.
			case Constants.VillageTypeMagicSt: break;
            }

            return GetMapTileSpriteType(tileType, element, power);
        }

        #region Misc

        /// <summary>
        /// Returns an element shifted down by one, so TileElement 3 gives 2. A village with an
        /// enemy card uses the card master's element, MagicSt uses the tile's element, and any
        /// other village returns -1.
        /// </summary>
        public static int GetTileElement(MapTileData tile)
        {
            if (tile.Detail == null)
            {
                return (int)tile.TileElement - 1;
            }
            else if (tile.Detail.Village.EnemyCardNumber != null)
            {
                var card = GameModel.Current.Master.GetCardMaster(tile.Detail.Village.EnemyCardNumber);
                return card.Element - 1;
            }
            else if (tile.Detail.Village.VillageType == Constants.VillageTypeMagicSt)
            {
                return (int)tile.TileElement - 1;
            }
            else
            {
                return -1;
            }
        }

        #endregion

    }

    /// <summary>
    /// Pairs a sprite type with its UV rect; both fields are public and set by the constructor.
    /// </summary>
    public class MapTileSpritePositionsTable
    {
        public MapTileSpriteType MapTileSpriteType;
        public Rect SpriteUVs;

        public MapTileSpritePositionsTable(MapTileSpriteType mapTileSpriteType, Rect spriteUVs)
        {
            MapTileSpriteType = mapTileSpriteType;
            SpriteUVs = spriteUVs;
        }
    }
}
