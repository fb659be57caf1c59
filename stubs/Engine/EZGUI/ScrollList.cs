// Stand-in for EZ GUI: UIScrollList and UIListItemContainer. The list really holds its items (in order, each
// with its Index, parented under the list's mover), removes and destroys them, and reports the snapped item to its
// snapped delegates when scrolled to an item. Scrolling itself is a stored position between 0 and 1; the extent
// of the content is the sum of the items' sprite sizes and the spacing.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
    public enum ORIENTATION
    {
        HORIZONTAL,
        VERTICAL
    }

    public delegate void ItemSnappedDelegate(IUIListObject item);

    public ORIENTATION orientation = ORIENTATION.VERTICAL;
    // Set in the prefabs of the game; a screen-sized default keeps text fitting loops finite.
    public Vector2 viewableArea = new Vector2(400f, 240f);
    public float itemSpacing;
    public bool snap;
    public UISlider slider;
    public GameObject[] sceneItems = new GameObject[0];
    [SerializeField]
    protected GameObject mover;
    protected List<IUIListObject> items = new List<IUIListObject>();
    protected float contentExtents;
    protected float scrollPos;
    protected IUIListObject snappedItem;
    protected ItemSnappedDelegate itemSnappedDel;

    protected virtual void Awake()
    {
        if (mover == null)
        {
            mover = new GameObject("Mover");
            mover.transform.parent = transform;
        }
    }

    protected virtual void Start()
    {
        foreach (var go in sceneItems)
        {
            if (go != null)
            {
                AddItem(go);
            }
        }
    }

    protected virtual void OnEnable()
    {
    }

    public int Count
    {
        get { return items.Count; }
    }

    public float ContentExtents
    {
        get { return contentExtents; }
    }

    public IUIListObject SnappedItem
    {
        get { return snappedItem; }
    }

    public IUIListObject GetItem(int index)
    {
        return index >= 0 && index < items.Count ? items[index] : null;
    }

    public void AddItem(IUIListObject item)
    {
        InsertItem(item, items.Count);
    }

    // The item's IUIListObject component; a GameObject without one gets a UIListItemContainer, so a bare placeholder
    // prefab can still be listed.
    public void AddItem(GameObject itemGO)
    {
        var item = (IUIListObject)itemGO.GetComponent(typeof(IUIListObject));
        if (item == null)
        {
            item = itemGO.AddComponent<UIListItemContainer>();
        }
        AddItem(item);
    }

    public void InsertItem(IUIListObject item, int position)
    {
        if (item == null)
        {
            return;
        }
        position = Mathf.Clamp(position, 0, items.Count);
        item.transform.parent = mover != null ? mover.transform : transform;
        item.List = this;
        items.Insert(position, item);
        Reindex();
        UpdateContentExtents(ItemExtent(item) + itemSpacing);
    }

    public void RemoveItem(int index, bool destroy)
    {
        if (index < 0 || index >= items.Count)
        {
            return;
        }
        var item = items[index];
        items.RemoveAt(index);
        Reindex();
        if (ReferenceEquals(snappedItem, item))
        {
            snappedItem = null;
        }
        item.List = null;
        var go = item.gameObject;
        if (destroy)
        {
            Destroy(go);
        }
        else if (go != null)
        {
            go.transform.parent = null;
        }
        UpdateContentExtents(-(ItemExtent(item) + itemSpacing));
    }

    public void RemoveItem(IUIListObject item, bool destroy)
    {
        int index = items.IndexOf(item);
        if (index >= 0)
        {
            RemoveItem(index, destroy);
        }
    }

    public void ClearList(bool destroy)
    {
        while (items.Count > 0)
        {
            RemoveItem(items.Count - 1, destroy);
        }
        scrollPos = 0f;
    }

    private void Reindex()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Index = i;
        }
    }

    private float ItemExtent(IUIListObject item)
    {
        var sprite = item as SpriteRoot;
        if (sprite == null)
        {
            return 0f;
        }
        return orientation == ORIENTATION.VERTICAL ? sprite.height : sprite.width;
    }

    protected virtual void UpdateContentExtents(float change)
    {
        contentExtents = Mathf.Max(0f, contentExtents + change);
    }

    public void ScrollListTo(float pos)
    {
        scrollPos = Mathf.Clamp01(pos);
    }

    public void ScrollToItem(int index, float scrollTime)
    {
        ScrollToItem(GetItem(index), scrollTime);
    }

    /// <summary>
    /// scrollTime is ignored: the position jumps at once and the snapped delegates run before this
    /// call returns, whereas EZ GUI moves the list to the item over scrollTime seconds.
    /// </summary>
    public void ScrollToItem(IUIListObject item, float scrollTime)
    {
        if (item == null || !items.Contains(item))
        {
            return;
        }
        scrollPos = items.Count > 1 ? (float)item.Index / (items.Count - 1) : 0f;
        snappedItem = item;
        if (itemSnappedDel != null)
        {
            itemSnappedDel(item);
        }
    }

    /// <summary>
    /// cam is ignored and the pixel counts are stored as they are, whereas EZ GUI converts them to
    /// world units through the given camera.
    /// </summary>
    public void SetViewableAreaPixelDimensions(Camera cam, int width, int height)
    {
        viewableArea = new Vector2(width, height);
    }

    public void AddItemSnappedDelegate(ItemSnappedDelegate del)
    {
        itemSnappedDel += del;
    }

    public void RemoveItemSnappedDelegate(ItemSnappedDelegate del)
    {
        itemSnappedDel -= del;
    }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
    public SpriteText spriteText;
    public object data;
    [SerializeField]
    protected bool m_controlIsEnabled = true;
    protected EZInputDelegate inputDelegate;
    [SerializeField]
    private bool hidden;
    private int index;
    private UIScrollList list;

    public string Text
    {
        get { return spriteText != null ? spriteText.Text : ""; }
        set
        {
            if (spriteText == null)
            {
                var go = new GameObject("spriteText");
                go.transform.parent = transform;
                spriteText = go.AddComponent<SpriteText>();
            }
            spriteText.Text = value;
        }
    }

    public object Data
    {
        get { return data; }
        set { data = value; }
    }

    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public UIScrollList List
    {
        get { return list; }
        set { list = value; }
    }

    public virtual bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { m_controlIsEnabled = value; }
    }

    // Hides the container's own text and every sprite and control below it.
    public virtual void Hide(bool tf)
    {
        hidden = tf;
        if (spriteText != null)
        {
            spriteText.Hide(tf);
        }
        foreach (SpriteRoot s in GetComponentsInChildren(typeof(SpriteRoot), true))
        {
            s.Hide(tf);
        }
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (inputDelegate != null)
        {
            inputDelegate(ref ptr);
        }
    }

    // Host-facing, as AutoSpriteControlBase.Tap(): PRESS, TAP, RELEASE with targetObj = this container.
    // A tap on an item of a snapping list also stands for the swipe that stops the list on it.
    public bool Tap()
    {
        var tapped = EZInput.Tap(this, hidden);
        if (tapped && list != null && list.snap)
        {
            list.ScrollToItem(this, 0f);
        }
        return tapped;
    }

    public void SetInputDelegate(EZInputDelegate del)
    {
        inputDelegate = del;
    }

    public void AddInputDelegate(EZInputDelegate del)
    {
        inputDelegate += del;
    }

    public void RemoveInputDelegate(EZInputDelegate del)
    {
        inputDelegate -= del;
    }
}
