/*
 * Moves a cursor over a minimap frame to mirror the main map's centre cell. Start builds a
 * coordinate transformer scaled from the frame sprite's size and then deactivates the minimap, so
 * it stays hidden until IsActive is set to true.
 */
using UnityEngine;
using FennoRo.Map;
using Point = FennoRo.Models.Point;

public class MiniMapView : MonoBehaviour
{
    #region SerializeField

    [SerializeField]
    private GameObject frameObject;

    [SerializeField]
    private GameObject cursorObject;

    #endregion


    #region プライベート変数の宣言

    private SimpleSprite _cursorSprite;

    private SimpleSprite _frameSprite;

    private bool _isActive = true;

    #endregion


    #region プライベートメソッドの宣言

    /// <summary>
    /// Fetched once from cursorObject and cached; FrameSprite does the same with frameObject.
    /// </summary>
    private SimpleSprite CursorSprite
    {
        get
        {
            if (_cursorSprite == null)
            {
                _cursorSprite = cursorObject.GetComponent<SimpleSprite>();
            }
            return _cursorSprite;
        }
    }

    private SimpleSprite FrameSprite
    {
        get
        {
            if (_frameSprite == null)
            {
                _frameSprite = frameObject.GetComponent<SimpleSprite>();
            }
            return _frameSprite;
        }
    }

    private CoordinateTransformer Coordinate { get; set; }


    void Start()
    {
        float Width = FrameSprite.width;
        float Height = FrameSprite.height;
        Width /= 2002.0f;
        Height /= 2002.0f;

        // Coordinate is set only here, so SetCurrentPosition needs Start to have run.
        Coordinate = new CoordinateTransformer(Width, -Height, Width, Height);
		
		IsActive = false;
    }

    public void SetCurrentPosition(Point position)
    {

		Vector2 center = Coordinate.Convert(position);

        Vector3 pos = cursorObject.transform.localPosition;
        // Only x and y follow the map; the cursor keeps its own depth.
        cursorObject.transform.localPosition = new Vector3(center.x, center.y, pos.z);
    }

    #endregion

    #region パブリック プロパティの宣言

    /// <summary>
    /// ミニマップの有効設定と取得
    /// </summary>
    public bool IsActive
    {
        get
        {
            return _isActive;
        }
        set
        {
            // Activates or deactivates the object and all its children as well as storing the
            // flag.
            this.gameObject.SetActiveRecursively(value);
            _isActive = value;
        }
    }	
    #endregion
}
