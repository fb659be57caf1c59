/*
 * Lists map tile sprite kinds with fixed integers 0 to 23: base, block and barren ground, plain
 * tiles, crystal, numbered gold, mana and composite tiles, numbered forts and castles, then NPC
 * bases.
 */
namespace FennoRo.Views
{
    public enum MapTileSpriteType
    {
        Base = 0,

        Block = 1,

        Barren = 2,

        Plain1 = 3,

        Plain2 = 4,

        Crystal = 5,

        Gold1 = 6,

        Gold2 = 7,

        Gold3 = 8,

        Mana1 = 9,

        Mana2 = 10,

        Mana3 = 11,

        Composite1 = 12,

        Composite2 = 13,

        Composite3 = 14,

        Fort1 = 15,

        Fort2 = 16,

        Fort3 = 17,

        Castle1 = 18,

        Castle2 = 19,

        Castle3 = 20,

        // NPC拠点
        NpcFort = 21,

        // NPC城
        NpcCastle = 22,

        // NPC要塞
        NpcCitadel = 23,
    }
}
