/*
 * Shows the login bonus popup. On Start it fades the scene in, labels and wires the history and
 * next buttons, and fills the view from the current user's LoginBonus. SetData picks a header
 * region from the bonus type and shows the campaign period, or a blank one. It hands the first
 * five reward items to their LoginItemView cells, greying the days already counted and enlarging
 * the current day. The history button toggles both its own label and the embedded web view, and
 * the next button asks the SceneChanger for the City scene.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.RPC;

public class LoginBonusPopup : MonoBehaviour
{
    [SerializeField]
    private SimpleSprite Header;
    [SerializeField]
    private SpriteText CampaignPeriod;
    [SerializeField]
    private SpriteText Message;
    [SerializeField]
    private UIButton HistoryButton;
    [SerializeField]
    private UIButton NextButton;
    [SerializeField]
    private List<LoginItemView> itemDay = new List<LoginItemView>();

    //for header Image
    private int campaignHeader = 1;

    private void Start()
    {
        UserModel user = GameModel.Current.User;
        GameModel.Current.SceneChanger.FadeIn();
        this.HistoryButton.spriteText.Text = TermDefinition.Instance.OpenHistoryText;
        this.HistoryButton.SetInputDelegate(OnPressHistoryBtn);
        this.NextButton.SetInputDelegate(OnNextBtn);
        this.SetData(user.LoginBonus);
        this.NextButton.spriteText.Text = TermDefinition.Instance.Next;
    }

    /// <summary>
    /// Reacts only to PRESS. The button's label doubles as the toggle state: when it reads
    /// OpenHistoryText the web view opens and the label flips to CloseHistoryText, and otherwise
    /// the web view closes and the label flips back.
    /// </summary>
    private void OnPressHistoryBtn(ref POINTER_INFO prt)
    {
        if (prt.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            if (HistoryButton.spriteText.Text == TermDefinition.Instance.OpenHistoryText)
            {
                HistoryButton.spriteText.Text = TermDefinition.Instance.CloseHistoryText;
                GameModel.Current.WebViewController.Open("http://www.google.com");
            }
            else
            {
                HistoryButton.spriteText.Text = TermDefinition.Instance.OpenHistoryText;
                GameModel.Current.WebViewController.Close();
            }
        }
    }
    private void OnNextBtn(ref POINTER_INFO prt)
    {
        if (prt.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            GameModel.Current.SceneChanger.Change("City");
        }
    }

    //public methods
    public void SetData(LoginBonus bonus)
    {
        // The bonus must be non-null, and its Items must hold at least five entries for the loop
        // below.
        this.Message.Text = bonus.Message;

        // Only a BonusType equal to campaignHeader (1) moves the header to the atlas region at y
        // 256; every other type uses y 128.
        if (bonus.BonusType == this.campaignHeader)
        {
            this.Header.SetLowerLeftPixel(0, 256);
        }
        else
        {
            this.Header.SetLowerLeftPixel(0, 128);
        }

        if (bonus.Period != null)
        {
           this.CampaignPeriod.Text = bonus.Period; 
        }
        else
        {
            this.CampaignPeriod.Text = string.Empty;
        }

        // Both itemDay and bonus.Items need five entries, or indexing fails partway through. For
        // example, DayCount 2 greys days 0 and 1, enlarges day 2, and leaves days 3 and 4 as they
        // are.
        for (int i = 0; i < 5; i++)
        {
            this.itemDay[i].SetData(bonus.Items[i]);
            if (bonus.DayCount > i)
            {
                this.itemDay[i].AlreadyObtained();
            }
            else if (bonus.DayCount == i)
            {
                this.itemDay[i].DoubleSize();
            }
        }
    }
}
