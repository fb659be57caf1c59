using UnityEngine;
using FennoRo.ViewModels;
using System;

/// <summary>
/// A row offering one skill; tapping its button runs the action most recently passed to SetData.
/// </summary>
public class SkillSelectColumn : MonoBehaviour
{
	
	/// <summary>
	/// スキル番号
	/// </summary>
	[SerializeField]
	private SpriteText label;
	
	/// <summary>
	/// スキル名
	/// </summary>
	[SerializeField]
    private SpriteText skillName;
	
	/// <summary>
	/// 成功率ラベル
	/// </summary>
	[SerializeField]
	private SpriteText successRateLabel;
	
	/// <summary>
	/// 成功率数値
	/// </summary>
	[SerializeField]
	private SpriteText successRateValue;
	
	/// <summary>
	/// 説明
	/// </summary>
	[SerializeField]
    private SpriteText skillDetail;

	/// <summary>
	/// 入手ボタン
	/// </summary>
	[SerializeField]
	private UIButton selectButton;

	/// <summary>
	/// 入手ボタン処理
	/// </summary>
	private Action SelectFunc;				


	/// <summary>
	/// ボタン表示初期化
	/// </summary>
	private void Start()
	{
		successRateLabel.Text = TermDefinition.Instance.SkillUnionSuccessRate;
		selectButton.Text = TermDefinition.Instance.GetSkill;
		selectButton.SetInputDelegate(this.OnSelectButton);
	}
	
	/// <summary>
	/// スキルデータ表示
	/// </summary>
	/// <param name="func">入手ボタン処理</param>
	/// <param name="skillNumber">スキル番号</param>
	/// <param name="name">スキル名</param>
	/// <param name="detail">スキルの説明</param>
	/// <param name="successRate">成功率</param>
    public void SetData(Action func, int skillNumber, string name, string detail, string successRate)
	{
        // スキル番号
        label.Text = TermDefinition.Instance.Skill + skillNumber;

		// スキル名
        skillName.Text = name;
		
		// 成功率
		successRateValue.Text = successRate;
		
		// スキルの説明
		skillDetail.Text = detail;
		
		// This replaces the previous action; a null func makes the button do nothing.
		SelectFunc = func;
	}
	
	/// <summary>
	/// ボタン選択時のメソッド
	/// </summary>
	/// <param name="ptr">操作情報</param>
	private void OnSelectButton(ref POINTER_INFO ptr)
	{
		// Only a tap triggers the selection.
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		if (SelectFunc != null)
		{
			SelectFunc();
		}
	}

	/// <summary>
	/// 非表示
	/// </summary>
	public void Reset()
	{
		// This clears every SpriteText on this object and its children, not only the fields above.
		// Texts set once in Start are cleared too if they sit below this object, and SetData does
		// not set them again.
		var fields = GetComponentsInChildren<SpriteText>();
		foreach (var field in fields)
		{
			field.Text = string.Empty;
		}
	}
}
