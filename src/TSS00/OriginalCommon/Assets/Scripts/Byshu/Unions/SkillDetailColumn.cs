using UnityEngine;


/// <summary>
/// One row of the union result: skill name, gained experience, and level before and after.
/// </summary>
public class SkillDetailColumn : MonoBehaviour {

	/// <summary>
	/// スキル名
	/// </summary>
	[SerializeField]
	private SpriteText skillName;
	
	/// <summary>
	/// 獲得スキル経験値
	/// </summary>
	[SerializeField]
	private SpriteText skilleExp;
	
	/// <summary>
	/// 現在表示
	/// </summary>
	[SerializeField]
	private SpriteText skillPreviousLv;
	
	/// <summary>
	/// 実行後表示
	/// </summary>
	[SerializeField]
	private SpriteText skillCurrentLv;
	
	/// <summary>
	/// 矢印
	/// </summary>
	[SerializeField]
	private SpriteText arrow;

	
	/// <summary>
	/// データ表示
	/// </summary>
	/// <param name="name">スキル名</param>
	/// <param name="exp">獲得経験値</param>
	/// <param name="previousLv">変化前のレベル</param>
	/// <param name="currentLv">変化後のレベル</param>
	public void SetData (string name, int exp, int previousLv, int currentLv) {
		skillName.Text = name;
		skilleExp.Text = "EXP+" + exp.ToString();
		skillPreviousLv.Text = "Lv" + previousLv.ToString();
		arrow.Text = TermDefinition.Instance.DesignRightArrow;
		// Only a level increase gets the highlight colour prefix; an equal or lower level is
		// plain.
		if (currentLv > previousLv)
		{
			skillCurrentLv.Text = "[#FF3C3C]" + currentLv.ToString();
		}
		else
		{
			skillCurrentLv.Text = currentLv.ToString();			
		}
	}
	

	
	/// <summary>
	/// リセット
	/// </summary>
	public void Reset () {
		// The arrow is cleared too, so an unused row shows nothing at all.
		skillName.Text = string.Empty;
		skilleExp.Text = string.Empty;
		skillPreviousLv.Text = string.Empty;
		skillCurrentLv.Text = string.Empty;
		arrow.Text = string.Empty;
	}
}
