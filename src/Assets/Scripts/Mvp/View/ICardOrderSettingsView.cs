/*
 * Lists the keys cards can be sorted by. The Original variants sit beside their plain stats.
 */
namespace FennoRo.ViewModels
{
    /// <summary>
    /// Values are implicit, from Rarity 0 to ElementResistance 19, so order matters.
    /// </summary>
    public enum CardOrderType
    {
        Rarity,
        Acquisition,
        UnionCount,
        Cost,
        Element,
        TroopCount,
        CombatPower,
        Attack,
        Move,
        Destroy,
        Morale,
        Recommend,
        CardNumber,
        SkillId,
        CombatPowerOfOriginal,
        AttackOfOriginal,
        MoveOfOriginal,
        DestroyOfOriginal,
        AbilityRank,
        ElementResistance,
    }
}
