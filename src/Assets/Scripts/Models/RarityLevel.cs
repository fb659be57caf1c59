/// <summary>
/// レアリティ(CODE定義値と同じ)
/// </summary>
public enum RarityLevel
{

    /// <summary>
    /// コモン
    /// </summary>
    Common = 1,

    /// <summary>
    /// アンコモン
    /// </summary>
    Uncommon = 2,


    /// <summary>
    /// レア
    /// </summary>
    Rare = 3,


    /// <summary>
    /// スーパーレア
    /// </summary>
    SuperRare = 4,


    /// <summary>
    /// ウルトラレア
    /// </summary>
    UltraRare = 5,


    /// <summary>
    /// ジェムレア
    /// </summary>
    GeruRare = 6,
}
