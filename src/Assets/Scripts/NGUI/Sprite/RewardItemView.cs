/*
 * Shows a reward as a text description with an optional icon cut from a shared texture, then
 * shifts both so the pair lines up left, centre or right of this object's origin. SetData fills
 * the text and maps the reward type to a UV rectangle, SetImage shows or hides the icon and sizes
 * it, and SetAlignment places both from the resulting widths. _alignment and _imageSize carry
 * SetData's arguments into those later steps.
 */
using FennoRo.RPC;
using UnityEngine;

public class RewardItemView : MonoBehaviour
{
	public enum Alignment
	{
		Left,
		Center,
		Right,
	}

	/// <summary>
	/// UV rectangles in normalised texture coordinates; SetImage keeps their width-to-height ratio,
	/// so ticket icons come out 1.5 times as wide as tall and the medal square.
	/// </summary>
	private static readonly Rect ticketType01 = new Rect( 0.000f, 0.000f, 0.375f, 0.25f );
	private static readonly Rect ticketType02 = new Rect( 0.000f, 0.250f, 0.375f, 0.25f );
	private static readonly Rect ticketType03 = new Rect( 0.000f, 0.500f, 0.375f, 0.25f );
	private static readonly Rect ticketType04 = new Rect( 0.000f, 0.750f, 0.375f, 0.25f );
	private static readonly Rect medal        = new Rect( 0.500f, 0.000f, 0.25f,  0.25f );

	[SerializeField]
	private SpriteText text;

	[SerializeField]
	private SimpleSprite image;

	[SerializeField]
	private float size;

	[SerializeField]
	private Alignment alignment = Alignment.Center;

	private Alignment _alignment;

	private float _imageSize;
	private float _fontSize;

	public void SetData(RewardItem item)
	{
		SetData(item, alignment, size, text.characterSize);
	}

	public void SetData(RewardItem item, Alignment align, float imageSize, float fontSize)
	{
		_alignment = align;
		_imageSize = imageSize;
		text.SetCharacterSize(fontSize);
		text.Text = item.GetRewardTypesDescription();

		// Types mapped to null hide the icon; a type with no case makes no SetImage call, so the
		// icon and positions stay as the previous call left them.
		switch(item.RewardType)
		{
		case 1:
			SetImage(null);
			break;

		case 2:
			SetImage(null);
			break;

		case 3:
			SetImage(null);
			break;

		case 4:
			SetImage(null);
			break;

		case 5:
			SetImage(null);
			break;

		case 6:
			SetImage(null);
			break;

		case 7:
			SetImage(ticketType03);
			break;

		case 8:
			SetImage(ticketType02);
			break;

		case 9:
			SetImage(ticketType01);
			break;

		case 12:
			SetImage(ticketType04);
			break;

		case 13:
			SetImage(medal);
			break;

		case 10:
			SetImage(null);
			break;
		}
	}

	private void SetImage(Rect? rect)
	{
		bool showImage = rect.HasValue;
		image.Hide(!showImage);

		if(rect.HasValue) {
			image.SetUVs(rect.Value);
			image.SetSize(_imageSize * (rect.Value.width / rect.Value.height), _imageSize);
		}

		SetAlignment(showImage);
	}

	private void SetAlignment(bool showImage)
	{
		// Example for Center: an icon 30 wide and text 70 wide give a total of 100, so the icon
		// starts at -50 and the text at -20.
		float totalWidth = image.width + text.TotalWidth;
		float totalHeight = totalWidth;

		Vector3 textPos = text.transform.localPosition;
		Vector3 imagePos = image.transform.localPosition;

		textPos.x  = showImage ? image.width : 0.0f;
		imagePos.x = 0.0f;

		switch(_alignment)
		{
		case Alignment.Left:
			break;

		case Alignment.Center:
			textPos.x -= totalWidth / 2.0f;
			imagePos.x -= totalWidth / 2.0f;
			break;

		case Alignment.Right:
			textPos.x -= totalWidth;
			imagePos.x -= totalWidth;
			break;
		}

		text.transform.localPosition = textPos;
		image.transform.localPosition = imagePos;
	}
}
