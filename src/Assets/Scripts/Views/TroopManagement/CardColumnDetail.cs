/*
 * Writes one card's name, rarity and optional units text into three SpriteText fields, with the
 * layout chosen by SetState. The three-argument SetData is the Rarity case. Reset, which also runs
 * from OnEnable, blanks the texts and restores the right-middle anchor that Rarity and Skill
 * replace with centring.
 */
using UnityEngine;
using FennoRo.ViewModels;

/// <summary>
/// カード詳細テキスト表示をコントロールするスクリプト。
/// </summary>
public class CardColumnDetail : MonoBehaviour
{
	#region SerializeField
	[SerializeField]
	private SpriteText cardName;		// カード名
	[SerializeField]
	private SpriteText cardValue;		// カードのレアリティ
	[SerializeField]
	private SpriteText units;			// レアリティのみ表示の場合はnullでも可能
	#endregion

	/// <summary>
	/// カード情報セット。レアリティの場合。
	/// </summary>
	/// <param name="name">カード名。</param>
	public void SetData(string name, string cardRarity, bool isHighRarity) {
		SetData(name, cardRarity, isHighRarity, SetState.Rarity);
	}

	/// <summary>
	/// カード情報セット。状態指定。
	/// </summary>
	/// <param name="name">カード名。</param>
	/// <param name="cardRarity">カードのレアリティ</param>
	/// <param name="state">カード情報セット状態。</param>
	public void SetData(string name, string cardRarity, bool isHighRarity, SetState state)
	{
		// One prefix, picked by isHighRarity, starts every text this call writes, so the name,
		// rarity and units texts share the same leading tag.
		string C_Name = isHighRarity ? "[#FF3C3C]" : "[#FFFFFF]";
		cardName.Text = C_Name + name;
		cardValue.Text = C_Name + cardRarity;
		switch (state) {
		case SetState.Rarity:
			cardValue.Anchor = SpriteText.Anchor_Pos.Middle_Center; // 一行しか表示が無い為、中央揃えにする
			break;
		case SetState.Troops:
			if (units) units.Text = C_Name + TermDefinition.Instance.CardTroopCount;
			break;
		case SetState.Skill:
			cardValue.Anchor = SpriteText.Anchor_Pos.Middle_Center; // 一行しか表示が無い為、中央揃えにする
			if (units) units.Text = C_Name + TermDefinition.Instance.Tu;
			break;
		case SetState.Count:
			cardValue.Anchor = SpriteText.Anchor_Pos.Middle_Right;
			SimpleSprite bk = GetComponentInChildren<SimpleSprite>();
			var pos = cardValue.transform.localPosition;
			// Right-aligns the value near the background's right edge; for example, a width of 100
			// puts it at x 45.
			pos.x = (bk.width) / 2 - 5;
			cardValue.transform.localPosition = pos;
			break;
		}
	}
	
	void OnEnable () {
		Reset();
	}

	/// <summary>
	/// カードの表示をリセットする
	/// </summary>
	public void Reset() {
		cardValue.Anchor = SpriteText.Anchor_Pos.Middle_Right;
		cardName.Text = string.Empty;
		cardValue.Text = string.Empty;
		if (units) units.Text = string.Empty;
	}

	public enum SetState {
		Rarity,
		Troops,
		Skill,
		Count
	}
}
