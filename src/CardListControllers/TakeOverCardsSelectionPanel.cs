/*
 * Holds one page of card slots on a UIPanel and lays each item out in a row at a fixed spacing.
 * Create must run first, because it sets up the item list and the panel. AddItem then appends
 * slots, ChangeItem replaces one slot and re-lays out the whole row, and RemoveAll detaches the
 * cards while keeping other children.
 */
using UnityEngine;
using System.Collections.Generic;

public class TakeOverCardsSelectionPanel: MonoBehaviour
{
    [SerializeField] float posisionX ;
    [SerializeField] float itemSpacingX;
    int childCount;

    UIPanel panel;
    List<GameObject> _items;

    /// <summary>
    /// Slots per page; the deck view uses it to split the limit into pages.
    /// </summary>
    public static int MaxItem = 5;//カードの数(複数ページ存在するためその1ページ分の計算に使用)

    public float ItemSpacingX
    {
        get { return itemSpacingX; }
    }

    public UIPanel GetPanel()
    {
        return panel;
    }

    public void Create(int index)
    {
        childCount = 0;
        _items = new List<GameObject>();
        panel = this.GetComponent<UIPanel>();
        panel.index = index;
    }

    /// <summary>
    /// Re-parents the item under this panel and places it at posisionX plus index spacings, at y 0
    /// and z -0.1; for example, posisionX -4 with spacing 2 puts index 3 at x = 2.
    /// </summary>
    void _AddItem(int index, GameObject card)
    {
        card.transform.parent = transform;
        var localPos = card.transform.localPosition;
        localPos.x = (posisionX+index * itemSpacingX);
        localPos.y = 0;
        localPos.z = -0.1f;

        card.transform.localPosition = localPos;
        panel.AddChild(card);
    }

    public void AddItem(GameObject card)
    {
        _AddItem(childCount, card);

        _items.Add(card);
        childCount++;
    }

    /// <summary>
    /// Removes all items from the panel and destroys the old object only when it is not tagged
    /// Card, as with the placeholders. It then stores the new object and re-adds every item in
    /// order, so positions are recomputed.
    /// </summary>
    public void ChangeItem(int index, GameObject card)
    {
        foreach (var i in _items)
        {
            panel.RemoveChild(i.gameObject);
        }

        if (_items[index].tag != "Card")
        {
            Destroy(_items[index]);
        }
        _items[index] = card;

        int n = 0;
        foreach (var i in _items)
        {
            _AddItem(n, i);
            n++;
        }
    }

    /// <summary>
    /// Card thumbnails are taken off the panel, and then every child is detached. Only the non-card
    /// children are re-parented, so card objects are left unparented but not destroyed.
    /// </summary>
    public void RemoveAll()
    {
        List<Transform> childList = new List<Transform>();
        for (int i = 0; i < panel.transform.GetChildCount(); i++)
        {
            Transform child = panel.transform.GetChild(i);
            if (child.GetComponent<CardThumbnailView>())
            {
                panel.RemoveChild(child.gameObject);
            }
            else
            {
                childList.Add(child);
            }
        }
        panel.transform.DetachChildren();

        childCount = 0;
        _items.Clear();

        foreach (Transform child in childList)
        {
            child.transform.parent = panel.transform;
        }

    }

    /// <summary>
    /// Hides the first button under each child when isEnable is false and shows it when true.
    /// </summary>
    public void ButtonEnable(bool isEnable)
    {
        for (int i = 0; i < panel.transform.GetChildCount(); i++)
        {
            Transform child = panel.transform.GetChild(i);
            UIButton button = child.GetComponentInChildren<UIButton>();
            if (button != null)
            {
                button.Hide(!isEnable);
            }
        }
    }
}
