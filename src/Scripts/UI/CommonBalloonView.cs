/*
 * Lays out a speech balloon. It sizes the background, wraps the text inside padding, and puts the
 * tip sprite at one of eight spots just outside an edge, turned to face outward. The five-argument
 * SetData runs the background, text, position and rotation steps with one width and height. The
 * one-argument SetData only swaps the text and keeps the current layout.
 */
using UnityEngine;

public class CommonBalloonView : MonoBehaviour
{
    /// <summary>
    /// ツマミの向き
    /// </summary>
    public enum TipOrientation
    {
        /// <summary>
        /// CW gives the tip an X rotation of 180, flipping it; CCW leaves 0.
        /// </summary>
        CW, // 順方向
        CCW, // 逆方向
    }

    /// <summary>
    ///  ツマミの位置
    /// </summary>
    public enum TipPosition
    {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    [SerializeField]
    private SimpleSprite balloonBackground;
    [SerializeField]
    private SimpleSprite balloonTip;
    [SerializeField]
    private SpriteText balloonText;

    /// <summary>
    /// Inset of the tip from the corner when it sits on the top or bottom edge.
    /// </summary>
    [SerializeField]
    private float tipOffsetX = 18;
    /// <summary>
    /// Inset of the tip from the corner when it sits on the left or right edge.
    /// </summary>
    [SerializeField]
    private float tipOffsetY = 12;
    [SerializeField]
    private float textPadding = 12;

    /// <summary>
    /// データセット
    /// </summary>
    public void SetData(string text)
    {
        balloonText.Text = text;
    }

    /// <summary>
    /// データセット
    /// </summary>
    public void SetData(string text, float width, float height, CommonBalloonView.TipPosition position, CommonBalloonView.TipOrientation orientation)
    {
        // All four steps take the same width and height, so background, text and tip stay aligned.
        balloonBackground.SetSize(width, height);
        SetText(text, width);
        SetTipPosition(width, height, position);
        SetTipOrientation(position, orientation);
    }
    
    /// <summary>
    /// テキスト設定
    /// </summary>
    private void SetText(string text, float width)
    {
        // e.g. width 200 with padding 12 puts the text at x -88 and caps its width at 176; z -0.1
        // keeps it apart from the background plane.
        var textPos = -(width / 2 - textPadding);

        balloonText.gameObject.transform.localPosition = new Vector3(textPos, 1, -0.1f);
        balloonText.maxWidth = width - textPadding * 2;
        balloonText.Text = text;
    }

    /// <summary>
    /// ツマミ位置設定
    /// </summary>
    private void SetTipPosition(float width, float height, CommonBalloonView.TipPosition position)
    {
        var tipPosition = new Vector3();
        // The fixed 6 pushes the tip past the edge. For width 200 and height 100: xPosOffset 106,
        // yPosOffset 50-12 = 38, xPosOffset2 100-18 = 82, yPosOffset2 56.
        var xPosOffset = width / 2 + 6;
        var yPosOffset = height / 2 - tipOffsetY;
        var xPosOffset2 = width / 2 - tipOffsetX;
        var yPosOffset2 = height / 2 + 6;

        switch (position)
        {
            case CommonBalloonView.TipPosition.LeftTop:
                // With the sizes above, LeftTop lands at (-106, 38): outside the left edge, near
                // the top.
                tipPosition = new Vector3(-xPosOffset, yPosOffset, 0);
                break;

            case CommonBalloonView.TipPosition.LeftBottom:
                tipPosition = new Vector3(-xPosOffset, -yPosOffset, 0);
                break;

            case CommonBalloonView.TipPosition.RightTop:
                tipPosition = new Vector3(xPosOffset, yPosOffset, 0);
                break;

            case CommonBalloonView.TipPosition.RightBottom:
                tipPosition = new Vector3(xPosOffset, -yPosOffset, 0);
                break;

            // With the sizes above, TopLeft lands at (-82, 56): above the top edge, near the left.
            case CommonBalloonView.TipPosition.TopLeft:
                tipPosition = new Vector3(-xPosOffset2, yPosOffset2, 0);
                break;

            case CommonBalloonView.TipPosition.TopRight:
                tipPosition = new Vector3(xPosOffset2, yPosOffset2, 0);
                break;

            case CommonBalloonView.TipPosition.BottomLeft:
                tipPosition = new Vector3(-xPosOffset2, -yPosOffset2, 0);
                break;

            case CommonBalloonView.TipPosition.BottomRight:
                tipPosition = new Vector3(xPosOffset2, -yPosOffset2, 0);
                break;
        }

        balloonTip.gameObject.transform.localPosition = tipPosition;
    }

    /// <summary>
    /// ツマミの向き設定
    /// </summary>
    private void SetTipOrientation(CommonBalloonView.TipPosition position, CommonBalloonView.TipOrientation orientation)
    {
        var xAngle = orientation == CommonBalloonView.TipOrientation.CCW ? 0 : 180;

        // Despite its name, this angle is applied to the Z axis.
        var yAngle = 0;

        switch (position)
        {
            case CommonBalloonView.TipPosition.LeftTop:
            case CommonBalloonView.TipPosition.LeftBottom:
                // Left edge 270, right 180, top 90 and bottom 0 degrees turn the tip to face away
                // from its edge.
                yAngle = 270;
                break;

            case CommonBalloonView.TipPosition.RightTop:
            case CommonBalloonView.TipPosition.RightBottom:
                yAngle = 180;
                break;

            case CommonBalloonView.TipPosition.TopLeft:
            case CommonBalloonView.TipPosition.TopRight:
                yAngle = 90;
                break;

            case CommonBalloonView.TipPosition.BottomLeft:
            case CommonBalloonView.TipPosition.BottomRight:
                yAngle = 0;
                break;
        }

        // The position-based angle goes into Z; the orientation flip goes into X.
        balloonTip.gameObject.transform.localEulerAngles = new Vector3(xAngle, 0, yAngle);
    }
}
