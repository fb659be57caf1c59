/*
 * Scroll list that gives itself its own copy of the slider, places it beside the viewable area,
 * and sizes the thumb by the ratio of viewable size to content size. Awake clones the slider under
 * the list and can move the mover under a soft clip. Start orients and positions the slider. Each
 * content-extent update works out the thumb size again and resizes the clip to the viewable area.
 */
using UnityEngine;

public class CommonUIScrollList : UIScrollList
{
    private const float sliderWidth = 8;

    [SerializeField] exSoftClip clip;

    [SerializeField] bool scrollToZero = true;
    [SerializeField] float sliderOffset = 4;

    float scrollbarWidth;
    float scrollbarHeight;

    protected override void Awake()
    {
        base.Awake();

        if(slider != null)
        {
            // The list drives a fresh copy from here on, not the slider it first referenced.
            // Position, rotation and scale are reset so that Start can place it.
            Transform t = Instantiate(slider.transform) as Transform;

            t.transform.parent = base.transform;
            t.transform.localPosition = (Vector3.zero);
            t.transform.localRotation = Quaternion.identity;
            t.transform.localScale = (Vector3.one);

            slider = t.GetComponent<UISlider>();
        }

        if(clip)
        {
            // Content moved by the list becomes a child of the clip, which is later sized to the
            // viewable area.
            mover.transform.parent = clip.transform;
        }
    }

    protected override void Start()
    {
        base.Start();
        Vector3 pos = new Vector3();
        // A vertical bar is turned 270 degrees so its length matches the viewable height, and it
        // sits sliderOffset to the right of the right edge. A horizontal bar sits sliderOffset
        // below the bottom edge. Both are set slightly forward at z -0.1.
        if (orientation == ORIENTATION.VERTICAL)
        {
            scrollbarWidth = viewableArea.y;
            scrollbarHeight = sliderWidth;

            slider.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
            pos = new Vector3(viewableArea.x / 2f + sliderOffset, 0, -0.1f);
        }
        else
        {
            scrollbarWidth = viewableArea.x;
            scrollbarHeight = sliderWidth;
            pos = new Vector3(0, -(viewableArea.y / 2f) - sliderOffset, -0.1f);
        }

        slider.transform.localPosition = pos;
        slider.SetSize(scrollbarWidth, scrollbarHeight);
    }

    protected override void UpdateContentExtents(float change)
    {
        base.UpdateContentExtents(change);
        slider.knobSize.y = sliderWidth;

        Vector2 thumbSize = new Vector2(0, 0);
        // Thumb length is the viewable size squared divided by the content size. Viewable 200 and
        // content 800 give a ratio of 4 and a thumb of 50. When the content fits, thumbSize stays
        // zero.
        if (ContentExtents > viewableArea.y && orientation == ORIENTATION.VERTICAL)
        {
            float ratio = ContentExtents / viewableArea.y;
            thumbSize = new Vector2(viewableArea.y / ratio, slider.knobSize.y);
        }
        else if (ContentExtents > viewableArea.x && orientation == ORIENTATION.HORIZONTAL)
        {
            float ratio = ContentExtents / viewableArea.x;
            thumbSize = new Vector2(viewableArea.x / ratio, slider.knobSize.y);
        }

        // The cloned slider must carry a CommonScrollBar component.
        slider.GetComponent<CommonScrollBar>().SetPosition(thumbSize.x, thumbSize.y);
        

        if(clip)
        {
            clip.width = viewableArea.x;
            clip.height = viewableArea.y;

            clip.UpdateClipList();
        }
    }

    protected override void OnEnable()
    {
        // When scrollToZero is set, every enable resets the scroll position to the start.
        if (scrollToZero)
        {
            ScrollListTo(0);
        }
    }
}
