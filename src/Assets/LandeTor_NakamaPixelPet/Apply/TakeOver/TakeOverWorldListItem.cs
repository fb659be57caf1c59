/*
 * Holds one selectable world row and exposes its button and three text labels read-only, so other
 * code can fill in the world, user and card-count texts and respond to selection.
 */
using UnityEngine;

public class TakeOverWorldListItem : MonoBehaviour
{
    /// <summary>
    /// Nothing here reads this id, so whichever code fills the row sets it and gives it meaning.
    /// </summary>
    public int WorldId { get; set; }

    [SerializeField]
    private UIButton selectionButton;

    public UIButton SelectionButton
    {
        get
        {
            return selectionButton;
        }
    }

    [SerializeField]
    private SpriteText worldName;

    public SpriteText WorldName
    {
        get
        {
            return worldName;
        }
    }

    [SerializeField]
    private SpriteText userName;

    public SpriteText UserName
    {
        get
        {
            return userName;
        }
    }

    [SerializeField]
    private SpriteText cardNum;

    public SpriteText CardNum
    {
        get
        {
            return cardNum;
        }
    }
}
