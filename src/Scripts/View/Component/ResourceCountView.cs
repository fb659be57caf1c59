/*
 * Shows a resource icon and a count. Start finds the Image and Text children when the serialized
 * references are empty. SetData picks the icon UVs for the given type, hides the icon for None,
 * and then writes the count.
 */
using UnityEngine;

public class ResourceCountView : MonoBehaviour
{
    public enum ImageType
    {
        None,
        Gold,
        Mana,
        Crystal
    }

    [SerializeField] private SimpleSprite image;
    [SerializeField] private SpriteText text;

    private void Start()
    {
        if (image == null)
        {
            // If nothing is assigned in the inspector, the child is looked up by name.
            image = transform.FindChild("Image").GetComponent<SimpleSprite>();
        }

        if (text == null)
        {
            text = transform.FindChild("Text").GetComponent<SpriteText>();
        }
    }

    public void SetData(ImageType imageType, int count)
    {
        SetImage(imageType);
        SetCount(count);
    }

    public void SetData(ImageType imageType, string count)
    {
        SetImage(imageType);
        text.Text = count;
    }

    private void SetImage(ImageType imageType)
    {
        Rect rect = new Rect();
        bool hide = false;
        // None and any value not listed hide the icon, and the UVs are then set to an empty Rect.
        switch (imageType)
        {
            case ImageType.Crystal:
                rect = FennoRo.Constant.CommonIconUVs.Crystal;
                break;
            case ImageType.Mana:
                rect = FennoRo.Constant.CommonIconUVs.Mana;
                break;
            case ImageType.Gold:
                rect = FennoRo.Constant.CommonIconUVs.Gold;
                break;
            default:
                hide = true;
                break;
        }
        image.Hide(hide);
        image.SetUVs(rect);
    }

    private void SetCount(int count)
    {
        // The int overload skips a null text, while the string overload writes to it directly.
        if (text != null)
        {
            text.Text = count.ToString();
        }
    }
}
