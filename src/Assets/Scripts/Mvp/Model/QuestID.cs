/*
 * Maps tutorial quests to fixed integer IDs. LeaderSelection shares 16 with TroopProduction, and
 * HeroSummoning shares 4 with SetupUnit, so each pair is the same value and compares equal.
 */
namespace FennoRo.ViewModels
{
    // チュートリアルID
    public enum QuestID
    {
        // 兵士派遣
        TroopDispatch = 5,

        // 兵士説得
        TroopProduction = 16,

        // ユニット編成
        SetupUnit = 4,

        // 砦建造
        FieldEstablishing = 22,

        // 砦レベルアップ
        FieldLevelUpTo2 = 24,
        /// <summary>
        /// Each fort level step has its own ID, so level 3 is 25, right after level 2's 24.
        /// </summary>
        FieldLevelUpTo3 = 25,

        // 倉庫建造
        StorehouseEstablishing = 3,

        // 倉庫レベルアップ
        StorehouseLevelUpTo2 = 27,

        // マナの木建造
        ManaTreeEstablishing = 2,

        // マナの木レベルアップ
        ManaTreeLevelUpTo2 = 12,

        // 城レベルアップ
        CastleLevelUpTo2 = 20,

        // 第二拠点
        FieldEstablishingOfSecond = 23,

        // ダンジョン転送
        DungeonEntry = 26,

        // リーダー選択（兵士説得のチュートリアル）
        LeaderSelection = 16,

        // 英雄召喚（ユニット編成のチュートリアル）
        HeroSummoning = 4,
    }
}
