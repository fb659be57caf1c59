/*
 * Builds the shop screen once charge item masters are loaded: localized captions, current CP, one
 * ChargeItemView row per bonus group, and labels for the world name and end date. Start adjusts
 * and fades in the screen, then defers StartInternal until AwaitChargeItems completes, so the
 * master data is available. Each group's items are sorted by valid days and handed to SetObject,
 * which places rows from the top down using a shared counter. The remaining handlers move to other
 * scenes or, in MyCard mode, open the purchase type dialog, which is also where a row's
 * not-enough-CP callback leads.
 */
using FennoRo.Models.Tasks;
using System.Linq;
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.RPC;

public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Font size and local position for the world name label, which is parented to the background.
    /// </summary>
    private const float worldTextFontSize = 20f;
    /// <summary>
    /// Font size and world position for the end-date label, which is not parented.
    /// </summary>
    private const float worldEndTextFontSize = 22f;

    private readonly Vector3 worldTextPos = new Vector3(230f, 155f, -.1f);
    private readonly Vector3 worldEndTextPos = new Vector3(-202f, -133f, -.1f);

    [SerializeField]
    GameObject shopItemPrefab;
    [SerializeField]
    SpriteText cpText;
    [SerializeField]
    SpriteText headerMessage;
    [SerializeField]
    SpriteText closedMessage;
    [SerializeField]
    UIButton purchaseCPButton;
    [SerializeField]
    UIButton offerCPButton;
    [SerializeField]
    UIButton ActivateButton;
    [SerializeField]
    UIButton backButton;
    [SerializeField]
    GameObject textPrefab;
    [SerializeField]
    CommonSceneBackground backGround;

    /// <summary>
    /// Position of the top row; each later row sits offsetY lower. count is the row slot index
    /// shared across SetObject calls.
    /// </summary>
    Vector3 startPos = new Vector3(0, 39, -1);
    float offsetY = 94;
	int count = 0;

    void Start()
    {
        GameModel.Current.SceneChanger.AdjustScreen();
		
		GameModel.Current.SceneChanger.FadeIn();
		
        GameModel.Current.Master.AwaitChargeItems().OnComplete(_ =>
        {
            StartInternal();
        });
	}

    void StartInternal()
    {
        headerMessage.Text = "[#24162A]" + TermDefinition.Instance.ShopMessage;
        purchaseCPButton.Text = TermDefinition.Instance.PurchaseCP;
        offerCPButton.Text = TermDefinition.Instance.OfferCP;
        ActivateButton.Text = TermDefinition.Instance.ActivationBtnMessage;
        backButton.Text = TermDefinition.Instance.Back;
        var point = GameModel.Current.User.UserPoint;

        // Without a UserPoint record, the CP label keeps its existing text.
        if (point != null)
        {
            cpText.Text = TermDefinition.Instance.CurrentCP + ": " + point.Cp;
        }

        ChargeItemMaster.ItemId moneyGroupId = ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_MATERIAL_BONUS_MONEY_SHORT;
        ChargeItemMaster.ItemId manaGroupId = ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_MATERIAL_BONUS_MANA_SHORT;

        // At most two rows are built, one for the money bonus group and one for the mana bonus
        // group. Each group is ordered by ValidDays ascending, so the shorter term fills the upper
        // slot.
        var money = GameModel.Current.Master.ChargeItems.Data.Where(x => x.GroupId == (int)moneyGroupId).OrderBy(x => x.ValidDays);
        var mana = GameModel.Current.Master.ChargeItems.Data.Where(x => x.GroupId == (int)manaGroupId).OrderBy(x => x.ValidDays);
        var moneyDeadline = string.Empty;
        var manaDeadline = string.Empty;

        // A stored valid date becomes the row's deadline string; without one, the row gets an
        // empty deadline and shows purchase captions.
        if (GameModel.Current.User.GetChargeValidDate(moneyGroupId) != null)
        {
            moneyDeadline = GameModel.Current.User.GetChargeValidDate(moneyGroupId).ToString();
        }
        if (GameModel.Current.User.GetChargeValidDate(manaGroupId) != null)
        {
            manaDeadline = GameModel.Current.User.GetChargeValidDate(manaGroupId).ToString();
        }

		// When neither group has an item, the header is swapped for the closed message and no rows
		// are built.
		if ((mana.Count() == 0 && money.Count() == 0))
		{
			SetLabelsVisible(false);
			closedMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.NotAvaliableForSale;
		}
		else 
		{
			SetLabelsVisible(true);
            SetObject(money, moneyDeadline);
			SetObject(mana, manaDeadline);
		}

        var isOffer = false;
        offerCPButton.Hide(!isOffer);

        offerCPButton.SetInputDelegate(OnOfferCPButton);
        purchaseCPButton.SetInputDelegate(OnPurchaseCPButton);
        ActivateButton.SetInputDelegate(OnActivateButton);
        backButton.SetInputDelegate(OnBackButton);

        // World name label, anchored upper right and parented to the background, so worldTextPos
        // is local to the background.
        var textObject = Instantiate(textPrefab) as GameObject;
        textObject.GetComponent<SpriteText>().Anchor = SpriteText.Anchor_Pos.Upper_Right;
        textObject.GetComponent<SpriteText>().SetCharacterSize(worldTextFontSize);
        textObject.transform.parent = backGround.transform;
        textObject.transform.localPosition = worldTextPos;
        textObject.GetComponent<SpriteText>().Text = "[#FFFFFF](" + GameModel.Current.World.WorldName + ")";

        if (GameModel.Current.World.IsWorldEndDateVisible)
        {
            // End-date label, shown only when the world marks it visible and placed by world
            // position.
            var textObject2 = Instantiate(textPrefab) as GameObject;
            textObject2.GetComponent<SpriteText>().Anchor = SpriteText.Anchor_Pos.Lower_Left;
            textObject2.GetComponent<SpriteText>().SetCharacterSize(worldEndTextFontSize);
            textObject2.transform.position = worldEndTextPos;
            textObject2.GetComponent<SpriteText>().Text = "[#FF3C3C]" + TermDefinition.Instance.WorldEndTime + GameModel.Current.ParseDate(GameModel.Current.WorldEndDate.ToString());
        }

        // In Mobage mode the activation button is hidden.
        var isMobage = GameModel.Current.MobageMode;
        ActivateButton.Hide(isMobage);
    }

    /// <summary>
    /// Builds a row from the first two items of a group, with missing ones passed as null, and sets
    /// its not-enough-CP callback only in MyCard mode. count increments even for an empty group, so
    /// the slot stays reserved: money sits at y = 39 and mana at y = 39 - 94 = -55, whether or not
    /// money had items.
    /// </summary>
    void SetObject(IEnumerable<ChargeItemMaster> item, string deadline)
    {
        if (item.Count() > 0)
        {
            var shopItemObject = Instantiate(shopItemPrefab) as GameObject;
            var _pos = startPos;
            _pos.y -= offsetY * count;
            shopItemObject.transform.position = _pos;
            shopItemObject.GetComponent<ChargeItemView>().SetData(item.ElementAtOrDefault(0), item.ElementAtOrDefault(1), deadline);
            if (GameModel.Current.IsMyCard)
            {
                shopItemObject.GetComponent<ChargeItemView>().OnNotEnoughCP = () =>
                {
                    ShowPurchaseTypeSelectDialog();
                };
            }        
        }
        count++;
    }

    /// <summary>
    /// The header and the closed message are mutually exclusive; the flag shows one and hides the
    /// other, along with their children.
    /// </summary>
    void SetLabelsVisible(bool state)
    {
        headerMessage.gameObject.SetActiveRecursively(state);
        closedMessage.gameObject.SetActiveRecursively(!state);
    }

    [SerializeField]
    SelectPurchaseTypeDialog purchaseTypeSelectDialog;

    void ShowPurchaseTypeSelectDialog()
    {
        purchaseTypeSelectDialog.Show();
    }

    /// <summary>
    /// In MyCard mode a dialog picks the purchase type; in any other mode the tap goes straight to
    /// the charge scene.
    /// </summary>
    void OnPurchaseCPButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (GameModel.Current.IsMyCard)
            {
                ShowPurchaseTypeSelectDialog();
            }
            else
            {
                GameModel.Current.SceneChanger.Change("ChargeCP_Google");
            }
        }
    }

    void OnOfferCPButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Change("Offer");
        }
    }
        void OnActivateButton(ref POINTER_INFO ptr)
        {
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
            {
                GameModel.Current.SceneChanger.Change("Activation");
            }
        }

    void OnBackButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Back();
        }
    }
    

}
