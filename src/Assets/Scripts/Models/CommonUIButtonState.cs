/// <summary>
/// Common UI Button State
/// </summary>
public enum CommonUIButtonState
{
    /// <summary>
    /// Values are explicit 0 to 3; Normal is 0 and so the default.
    /// </summary>
    Normal = 0,
    Over = 1,
    Active = 2,
    Disabled = 3
}
