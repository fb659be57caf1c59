/*
 * Drives a full-screen loading curtain through a small state machine. FadeIn and FadeOut record
 * which screen prefab to use, call AdjustScreen to load or reuse it and place it in front of a
 * camera, then set a Start state. Update advances each Start state to its running state and polls
 * the "FadeIn" or "FadeOut" animation until it ends, then settles in Showed or Hided and runs the
 * one-shot fade-out callback. Each frame Update also locks UIManager input in every state other
 * than Showed, except while an active common dialog exists. The prefab name is static, so it
 * carries over between Fader instances.
 */
using UnityEngine;
using System;
using FennoRo.Models;

public class Fader : MonoBehaviour, IFader
{
	enum FadeState
	{
		Hided,
		Showed,
		StartFadeIn,
		StartFadeOut,
		FadingIn,
		FadingOut
	}
	
	private GameObject screen;
	
	private const string DefaultScreenPrefabName = "DefaultScreen";
	private const string screenPrefabPath = "LoadingScreen/";
	
	private UIManager uiManager;
	
	/// <summary>
	/// This is true from the moment a fade-out is requested until the next fade-in starts, that is,
	/// in StartFadeOut, FadingOut and Hided.
	/// </summary>
	public bool IsFadeOut
	{
		get
		{
			return fadeState == FadeState.StartFadeOut
				|| fadeState == FadeState.FadingOut
				|| fadeState == FadeState.Hided;
		}
	}
	
	private static string _screenPrefabName = null;
	private string _tmpScreenPrefabName = string.Empty;
	private Action OnFadeOutCompleted { get; set; }
	private FadeState fadeState { get; set; }

	/// <summary>
	/// Registers this object with GameModel so other code reaches it as GameModel.Current.Fader.
	/// The fader starts in Hided.
	/// </summary>
	void Awake()
	{
		GameModel model = GameModel.Current;
		this.fadeState = FadeState.Hided;
		((IGameModelInitializer)model).SetFader(this);
	}
	
	void Update()
	{
		switch (fadeState)
		{
			// StartFadeIn lasts a single frame. The animation is only started here if it is not
			// already playing, because FadeIn(string) has already called Play.
			case FadeState.StartFadeIn:
			{
				fadeState = FadeState.FadingIn;
				if (!screen.animation.IsPlaying("FadeIn"))
				{
					screen.animation.Play("FadeIn");
				}
				break;
			}
			case FadeState.FadingIn:
			{
				// Completion is detected by polling each frame. The busy indicator begun for the
				// default screen is ended here.
				if (!screen.animation.IsPlaying("FadeIn"))
				{
					fadeState = FadeState.Showed;
					GameModel.Current.IndicatorController.EndIndicator();
				}
				break;
			}
			case FadeState.StartFadeOut:
			{
				// The busy indicator is shown only for the default curtain prefab.
				if(_screenPrefabName == DefaultScreenPrefabName)
				{
					GameModel.Current.IndicatorController.BeginIndicator();
				}
				fadeState = FadeState.FadingOut;
				if (!screen.animation.IsPlaying("FadeOut"))
				{
					screen.SetActiveRecursively(true);
					screen.animation.Play("FadeOut");
				}
				break;
			}
			case FadeState.FadingOut:
			{
				// The callback is cleared after it runs, so it fires once per FadeOut request.
				if (!screen.animation.IsPlaying("FadeOut"))
				{
					fadeState = FadeState.Hided;
					if (OnFadeOutCompleted != null)
					{
						OnFadeOutCompleted();
						OnFadeOutCompleted = null;
					}
				}
				break;
			}
		}

        // The dialog is looked up by its clone name. While it exists and is active, input is kept
        // unlocked whatever the fade state, so the dialog stays usable.
        GameObject obj = GameObject.Find("CommonDialog(Clone)");
        if (uiManager != null)
        {
            if(obj == null || !obj.active)
            {
                switch (fadeState)
                {
                    case FadeState.Showed:
                        if (uiManager.blockInput)
                        {
                            uiManager.UnlockInput();
                        }
                        break;
                    default:
                        if (!uiManager.blockInput)
                        {
                            uiManager.LockInput();
                        }
                        break;
                }
            }
            else
            {
                if(uiManager.blockInput)
                {
                    uiManager.UnlockInput();
                }
            }
        }
    }
	
