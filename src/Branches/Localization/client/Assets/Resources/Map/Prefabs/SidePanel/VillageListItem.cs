/*
 * One row of the village list. It holds the village id that VillageListView writes and later reads
 * back to match the row to its village and build queue. It also exposes the row's city label,
 * queue label, move button and background sprite.
 */
using UnityEngine;
using FennoRo.Models;

/// <summary>
/// 拠点リストで使用するパーツです.
/// </summary>
public class VillageListItem : MonoBehaviour {
	// 拠点ID
	public int VillageId { get; set; }

    // 都市名
	[SerializeField]
	SpriteText cityText;
	public SpriteText CityText {
		get { return cityText; }
	}

    // キュー
	[SerializeField]
	SpriteText queueText;
	public SpriteText QueueText {
		get { return queueText; }
	}

    // 移動ボタン
	[SerializeField]
	UIButton moveButton;
	public UIButton MoveButton {
		get { return moveButton; }
	}

    // 背景
	[SerializeField]
	exSpriteBorder background;
	public exSpriteBorder Background {
		get { return background; }
	}
}
