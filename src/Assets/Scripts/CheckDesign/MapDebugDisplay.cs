/*
 * Debug-build overlay that shows log text and toggles the FPS and memory objects together; outside
 * debug builds it destroys its own GameObject at start. The visible flag drives SetDisplay, which
 * also restyles the toggle button. HandleLog appends each log message to the text object created
 * from the prefab.
 */
using System;
using UnityEngine;

public class MapDebugDisplay : MonoBehaviour {
	
	[SerializeField]
	private UIStateToggleBtn button;
	[SerializeField]
	private GameObject fps;
	[SerializeField]
	private GameObject memory;
	[SerializeField]
	private GameObject spriteTextPrefab;
	private SpriteText debugText;

	private bool visible;

	// Use this for initialization
	void Start () {
        if (Debug.isDebugBuild == false)
        {
            Destroy(this.gameObject);
            return;
        }

		GameObject spriteTextObj = Instantiate(spriteTextPrefab) as GameObject;
		debugText = spriteTextObj.GetComponent<SpriteText>();
        this.SetDisplay(visible);
	}

	private void OnDisplayButton()
	{
		if (button)
		{
			// State 0 hides and any other state shows; without a button, the previous visibility
			// stays.
			visible = button.StateNum == 0 ? false : true;
		}

		this.SetDisplay(visible);
	}

	private void SetDisplay(bool visible)
	{
		if (visible)
		{
            button.SetToggleState("On");
			// Widens the button tenfold on x while the overlay is shown.
			button.gameObject.transform.localScale = new Vector3(10, 1f, 1f);
			debugText.gameObject.SetActiveRecursively(true);
		}
		else
		{
			button.SetToggleState("Off");
			button.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			debugText.Text = String.Empty;
			debugText.gameObject.SetActiveRecursively(false);
		}

		if (fps)
		{
			fps.SetActiveRecursively(visible);
		}
		if (memory)
		{
			memory.SetActiveRecursively(visible);
		}
	}

	void OnEnable()
	{
		Application.RegisterLogCallback(new Application.LogCallback(this.HandleLog));
	}
	void OnDisable()
	{
		Application.RegisterLogCallback(null);
	}

	void HandleLog(string logString, string stackTrace, LogType type)
	{
        // OnEnable registers this handler before Start creates debugText, so messages that arrive
        // that early are dropped.
        if(debugText == null)
        {
            return;
        }

        // The reset depends on the length of the incoming message, not of the accumulated text;
        // messages are joined without a separator.
        if (logString.Length > 1000)
		{
			debugText.Text = String.Empty;
		}

		debugText.Text += logString;
	}
}
