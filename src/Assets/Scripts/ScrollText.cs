/*
 * Splits text into lines that fit the scroll list's viewable width and adds each line to the list
 * as a new copy of the item prefab.
 */
using UnityEngine;
using FennoRo;

public class ScrollText : MonoBehaviour
{
	[SerializeField]
	private Transform ListItemPrehub;

	[SerializeField]
	private GameObject ConsoleObject;

	public void AddText ( string text )
	{
		UIScrollList console = ConsoleObject.GetComponent<UIScrollList>();
		string remain = text;
		int i;
		SpriteText spriteText;

		// 高さを無視し、一行に入る文字で分割しながらListItemに入力していく。
		while( remain.Length > 0 ) {
			i = 0;
			Transform item = Instantiate( ListItemPrehub, Vector3.zero, Quaternion.identity ) as Transform;
			spriteText = item.GetComponentInChildren<SpriteText>();
	
			// 一行に入る文字数を計算
			while( true ) {
				// Grows the prefix one character at a time until it is the whole rest, holds a
				// newline, or reaches past the viewable width.
				spriteText.Text = remain.Substring(0, i);

				// 全部入るなら処理終了。
				if( i == remain.Length ) {
					remain = string.Empty;
					break;
				}
				if( spriteText.Text.IndexOf( "\n" ) != -1 ) {
					i--;
					spriteText.Text = remain.Substring(0, i);
					// Skips the newline itself, so it starts no line of its own; text beginning
					// with a newline yields one empty item.
					remain = remain.Substring(i+1, remain.Length-(i+1));
					break;
				}
				if( spriteText.BottomRight.x >= console.viewableArea.x ) {
					i--;
					spriteText.Text = remain.Substring(0, i);
					// The overflowing character stays in remain and starts the next line.
					remain = remain.Substring(i, remain.Length-i);
					break;
				}
				i++;
			}			

			console.AddItem(item.gameObject);
		}
	}

	public void ClearList()
	{
		UIScrollList console = ConsoleObject.GetComponent<UIScrollList>();
		console.ClearList(true);
	}

	public void ScrollListTo( float value )
	{
		UIScrollList console = ConsoleObject.GetComponent<UIScrollList>();
		console.ScrollListTo( value );
	}
}
