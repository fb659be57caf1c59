/*
 * Represents one reward cell of the login bonus row. Awake caches the SimpleSprite on the same
 * object and the first SpriteText among its children, so SetData, DoubleSize and AlreadyObtained
 * depend on Awake having run. SetData selects the icon region from the image id and writes the
 * item count as text.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

public class LoginItemView : MonoBehaviour
{
    private SimpleSprite sprite;
    private SpriteText countTxt;

    void Awake()
    {
        this.sprite = this.GetComponent<SimpleSprite>();
        this.countTxt = this.GetComponentInChildren<SpriteText>();
    }

    public void SetData(LoginBonusItem bonus)
    {
        this.SetTexture(bonus.ImageId);
        this.countTxt.Text = bonus.ItemCount.ToString();
    }

    public void DoubleSize()
    {
        // Scales from the sprite's current size, so repeated calls compound: two calls give 2.25
        // times the original width and height.
        this.sprite.SetSize(this.sprite.width * 1.5f, this.sprite.height * 1.5f);
    }
    public void AlreadyObtained()
    {
        this.sprite.SetColor(Color.grey);
    }

    /// <summary>
    /// Casts the id to ImageType and moves the sprite's lower-left pixel to that icon's cell. Cells
    /// step 256 pixels along x in two rows, at y 256 and y 512. An id matching no case leaves the
    /// previously shown region unchanged.
    /// </summary>
    private void SetTexture(int id)
    {
        switch ((LoginBonusItem.ImageType)id)
        {
            case LoginBonusItem.ImageType.Unknown:
                this.sprite.SetLowerLeftPixel(0, 256);
                break;
            case LoginBonusItem.ImageType.Gold:
                this.sprite.SetLowerLeftPixel(256, 256);
                break;
            case LoginBonusItem.ImageType.Mana:
                this.sprite.SetLowerLeftPixel(512, 256);
                break;
            case LoginBonusItem.ImageType.Crystal:
                this.sprite.SetLowerLeftPixel(768, 256);
                break;
            case LoginBonusItem.ImageType.GachaTicket:
                this.sprite.SetLowerLeftPixel(0, 512);
                break;
            case LoginBonusItem.ImageType.FP:
                this.sprite.SetLowerLeftPixel(256, 512);
                break;
            case LoginBonusItem.ImageType.PP:
                this.sprite.SetLowerLeftPixel(512, 512);
                break;
            case LoginBonusItem.ImageType.Medal:
                this.sprite.SetLowerLeftPixel(768, 512);
                break;
        }
    }
}
