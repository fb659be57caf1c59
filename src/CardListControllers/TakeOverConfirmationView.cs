/*
 * Fills the static parts of the take-over confirmation screen when it starts: button labels,
 * header, target world, CP amount, item tickets, the main-world cards line and the empty-list
 * message. The controller reads the buttons through the two properties to attach its handlers.
 */
using System.Collections.Generic;
using FennoRo.Models;
using UnityEngine;
using RPC = FennoRo.RPC;

public class TakeOverConfirmationView : MonoBehaviour
{
    [SerializeField] SpriteText headerMessage;
    [SerializeField] SpriteText worldName;
    [SerializeField] SpriteText cpAmount;
    [SerializeField] SpriteText cardsOfMainWorld;
    [SerializeField] SpriteText noCardsMessage;
    [SerializeField] UIButton decisionButton;
    [SerializeField] UIButton backButton;

    [SerializeField] List<SpriteText> tickets;

    public UIButton DecisionButton { get { return decisionButton; } }
    public UIButton BackButton { get { return backButton; } }

    void Start()
    {
        DecisionButton.Text = TermDefinition.Instance.Confirm;
        BackButton.Text = TermDefinition.Instance.Back;

        var model = GameModel.Current;
        RPC.TakingOverWorldInfo mainWorld = model.TakeOver.GetTakingOverWorldInfo(model.TakeOver.SelectWorldId);

        headerMessage.Text = "[#24162A]"+TermDefinition.Instance.TakeOverConfirmationHeaderMessage;
        worldName.Text = TermDefinition.Instance.TakeOverAfterWorld + TermDefinition.Instance.Colon + model.World.WorldName;
        cpAmount.Text = TermDefinition.Instance.CP + TermDefinition.Instance.Colon + model.TakeOver.Cp;

        if (model.TakeOver.TakingOverItems != null)
        {
            int ticketTag = tickets.Count;
            // Fills at most as many labels as exist: 3 items with 2 labels shows only the first
            // two, and a null item leaves its label unchanged.
            int ticketLength = System.Math.Min(model.TakeOver.TakingOverItems.Count, ticketTag);

            for (int i = 0; i < ticketLength; i++)
            {
                RPC.TakingOverWorldItem item = model.TakeOver.TakingOverItems[i];

                if (item != null)
                {
                    string buf = item.ItemName + TermDefinition.Instance.Times + item.ItemCount;
                    tickets[i].Text = buf;
                }
            }
        }

        // The main-world line is set only when info for the selected world exists.
        if (mainWorld != null)
        {
            cardsOfMainWorld.Text = string.Format(TermDefinition.Instance.TakeOverAllCardsOfMainWorld, mainWorld.WorldName);
        }

        // The no-cards message appears only when no sub-world has chosen cards.
        noCardsMessage.Text = model.TakeOver.SubWorldCards.Count > 0 ? string.Empty : TermDefinition.Instance.NoTakeOverCardsMessage;
    }
}
