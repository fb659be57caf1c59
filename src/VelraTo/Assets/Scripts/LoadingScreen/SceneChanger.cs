/*
 * Moves between scenes behind the Fader's curtain and keeps a back-stack of scene names. Change
 * picks the target, runs and clears the one-shot OnBeforeSceneChange handler, may redirect to the
 * campaign or login bonus scene, pushes the target, and asks the Fader to fade out with
 * FadeOutCompleted as the callback. Back pops the stack and fades out the same way.
 * FadeOutCompleted shuts down the scheduler and then loads _nextSceneName. Once a change has
 * started, _alreadyChanged blocks further Change and Back calls on this instance. SceneStack comes
 * from SetStaticState and must be set before any method that touches it.
 */
using System;
using System.Collections.Generic;
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;

public class SceneChanger : MonoBehaviour, ISceneChanger
{
    private bool _alreadyChanged = false;
    string _nextSceneName = string.Empty;

    public event Action OnBeforeSceneChange;

    void Awake()
    {
        GameModel model = GameModel.Current;
        ((IGameModelInitializer)model).SetScene(this);
    }
    
    void ISceneChanger.AdjustScreen()
    {
        GameModel.Current.Fader.AdjustScreen();
    }
    
    /// <summary>
    /// Skips both the fade and the _alreadyChanged guard. It replaces the whole stack with this one
    /// scene and calls FadeOutCompleted directly.
    /// </summary>
    void ISceneChanger.ForceChange(string sceneName)
    {
		string chargeCPScene = "ChargeCP";
		if(sceneName == chargeCPScene && GameModel.Current.IsMyCard)
		{
			sceneName = "ChargeCP";
		}
        _nextSceneName = sceneName;
        SceneStack.Clear();
        SceneStack.Push(sceneName);
        FadeOutCompleted();

    }

    public void ClearOnBeforeSceneChangeAction()
    {
        OnBeforeSceneChange = null;
    }

    /// <summary>
    /// Returns false when a change is already under way or there is nothing below the current
    /// scene. For example, the stack Title, City (City on top) pops City, targets Title and leaves
    /// only Title.
    /// </summary>
    bool ISceneChanger.Back()
    {
        if(_alreadyChanged)
		{
            return false;
        }
        if(SceneStack.Count <= 1)
		{
            return false;
        }
        SceneStack.Pop();
        _nextSceneName = SceneStack.Peek();

        GameModel.Current.Fader.FadeOut("AnimationScreen", this.FadeOutCompleted);
        _alreadyChanged = true;

        return true;
    }
    
    void ISceneChanger.SetStaticState(Stack<string> sceneStack)
	{
        SceneStack = sceneStack;
    }
    
    void ISceneChanger.FadeIn()
    {
        GameModel.Current.Fader.FadeIn();
    }
    
    void ISceneChanger.Reload()
    {
        Change(Application.loadedLevelName);
    }

    public void Clear()
    {
        SceneStack.Clear();
    }

    public bool IsFadeOut
    {
        get
        {
            return GameModel.Current.Fader.IsFadeOut;
        }
    }
    
    private Stack<string> SceneStack { get; set; }
    
    public void Change(string sceneName)
    {
        Change(sceneName, "AnimationScreen");
    }
    public void Change(string sceneName, string screenPrefabName)
    {
        Change(sceneName, true, screenPrefabName);
    }
    public void Change(string sceneName, bool isSceneStack, string screenPrefabName)
    {
        if(_alreadyChanged)
        {
            return;
        }

		string chargeCPScene = "ChargeCP";
		// When IsMyCard is set, a request for ChargeCP is sent to Shop instead.
		if(sceneName == chargeCPScene && GameModel.Current.IsMyCard)
		{
			sceneName = "Shop";
		}

        if(this.OnBeforeSceneChange != null)
        {
            this.OnBeforeSceneChange();
            this.OnBeforeSceneChange = null;
        }
        _nextSceneName = sceneName;

		// Outside the tutorial, the Campaign scene replaces the target whenever
		// CampaignInfo.UpdateDate differs from the value saved for this world id. The new value is
		// saved first, so each value redirects once. Redirect targets are never pushed on the
		// stack.
		if(GameModel.Current.User != null && GameModel.Current.User.CampaignInfo != null
            && !GameModel.Current.User.IsTutorial)
		{
			string worldId = GameModel.Current.GetWorldId();
			string campaignKey = "CampaignInfo.WorldId" + worldId;
			string updateDateStr = GameModel.Current.User.CampaignInfo.UpdateDate;
            string savedUpdateDateStr = string.Empty;
            if (PlayerPrefs.HasKey(campaignKey))
            {
                savedUpdateDateStr = PlayerPrefs.GetString(campaignKey, string.Empty);
            }
            if(updateDateStr != savedUpdateDateStr)	
            {
                _nextSceneName = "Campaign";
                isSceneStack = false;

                PlayerPrefs.SetString(campaignKey, updateDateStr);
                PlayerPrefs.Save();
            }
		}
		// ログインボーナスを受け取ったら、街へ行く前に一度だけ見せる
		if(_nextSceneName == "City" && GameModel.Current.User != null && GameModel.Current.User.LoginBonus != null)
		{
			string bonusKey = "LoginBonus.WorldId" + GameModel.Current.GetWorldId();
			string bonusStr = GameModel.Current.User.LoginBonus.ToString();
			if(bonusStr != PlayerPrefs.GetString(bonusKey, string.Empty))
			{
				_nextSceneName = "LoginBonus";
				isSceneStack = false;
				PlayerPrefs.SetString(bonusKey, bonusStr);
				PlayerPrefs.Save();
			}
		}
		// Reloading the current scene does not push it again, which avoids a duplicate entry on
		// top.
		if(isSceneStack && _nextSceneName != Application.loadedLevelName)
		{
            SceneStack.Push(_nextSceneName);
        }
        
        GameModel.Current.Fader.FadeOut(screenPrefabName, this.FadeOutCompleted);
        
        _alreadyChanged = true;
    }

    /// <summary>
    /// Closes the web view and resumes tasks. Inside the scheduler's shutdown callback it clears
    /// the error in progress, runs the tutorial completion callback, collects garbage and unloads
    /// unused assets, and only then loads the next level.
    /// </summary>
    private void FadeOutCompleted()
    {
        GameModel model = GameModel.Current;
        model.WebViewController.Close();
        model.ResumeTasks();
        model.Scheduler.Shutdown(() =>
        {
            GameModel.Current.ClearErrorInProgress();
            UserModel user = GameModel.Current.User;
            if (user != null)
            {
                user.DefaultTutorialCompletedCallback();
            }

            GC.Collect();
            Resources.UnloadUnusedAssets();

            Application.LoadLevel(_nextSceneName);
        });
    }
}
