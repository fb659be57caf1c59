/*
 * Describes one world map tile. OutlineID packs three 4-bit fields, which TileType, TileElement
 * and TilePower read back. Detail holds the server tile record, and IsLoaded is a flag that
 * MapController requires before it opens a tile popup.
 */
namespace FennoRo.Map
{
    using System;

    /// <summary>
    /// マップのピースは、1つを2桁の16進数で表せる。
    /// </summary>
    public struct MapTileData
    {
        /// <summary>
        /// 村エリアの外の範囲外エリア。
        /// </summary>
        public const int OutOfRangeOutline = -1;

        public enum Type
        {
            Composite = 1,
            /// <summary>
            /// 資金エリア
            /// </summary>
            Money,
            /// <summary>
            /// マナエリア
            /// </summary>            
            Mana,
            /// <summary>
            /// 水晶エリア
            /// </summary>            
            Crystal,
            /// <summary>
            /// 無地エリア
            /// </summary>            
            Barren,

            /// <summary>
            /// プレイヤーの城エリア
            /// </summary>            
            Castle,
            NpcCastle,
            NpcFort,
            NpcCitadel,
        }

        public enum Element
        {
            Fire = 1,
            Water,
            Wind,
            Earth,
            Light,
            Dark,

            None = 0xF,
        }

        public int OutlineID { get; set; }

        public FennoRo.RPC.MapTile Detail { get; set; }

        public Type TileType
        {
            get
            {
                // Takes bits 8 to 11. For example, OutlineID 0x213 gives type 2 (Money), element 1
                // (Fire) and power 3.
                return (Type)((OutlineID & 0xF00) >> 8);
            }
        }

        public Element TileElement
        {
            get
            {
                return (Element)((OutlineID & 0xF0) >> 4);
            }
        }

        public int TilePower
        {
            get
            {
                // Takes the low 4 bits. With OutOfRangeOutline (-1) every field reads 15, so the
                // element is None and the type matches no named member.
                return OutlineID & 0xF;
            }
        }

        public bool IsLoaded { get; set; }
    }
}
