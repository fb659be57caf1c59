/*
 * At Start, while clipping is on, gives each listed sprite a clip rectangle of width×height
 * centred on this object's world position plus the offsets. It runs once, so later moves or size
 * changes do not update the rectangles.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 共通コンポーネント：画像のクリッピング
/// </summary>
public class CommonClipSprite : MonoBehaviour
{
    [SerializeField]
    private float width;
    [SerializeField]
    private float height;
    [SerializeField]
    private float offsetX;
    [SerializeField]
    private float offsetY;

    [SerializeField]
    private List<SimpleSprite> sprites;

    [SerializeField]
    private bool clipping = true;

    // Use this for initialization
    void Start()
    {
        if (clipping)
        {
            foreach (var item in sprites)
            {
                // Uses the world position, not the local one.
                var xPos = this.transform.position.x + offsetX;
                var yPos = this.transform.position.y + offsetY;
                // Corners are top-left, top-right and bottom-left, e.g. width 100 and height 50 at
                // the origin give (-50,25), (50,25) and (-50,-25).
                item.ClippingRect = new Rect3D(
                    new Vector3(-(width / 2) + xPos, (height / 2) + yPos),
                    new Vector3((width / 2) + xPos, (height / 2) + yPos),
                    new Vector3(-(width / 2) + xPos, -(height / 2) + yPos));
            }
        }
    }
}
