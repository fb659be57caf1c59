/*
 * Lets the player choose between two purchase scenes. Each purchase button changes scene by name,
 * and close only hides the view object.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

public class SelectPurchaseTypeDialog : MonoBehaviour
{
	[SerializeField]
	private SpriteText dialogText;
	[SerializeField]
	private UIButton googlePurchaseButton;
	[SerializeField]
	private UIButton mycardPurchaseButton;
	[SerializeField]
	private UIButton closeButton;
	[SerializeField]
	private GameObject view;

	private void Awake()
	{
		this.dialogText.Text = TermDefinition.Instance.PleaseSelectPurchaseType;
		this.googlePurchaseButton.Text = TermDefinition.Instance.GoToGooglePurchase;
		this.mycardPurchaseButton.Text = TermDefinition.Instance.GoToMyCardPurchase;

		this.googlePurchaseButton.SetInputDelegate(this.OnGooglePurchaseButton);
		this.mycardPurchaseButton.SetInputDelegate(this.OnMyCardPurchaseButton);		this.closeButton.SetInputDelegate(this.OnCloseButton);

		// Hides the view right after wiring, so the dialog starts hidden until Show is called.
		this.Hide();
	}

	public void Show()
	{
		this.view.SetActiveRecursively (true);
	}

	public void Hide()
	{
		this.view.SetActiveRecursively (false);
	}

	private void OnGooglePurchaseButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			// The scene is chosen by its string name, so renaming that scene means changing this
			// string.
			GameModel.Current.SceneChanger.Change("ChargeCP_Google");
		}
	}

	private void OnMyCardPurchaseButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			GameModel.Current.SceneChanger.Change("ChargeCP_MyCard");
		}
	}

	private void OnCloseButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			this.Hide();
		}
	}
}
