/*
 * Stacks cards vertically under this transform: AddItem parents each card and places it childCount
 * × itemSpacing down, so the third card sits at y = -200 by default.
 */
using UnityEngine;

using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Constant;

public class CardThumbnailVerticalBox : MonoBehaviour
{
	[SerializeField] private float itemSpacing = -100.0f;

	private int childCount;

	private CardThumbnailVerticalBox()
	{
		this.childCount = 0;
	}

	// ボックスに子要素をセット.
	public void AddItem(GameObject card)
	{
		card.transform.parent = transform;
		card.transform.localPosition = new Vector3(0.0f, this.childCount * this.itemSpacing, 0.0f);
		++this.childCount;
	}
}
