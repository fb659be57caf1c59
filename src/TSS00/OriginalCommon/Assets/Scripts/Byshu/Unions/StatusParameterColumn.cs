using UnityEngine;


/// <summary>
/// A row showing a status value before and after the union, with an adjustable frame width.
/// </summary>
public class StatusParameterColumn : MonoBehaviour {

    /// <summary>
    /// 幅の初期
    /// </summary>
    private const float DefaultWidth = 260;

	/// <summary>
	/// ステータス名
	/// </summary>
	[SerializeField]
	private SpriteText statusName;
	
	/// <summary>
	/// 現在表示
	/// </summary>
	[SerializeField]
	private SpriteText currentValue;
	
	/// <summary>
	/// 実行後表示
	/// </summary>
	[SerializeField]
	private SpriteText afterValue;
	
	/// <summary>
	/// 矢印
	/// </summary>
	[SerializeField]
	private SpriteText arrow;

    /// <summary>
    /// 枠の幅
    /// </summary>
    private float _width = DefaultWidth;

    /// <summary>
    /// 枠の幅
    /// </summary>
    public float Width
    {
        get
        {
            return _width;
        }
        set
        {
            // Setting the width repositions children at once. The default 260 is not applied to
            // the border until Width is assigned.
            _width = value;
            SetColumnTransform();
        }
    }

    /// <summary>
    /// 値を合わせる
    /// </summary>
    private void SetColumnTransform()
    {
        // 枠の幅
        var statusBorder = GetComponentInChildren<exSpriteBorder>();
        // This needs an exSpriteBorder among the children. The name sits 8 inside the left edge
        // and the new value 5 inside the right edge, e.g. width 260 puts the name at x -122 and
        // the value at x 125.
        statusBorder.width = _width;
        // 項目名
        statusName.transform.localPosition = new Vector3(-(_width / 2) + 8, 1, -0.1f);
        // 変化後
        afterValue.transform.localPosition = new Vector3(_width / 2 - 5, 0.3f, -0.1f);
    }



	/// <summary>
	/// データ表示
	/// </summary>
	/// <param name="name">ステータス名</param>
	/// <param name="before">変化前の数値</param>
	/// <param name="after">変化後の数値</param>
	public void SetData (string name, double before, double after) {
		arrow.Text = TermDefinition.Instance.DesignRightArrow;
		statusName.Text = name;
		currentValue.Text = before.ToString();
		// Only an increase is highlighted; an unchanged or lower value is plain.
		if (after - before > 0)
		{
			afterValue.Text = "[#FF3C3C]" + after.ToString();
		}
		else
		{
			afterValue.Text = after.ToString();
		}
	}
	
	
	/// <summary>
	/// リセット
	/// </summary>
	public void Reset () {
		statusName.Text = string.Empty;
		currentValue.Text = string.Empty;
		afterValue.Text = string.Empty;
	}
}
