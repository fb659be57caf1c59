using UnityEngine;

/// <summary>
/// カード出力用パネル
/// </summary>
public class CardPanel : MonoBehaviour 
{
	/// <summary>
	/// x軸の位置
	/// </summary>
	[SerializeField]
	float posisionX;

	/// <summary>
	/// y軸の位置
	/// </summary>
	[SerializeField]
	float posisionY;

	/// <summary>
	/// 列数
	/// </summary>
	[SerializeField]
	int colum = 5;

	/// <summary> x軸の間隔 </summary>
	[SerializeField]
	float itemSpacingX;

	/// <summary> y軸の間隔 </summary>
	[SerializeField]
	float itemSpacingY;

	/// <summary>
	/// パネルが生成した子オブジェクト数
	/// </summary>
	int childCount;

	/// <summary>
	/// UIパネル
	/// </summary>
	UIPanel panel;

	/// <summary>
	/// UIパネルの取得
	/// </summary>
	public UIPanel GetPanel()
	{
		return panel;
	}

	/// <summary>
	/// パネルの作成
	/// </summary>
	public void Create(int index)
	{
		// Create must run before AddItem, RemoveAll or ButtonEnable, because panel is only
		// assigned here.
		childCount = 0;
		panel = GetComponent<UIPanel>();
		panel.index = index;
	}

    /// <summary>
    /// アイテムの追加
    /// </summary>
    public void AddItem(GameObject card)
    {
        //自分を親に設定
        card.transform.parent = transform;
        //座標計算
        var pos = card.transform.localPosition;
        // The cell is column = childCount % colum and row = childCount / colum, with rows stepping
        // downward. With colum 5, the seventh item sits at column 1, row 1. colum must be
        // non-zero.
        pos.x = posisionX + (childCount % colum) * itemSpacingX;
        pos.y = posisionY - (childCount / colum) * itemSpacingY;
        pos.z = -0.1f;
        card.transform.localPosition = pos;
        //管理するUIの情報に追加
        panel.AddChild(card);
        //アイテム数をインクリメント
        childCount++;
    }

	/// <summary>
	/// パネルに表示するカードを未表示にする。
	/// </summary>
	public void RemoveAll()
	{
		// Non-thumbnail children are collected and reattached after DetachChildren, so only
		// thumbnail children leave the panel.
		var objects = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < panel.transform.GetChildCount(); i++)
		{
			Transform child = panel.transform.GetChild(i);
			if (child.GetComponent<CardThumbnailView>())
			{
				panel.RemoveChild(child.gameObject);
			}
			else
			{
				objects.Add(child);
			}
		}
		panel.transform.DetachChildren();
		// The count is reset so the next AddItem starts again at the first cell.
		childCount = 0;
		foreach(Transform child in objects)
		{
			child.transform.parent = panel.transform;
		}
	}

	/// <summary>
	/// ボタンを有効化する。
	/// </summary>
	public void ButtonEnable(bool isEnable)
	{
		for (int i = 0; i < panel.transform.GetChildCount(); i++)
		{
			Transform child = panel.transform.GetChild(i);
			UIButton uiButton = child.GetComponentInChildren<UIButton>();
			if (uiButton != null)
			{
				// Hide takes true to hide, so passing isEnable false hides the button.
				uiButton.Hide(isEnable == false);
			}
		}
	}
}
