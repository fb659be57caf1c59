/*
 * Drives a screen with two buttons: on start it fades in and hides the panel. A tap on the title
 * button changes to the Title scene, and a tap on the URL button closes the web view and brings
 * the panel back in.
 */
using UnityEngine;
using FennoRo.Models;

public class HtmlViewController : MonoBehaviour {
    [SerializeField]
    private UIButton callUrlPanelBtn;

    [SerializeField]
    private UIButton titleBtn;

    [SerializeField]
    private UIPanel panel;

	// Use this for initialization
	void Start () {
        GameModel.Current.SceneChanger.FadeIn();
        this.panel.Dismiss();

        callUrlPanelBtn.SetInputDelegate(this.OnCallUrlPanel);
        titleBtn.SetInputDelegate(this.OnTitle);
	}

    private void OnTitle(ref POINTER_INFO ptr)
    {
        // Other pointer events are ignored; only a tap acts.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Change("Title");
            return;
        }
    }

    private void OnCallUrlPanel(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.WebViewController.Close();
            panel.BringIn();
            return;
        }
    }
}
