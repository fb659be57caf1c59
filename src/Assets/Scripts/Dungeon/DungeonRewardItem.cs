/*
 * Shows one reward entry. The label always gets the reward's description. Reward types 7, 8, 9 and
 * 12 also show an icon cut from one cell of a sprite sheet and shift the label right to make room
 * for it. The other listed types hide the icon. Types not in the switch, such as 11, leave the
 * icon and the label position as they were.
 */
using System;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.Infrastructure;
using FennoRo.Models;

internal class DungeonRewardItem : MonoBehaviour {
	//--------------
	// 変数・プロパティ
	//--------------
	[SerializeField]
	SpriteText text;

	[SerializeField]
	SimpleSprite image;

	//--------------
	// 定数
	//--------------
	static readonly UnityEngine.Rect ticketType01 = new UnityEngine.Rect(0f, 0f, 0.25f, 0.25f);
	static readonly UnityEngine.Rect ticketType02 = new UnityEngine.Rect(0f, 0.25f, 0.25f, 0.25f);
	static readonly UnityEngine.Rect ticketType03 = new UnityEngine.Rect(0f, 0.5f, 0.25f, 0.25f);
	static readonly UnityEngine.Rect ticketType04 = new UnityEngine.Rect(0f, 0.75f, 0.25f, 0.25f);

	//--------------
	// 公開メソッド
	//--------------
	public void SetData(RewardItem item) {
		text.Text = item.GetRewardTypesDescription();

		switch(item.RewardType) {
		case 1:
			SetImage(false, null);
			break;
		case 2:
			SetImage(false, null);
			break;
		case 3:
			SetImage(false, null);
			break;
		case 4:
			SetImage(false, null);
			break;
		case 5:
			SetImage(false, null);
			break;
		case 6:
			SetImage(false, null);
			break;
		case 7:
			SetImage(true, ticketType03);
			break;
		case 8:
			SetImage(true, ticketType02);
			break;
		case 9:
			SetImage(true, ticketType01);
			break;
		case 12:
			SetImage(true, ticketType04);
			break;
		case 13:
			SetImage(false, null);
			break;
		case 10:
			SetImage(false, null);
			break;
		}
	}
	
	void SetImage(bool showImage, Nullable<UnityEngine.Rect> rect) {
		image.Hide(!showImage);
		// A null rect keeps whatever UVs the sprite already had.
		if(rect != null) {
			image.SetUVs(rect.Value);
		}
		var pos = text.transform.localPosition;
		// The label sits at x 23 beside a visible icon and moves back to x 0 when the icon is
		// hidden.
		pos.x = showImage ? 23f : 0f;
		text.transform.localPosition = pos;
	}
}
