/*
 * Fills a level-up confirmation panel that sets current production beside next-level production
 * for gold, mana and crystal. Initialize writes to every serialized reference without null checks,
 * so all of them must be assigned in the inspector.
 */
using UnityEngine;

public class LevelupConfirmView : MonoBehaviour
{
	[SerializeField] private SpriteText _header = null;
	[SerializeField] private SpriteText _beforeText = null;
	[SerializeField] private ResourceCountView _beforeMoney = null;
	[SerializeField] private ResourceCountView _beforeMana = null;
	[SerializeField] private ResourceCountView _beforeCrystal = null;
	[SerializeField] private SpriteText _afterText = null;
	[SerializeField] private ResourceCountView _afterMoney = null;
	[SerializeField] private ResourceCountView _afterMana = null;
	[SerializeField] private ResourceCountView _afterCrystal = null;

	/// <summary>
	/// Each count is joined directly to a rate suffix. For example, afterMana 45 shows as "45/h",
	/// while crystal counts take "/d" instead.
	/// </summary>
	public void Initialize(int beforeMoney, int beforeMana, int beforeCrystal, int afterMoney, int afterMana, int afterCrystal)
	{
		// The header starts with a line break and a bracketed markup tag, followed by the
		// localized term.
		_header.Text = "\n[#24162A]" + TermDefinition.Instance.ProductionResourceNum;
		_beforeText.Text = TermDefinition.Instance.CurrentProduction;
		_beforeMoney.SetData(ResourceCountView.ImageType.Gold, beforeMoney + "/h");
		_beforeMana.SetData(ResourceCountView.ImageType.Mana, beforeMana + "/h");
		_beforeCrystal.SetData(ResourceCountView.ImageType.Crystal, beforeCrystal + "/d");
		_afterText.Text = TermDefinition.Instance.NextProduction;
		_afterMoney.SetData(ResourceCountView.ImageType.Gold, afterMoney + "/h");
		_afterMana.SetData(ResourceCountView.ImageType.Mana, afterMana + "/h");
		_afterCrystal.SetData(ResourceCountView.ImageType.Crystal, afterCrystal + "/d");
	}
}
