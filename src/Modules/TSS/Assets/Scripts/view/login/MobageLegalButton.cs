/*
 * Labels this UIButton with the Mobage legal term, keeps it active only in Mobage mode, and on a
 * tap opens the dialog from ShowTokushoDialog.
 */
using UnityEngine;
using FennoRo.Models;

public class MobageLegalButton : MonoBehaviour
{
    void Start()
    {
        UIButton uiButton = GetComponent<UIButton>();
        string legalText = TermDefinition.Instance.MobageLegal;
        uiButton.SetInputDelegate(OnMobageLegalButton);
        uiButton.Text = legalText;
        gameObject.SetActiveRecursively(GameModel.Current.MobageMode);
    }

    private void OnMobageLegalButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.Mobage.ShowTokushoDialog();
        }
    }
}
