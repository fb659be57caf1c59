/*
 * Lets the player type tile coordinates and jump there. MapSidePanelController calls SetAxisData
 * before showing the panel, which stores the coordinate bound and prefills both fields. The fields
 * coerce entries into that bound, and Move sets the model's CurrentTilePoint, moves the camera
 * through MapController, blinks the tile frame and dismisses the side panel.
 */
using System;
using FennoRo.Map;
using FennoRo.Models;
using UnityEngine;

public class MapSearchAxisPanel : MonoBehaviour
{
    [SerializeField]
    private SpriteText comment;

    [SerializeField]
    private CommonPanelBackground background;
    [SerializeField]
    private CommonUITextField inputTextX;
    [SerializeField]
    private CommonUITextField inputTextY;

    [SerializeField]
    private SpriteText xLabel;
    [SerializeField]
    private SpriteText yLabel;

    [SerializeField]
    private UIButton moveAxisButton;

    [SerializeField]
    private MapSidePanelController sidePanelController;
    [SerializeField]
    private MapController mapController;

    /// <summary>
    /// Bound for both axes. It is 0 until SetAxisData runs, so before then any entry coerces to 0.
    /// </summary>
    private int _maxTileIndex;
    private int _axisX;
    private int _axisY;

    private void Awake()
    {
        // This keyboard offers punctuation as well as digits, which fits the negative range the
        // coercion allows.
        inputTextX.GetComponent<UITextField>().type = TouchScreenKeyboardType.NumbersAndPunctuation;
        inputTextY.GetComponent<UITextField>().type = TouchScreenKeyboardType.NumbersAndPunctuation;
    }

    private void Start()
    {
        // Clamps into [-max, max], reading _maxTileIndex when it is called, so later SetAxisData
        // values apply. With a bound of 500, 700 becomes 500 and -900 becomes -500.
        this.inputTextX.CoerceIntValue = x => Math.Max(Math.Min(x, this._maxTileIndex), - this._maxTileIndex);
        this.inputTextY.CoerceIntValue = y => Math.Max(Math.Min(y, this._maxTileIndex), -this._maxTileIndex);

        this.background.CloseButton.SetInputDelegate(this.OnCloseButton);

        this.xLabel.Text = "X";
        this.yLabel.Text = "Y";
        this.background.Title = TermDefinition.Instance.Header_InputAxis;
        this.moveAxisButton.Text = TermDefinition.Instance.Move;
        this.comment.Text = "[#24162A]" + TermDefinition.Instance.MoveToInputAxisPoint;

        this.moveAxisButton.SetInputDelegate(this.OnMoveAxisButton);
  
    }

    public void SetAxisData(int maxTileIndex, int x, int y)
    {
        this._maxTileIndex = maxTileIndex;
        this.inputTextX.SetText(x.ToString());
        this.inputTextY.SetText(y.ToString());
    }

    /// <summary>
    /// Only taps count. The model's current tile, the camera and the blink frame all get the same
    /// point, and then the side panel closes.
    /// </summary>
    private void OnMoveAxisButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            int axisX = this.inputTextX.IntValue;
            int axisY = this.inputTextY.IntValue;
            var pos = new Point(axisX, axisY);
            GameModel.Current.Map.CurrentTilePoint = pos;
            this.mapController.GetComponent<MapController>().SetCameraPosition(pos);
            var mapWholeView = GameObject.Find("MapWholeView").GetComponent<MapWholeView>();
            mapWholeView.SetBlinkFrame(pos);
            this.sidePanelController.Dismiss();
        }
    }

    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sidePanelController.Dismiss();
        }
    }
}
