/*
 * Displays one CP product tile: its CP amount, an optional bonus message and a purchase button
 * built from a prefab. The controller calls CreateButton when Button is null and then calls
 * SetData. The button label depends on Mobage mode, the platform and the transfer flag.
 */
using UnityEngine;
using FennoRo.RPC;
using FennoRo.Models;

public class ChargeCPItemView : MonoBehaviour
{
    [SerializeField]
    SpriteText chargePoint;
    [SerializeField]
    GameObject bonus;
    [SerializeField]
    GameObject purchaseButtonPrefab;

    CommonUIButton purchaseButton;

    /// <summary>
    /// Null until CreateButton runs; SetData writes to it, so CreateButton must come first.
    /// </summary>
    public UIButton Button
    {
        get
        {
            return purchaseButton;
        }
    }

    public void SetData(CpProductMaster data, bool isTransfer)
    {
        chargePoint.Text = "[#FFBE00]" + data.Cp.ToString() + TermDefinition.Instance.CP;
        // The bonus node is shown only when a bonus message exists.
        if (!string.IsNullOrEmpty(data.BonusPointMessage))
        {
            bonus.SetActiveRecursively(true);
            //表記位置修正
            bonus.GetComponentInChildren<SpriteText>().Text = "[#24162A]" + data.BonusPointMessage;
        }
        else
        {
            bonus.SetActiveRecursively(false);
        }

        // In Mobage mode the label is the price plus a platform medal symbol, set only on Android
        // and iOS. Other platforms leave the label unchanged.
        if(GameModel.Current.MobageMode){
            //Android の場合、メダルシンボルを復元
            if(Application.platform == RuntimePlatform.Android){
                purchaseButton.Text = isTransfer ? TermDefinition.Instance.Transfer : data.Price + TermDefinition.Instance.MobageAndroidMedalSymbol;
            }

            //iOS の場合、メダルシンボルを復元
            if(Application.platform == RuntimePlatform.IPhonePlayer){
                purchaseButton.Text = isTransfer ? TermDefinition.Instance.Transfer : data.Price + TermDefinition.Instance.MobageiOSMedalSymbol;
            }
        }else{
            purchaseButton.Text = isTransfer ? TermDefinition.Instance.Transfer : TermDefinition.Instance.PurchaseCP;
        }
    }

    public void CreateButton()
    {
        var obj = Instantiate(purchaseButtonPrefab) as GameObject;
        // The button is parented to this tile at a fixed local offset and sized 82 by 42.
        obj.transform.parent = transform;
        obj.transform.localPosition = new Vector3(0, -10, -1);
        purchaseButton = obj.GetComponent<CommonUIButton>();
        purchaseButton.SetSize(82, 42);
    }
}