	/// <summary>
	/// サイズを画面に合わせる
	/// </summary>
	public void AdjustScreen()
	{
		AdjustScreen(_screenPrefabName ?? DefaultScreenPrefabName);
	}
	
	/// <summary>
	/// Reloads the prefab only when the requested name differs from the last one loaded, and
	/// destroys the old instance first. The screen goes on the GUI layer in front of GUICamera, or
	/// on the Default layer in front of MainCamera if there is no GUICamera. If neither camera
	/// exists, the method returns before uiManager is found or the screen is moved. For example, a
	/// camera at z -10 puts the screen at z 10.
	/// </summary>
	private void AdjustScreen(string screenPrefabName)
	{
		if(_screenPrefabName == DefaultScreenPrefabName)
		{
			GameModel.Current.IndicatorController.BeginIndicator();
		}
		if (_tmpScreenPrefabName != screenPrefabName)
		{
			if (screen)
			{
				Destroy(screen);
			}
			screen = Instantiate(Resources.Load(screenPrefabPath + screenPrefabName)) as GameObject;
			screen.transform.parent = this.transform;
			_tmpScreenPrefabName = screenPrefabName;
		}

		// カメラを取得
		GameObject cameraObject = null;
		cameraObject = GameObject.Find("GUICamera");
		screen.gameObject.layer = LayerMask.NameToLayer("GUI");
		
		foreach(Transform transform in screen.transform)
		{
			transform.gameObject.layer = LayerMask.NameToLayer("GUI");
		}
		if (cameraObject == null)
		{
			cameraObject = GameObject.Find("MainCamera");
			screen.gameObject.layer = LayerMask.NameToLayer("Default");
			foreach(Transform transform in screen.transform)
			{
				transform.gameObject.layer = LayerMask.NameToLayer("Default");
			}
		}
		if(cameraObject == null)
		{
			return;
		}
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		
		Vector3 cameraPosition = cameraObject.transform.position;
		
		screen.transform.position = new Vector3(cameraPosition.x, cameraPosition.y, cameraPosition.z + 20);
	}
	
	public void FadeIn()
	{
		FadeIn(_screenPrefabName);
	}
	/// <summary>
	/// When no name was ever set, null is stored here and AdjustScreen falls back to the default
	/// prefab.
	/// </summary>
	public void FadeIn(string screenPrefabName)
	{
		_screenPrefabName = screenPrefabName;
		fadeState = FadeState.StartFadeIn;
		AdjustScreen();
		screen.animation.Play("FadeIn");
	}

	public void FadeOut()
	{
		FadeOut(DefaultScreenPrefabName, null);
	}
	
	public void FadeOut(Action onFadeOutComplete)
	{
		FadeOut(DefaultScreenPrefabName, onFadeOutComplete);
	}
	
	public void FadeOut(string screenPrefabName)
	{
		FadeOut(screenPrefabName, null);
	}
	
	/// <summary>
	/// Overwrites any callback still pending from an earlier fade-out. The web view is closed
	/// before the curtain is prepared. Update picks up the StartFadeOut state on the next frame.
	/// </summary>
	public void FadeOut(string screenPrefabName, Action onFadeOutComplete)
	{
		_screenPrefabName = screenPrefabName;
		OnFadeOutCompleted = onFadeOutComplete;
		
		GameModel.Current.WebViewController.Close();

		AdjustScreen();
		fadeState = FadeState.StartFadeOut;
	}
}
