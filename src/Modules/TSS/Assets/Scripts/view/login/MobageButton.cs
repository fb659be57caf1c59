/*
 * Hides this UIButton outside Mobage mode and, on a tap, opens the Mobage community dialog.
 */
using UnityEngine;
using FennoRo.Models;

public class MobageButton : MonoBehaviour
{
    void Start()
    {
        UIButton button = GetComponent<UIButton>();
        button.Hide(!GameModel.Current.MobageMode);
        button.SetInputDelegate(MobageButtonDelegate);
    }

    private void MobageButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.Mobage.ShowCommunityDialog();
        }
    }
}
