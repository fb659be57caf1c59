/*
 * Holds a light-service consent panel that stays hidden until ShowLightService is called and is
 * shown only while the game runs in Mobage mode. Showing it fills the caution text and button
 * labels from TermDefinition, wires the tap handlers, activates the panel and hides its close
 * button. Tapping the consent button deactivates the whole panel again.
 */
using UnityEngine;
using FennoRo.Models;

public class LightServicePanelController : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    private UIButton lightServiceDocumentButton;

    [SerializeField]
    private UIButton consentMatterButton;

    [SerializeField]
    private UIButton consentButton;

    [SerializeField]
    private SpriteText lightServiceCautionsText;

    [SerializeField]
    private CommonPanelBackground backgroundPanel;
    #endregion

    void Awake()
    {
        // Hides the panel and all its children at load, so it appears only through
        // ShowLightService.
        gameObject.SetActiveRecursively(false);
    }

    public void ShowLightService()
    {
        if (GameModel.Current.MobageMode)
        {
            ButtonsInitialize();
            // MobageMode is true in this branch, so this activates the panel recursively.
            gameObject.SetActiveRecursively(GameModel.Current.MobageMode);
            backgroundPanel.CloseButton.Hide(true);
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    private void ButtonsInitialize()
    {
        lightServiceCautionsText.Text = TermDefinition.Instance.LightServiceCautionsText;

        lightServiceDocumentButton.SetInputDelegate(OnLightServiceDocumentButton);
        consentMatterButton.SetInputDelegate(OnConsentMatterButton);
        consentButton.SetInputDelegate(OnConsentButton);

        // The two document buttons get the same bracketed prefix before their term text; the
        // consent button's label has none.
        lightServiceDocumentButton.Text = "[#FF3C3C]" + TermDefinition.Instance.LightServiceConfirmText;
        consentMatterButton.Text = "[#FF3C3C]" + TermDefinition.Instance.ConsentMatterText;
        consentButton.Text = TermDefinition.Instance.ConsentLightServiceText;
    }

    private void OnLightServiceDocumentButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
        }
    }

    private void OnConsentMatterButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
        }
    }

    private void OnConsentButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            Debug.Log("OnConsentButton:" + name);
            gameObject.SetActiveRecursively(false);
        }
    }
}
