/*
 * Hooks the child UIButton on Start; on release it closes the web view and switches to the Mail
 * scene.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

public class MailButtonView : MonoBehaviour {
	
	void Start () 
	{
		var button = GetComponentInChildren<UIButton>();
		button.AddInputDelegate(OnPress);
	}	
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnPress(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			GameModel.Current.WebViewController.Close();
			GameModel.Current.SceneChanger.Change("Mail");
		}
	}
}
