/*
 * Renders one shop row with up to two charge items, an upper and a lower variant, and handles
 * buying them. SetData clears every label and spawns a purchase button for each slot from the
 * prefab. It then builds the shared comment and deadline text and fills each slot through
 * SetLabel. A tap on a slot's button leads to ConfirmPurchasePopup, which either reports too
 * little CP through OnNotEnoughCP or asks for confirmation, calls the purchase RPC and shows the
 * server's message. The confirmation popup reuses the deadline text stored by SetData, so SetData
 * must run before any tap.
 */
using LitJson.Solleren;
using System;
using UnityEngine;
using Solleren.IteratorTasks;

using FennoRo.Models;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
public class ChargeItemView : MonoBehaviour
{
    [SerializeField]
    SpriteText itemName;
    [SerializeField]
    SpriteText comment;
    [SerializeField]
    SpriteText dayUpper;
    [SerializeField]
    SpriteText dayLower;
    [SerializeField]
    SpriteText priceUpper;
    [SerializeField]
    SpriteText priceLower;
    [SerializeField]
    GameObject purchaseButton;

    /// <summary>
    /// Items behind the upper and lower buttons, read by the tap handlers; either one may be null.
    /// </summary>
    private ChargeItemMaster itemUpper;
    private ChargeItemMaster itemLower;

    private string deadlineText = string.Empty;

    /// <summary>
    /// Callback handed to the not-enough-CP popup; it stays null unless the owner assigns it.
    /// </summary>
    public System.Action OnNotEnoughCP;

    public void SetData(ChargeItemMaster itemUpSide, ChargeItemMaster itemBelowSide, string deadline)
    {

        bool isDeadline = false;

        itemName.Text = string.Empty;
        comment.Text = string.Empty;
        dayUpper.Text = string.Empty;
        priceUpper.Text = string.Empty;
        dayLower.Text = string.Empty;
        priceLower.Text = string.Empty;

        // When both items are null, the row keeps its cleared labels, and no buttons are created
        // and no items are stored.
        if (itemUpSide != null || itemBelowSide != null)
        {

            itemUpper = itemUpSide;
            itemLower = itemBelowSide;

            // A non-empty deadline switches every shown button caption to the extend wording and
            // adds an end-time line to the comment.
            if (!string.IsNullOrEmpty(deadline))
            {
                isDeadline = true;
                deadlineText = deadline;
            }
            else
            {
                deadlineText = string.Empty;
            }

            // The upper button sits at y = 22 and the lower one at y = -22 in local space, both at
            // x = 165.5 and z = -1 in front of the row.
            var _buttonPosX = 165.5f;
            var _buttonPosY = 22f;
            var buttonSize = new Vector2(74f, 42f);


            var upperPurchaseBtnObj = Instantiate(purchaseButton) as GameObject;
            upperPurchaseBtnObj.transform.parent = transform;
            upperPurchaseBtnObj.transform.localPosition = new Vector3(_buttonPosX, _buttonPosY, -1f);
            UIButton upperPurchaseButton = upperPurchaseBtnObj.GetComponent<CommonUIButton>();
            upperPurchaseButton.SetSize(buttonSize.x, buttonSize.y);
            upperPurchaseButton.SetInputDelegate(OnUpperItemBtn);


            var belowPurchaseBtnObj = Instantiate(purchaseButton) as GameObject;
            belowPurchaseBtnObj.transform.parent = transform;
            belowPurchaseBtnObj.transform.localPosition = new Vector3(x: _buttonPosX, y: -_buttonPosY, z: -1f);
            UIButton belowPurchaseButton = belowPurchaseBtnObj.GetComponent<CommonUIButton>();
            belowPurchaseButton.SetSize(buttonSize.x, buttonSize.y);
            belowPurchaseButton.SetInputDelegate(OnBelowItemBtn);

            // The lower item's comment wins, and the upper one is used only when no lower item
            // exists; the guard above ensures at least one is non-null.
            var commentItem = itemLower ?? itemUpper;
            comment.Text = commentItem.ChargeItemComment ?? string.Empty;
            
            if (!string.IsNullOrEmpty(deadlineText))
            {
                comment.Text +=
                    "\n\n" +
                    "[#E495FF]" + TermDefinition.Instance.ChargeItemEndTime +
                    "\n" + GameModel.Current.ParseDate(deadlineText);
            }

            // The upper slot is filled first, so when both items exist, itemName ends up with the
            // lower item's name.
            SetLabel(itemUpper, ref dayUpper, ref priceUpper, ref upperPurchaseButton, deadlineText, isDeadline);
            SetLabel(itemLower, ref dayLower, ref priceLower, ref belowPurchaseButton, deadlineText, isDeadline);
        }
    }

