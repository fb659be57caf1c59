/// <summary> デッキビューのモデル </summary>
public class DeckViewModel
{
	/// <summary>
	/// Public field with no setter logic; false unless a caller sets it.
	/// </summary>
	public bool IsDuel;
}