    /// <summary>
    /// Fills one slot's day and price labels, or hides that slot's button when the item is missing.
    /// The button stays enabled only for sold items, even when its caption reads as an extension.
    /// </summary>
    void SetLabel(ChargeItemMaster item, ref SpriteText day, ref SpriteText price, ref UIButton btn, string deadlineText, bool isExtendedValidData)
    {
        if (item != null)
        {
            itemName.Text = item.ChargeItemName;
            day.Text = item.ValidDays + TermDefinition.Instance.Day;
            price.Text = item.Price + TermDefinition.Instance.CP;
            btn.Text = PurchaseButtonText(isExtendedValidData, item.IsSold);
            btn.controlIsEnabled = item.IsSold;
        }
        else
        {
            //空白の時は隠す
            btn.Hide(true);
        }
    }

    /// <summary>
    /// Extension takes priority over availability: isExtended true with isSold false still yields
    /// the extend text.
    /// </summary>
    string PurchaseButtonText(bool isExtended, bool isSold)
    {
        var text = string.Empty;
        if (isExtended)
        {
            text = TermDefinition.Instance.ExtendDays;
        }
        else if (isSold)
        {
            text = TermDefinition.Instance.Purchase;
        }
        else
        {
            text = TermDefinition.Instance.CannotPurchase;
        }
        return text;
    }

    //上のアイテムを選択した場合
    void OnUpperItemBtn(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {            
            ConfirmPurchasePopup(itemUpper);
        }
    }
    //下のアイテムを選択した場合
    void OnBelowItemBtn(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            ConfirmPurchasePopup(itemLower);
        }
    }

    void ResultPopup(string message)
    {
		GameModel.Current.ShowDialog(message, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, value =>
        {
            GameModel.Current.CloseDialog();

            GameModel.Current.SceneChanger.Reload();
        } ));
    }

    //選択した時
    void ConfirmPurchasePopup(ChargeItemMaster item)
    {
        // CP left after the purchase; a negative value means a shortfall. For example, 100 CP and
        // a price of 150 give -50 and open the not-enough popup, while a price of exactly 100
        // gives 0 and proceeds.
        int gamePoints = GameModel.Current.User.UserPoint.Cp - item.Price;

        if (0 > gamePoints)
        {
            GameModel.Current.ShopNotEnoughCPPopup(item.Price,OnNotEnoughCP);
        }
        else
        {
            GameModel.Current.ShopConfirmPurchasePopup(item, deadlineText, () =>
            {
                // The indicator begins before the RPC and ends on every completion, including
                // errors; on an error nothing else happens here.
                GameModel.Current.IndicatorController.BeginIndicator();

                GameModel.Current.CpCharger.PurchaseChargeItem(item.ChargeItemId)
                .OnComplete(res =>
                {
                    GameModel.Current.IndicatorController.EndIndicator();
                    if (res.Error != null) return;
                    var responce = res.Result;
                    // The confirmation dialog closes before the result dialog opens, and the
                    // result dialog's close button reloads the scene.
                    GameModel.Current.CloseDialog();
                    ResultPopup(responce.Message);
                });
            });
        }

    }

}
