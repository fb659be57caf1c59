/*
 * Displays one advice dialog with its text, a close button and, when the advice names a scene, a
 * navigation button, plus an image taken from the loaded advice textures. ShowAdvice stores the
 * caller's callbacks, which the button handlers invoke on tap. It then places a fresh hidden icon
 * and a spinning loading icon under the Window child. The textures come from one shared task; when
 * it completes, the spinner stops and ShowIcon reveals the icon if a texture matches ImageId.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using FennoRo.Models;
using Solleren.IteratorTasks;

public class AdviceView : MonoBehaviour
{
	/// <summary>
	/// Height above the Window's origin at which both the advice image and the loading spinner are
	/// placed.
	/// </summary>
	const float featureIconOffsetY = 52f;

	[SerializeField]
	SpriteText adviceText;

	[SerializeField]
	CommonUIButton button;

	[SerializeField]
	CommonUIButton jumpButton;

	[SerializeField]
	GameObject facilityIconPrefab;
	GameObject _facilityIconObject;

	[SerializeField]
	GameObject loadingIconPrefab;

	Action OnCloseButtonCallBack;
	Action OnNaviButtonCallBack;

	[SerializeField]
	Vector3 centerButtonPosition = Vector3.zero;
	[SerializeField]
	Vector3 leftButtonPosition = Vector3.zero;
	[SerializeField]
	Vector3 rightButtonPosition = Vector3.zero;
	
	public void ShowAdvice(AdviceMaster advice, Action close, Action navi)
	{
		gameObject.SetActiveRecursively(true);
		adviceText.Text = advice.Text;

		OnCloseButtonCallBack = close;
		OnNaviButtonCallBack = navi;

		// Without a scene to jump to, the navigation button is hidden and the close button is
		// centred; otherwise the two buttons sit left and right.
		if(string.IsNullOrEmpty(advice.NaviSceneName))
		{
			button.Text = advice.CloseButtonName;
			button.SetInputDelegate(OnCloseButton);

			GameObject navigationButton = jumpButton.gameObject;
			navigationButton.SetActiveRecursively(false);
			button.transform.localPosition = centerButtonPosition;
		}
		else
		{
			button.Text = advice.CloseButtonName;
			button.SetInputDelegate(OnCloseButton);

			jumpButton.Text = advice.NaviButtonName;
			jumpButton.SetInputDelegate(OnNaviButton);
			
			GameObject navigationButton = jumpButton.gameObject;
			navigationButton.SetActiveRecursively(true);
			button.transform.localPosition = leftButtonPosition;
			jumpButton.transform.localPosition = rightButtonPosition;
		}

		// Each call replaces the previous image object, so at most one advice image exists under
		// the window.
		if (_facilityIconObject != null)
		{
			Destroy(_facilityIconObject);
			_facilityIconObject = null;
		}

		Transform window = transform.FindChild("Window").transform;

		_facilityIconObject = Instantiate(facilityIconPrefab) as GameObject;
		var facilityIcon = _facilityIconObject.GetComponent<SimpleSprite>();
		facilityIcon.transform.parent = window;
		facilityIcon.transform.localPosition = new Vector3(0f, featureIconOffsetY, -0.1f);
		facilityIcon.Hide(true);

		// The spinner is created once and reused by later dialogs; only its animation restarts.
		if (_loadingIcon == null)
		{
			_loadingIcon = Instantiate(loadingIconPrefab) as GameObject;
			_loadingIcon.transform.parent = window;
			_loadingIcon.transform.localPosition = new Vector3(0f, featureIconOffsetY, -1f);
		}

		PackedSprite sp = _loadingIcon.GetComponent<PackedSprite>();
		sp.PlayAnim(0);

		GetTextures().OnComplete(tex =>
		{
			 sp.StopAnim();
			 sp.Hide(true);
			 ShowIcon(tex.Result, advice, facilityIcon);
		});
	}
	
	private void ShowIcon(List<Texture2D> textures, AdviceMaster advice, SimpleSprite facilityIcon)
	{
		// Matches by texture name; when no texture matches, the icon stays hidden.
		Texture2D texture = textures.Find(x => x.name == advice.ImageId);

		if (texture != null)
		{
			// One material is created lazily and shared by every later icon.
			if (iconMaterial == null)
				iconMaterial = new Material(Shader.Find("Unlit/Transparent"));

			facilityIcon.Hide(false);
			facilityIcon.SetMaterial(iconMaterial);
			facilityIcon.SetTexture(texture);
			facilityIcon.SetUVs(new Rect(0f, 0f, 1f, 1f));
		}
	}
	
	void OnCloseButton(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if(this.OnCloseButtonCallBack != null)
            {
				this.OnCloseButtonCallBack();
            }
        }
    }

    void OnNaviButton(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
			if(this.OnNaviButtonCallBack != null)
			{
				this.OnNaviButtonCallBack();
			}
        }
    }

	GameObject _loadingIcon;

    Material iconMaterial; 

    List<Texture2D> _textures;

	Task<List<Texture2D>> _getAdviceTextures;

	/// <summary>
	/// The task is created and started only on the first call; later calls get the same task, so
	/// the assets are requested once and the list is reused.
	/// </summary>
	public Task<List<Texture2D>> GetTextures()
	{
        if (_getAdviceTextures == null)
        {
            _getAdviceTextures = new Task<List<Texture2D>>(
                (success) => InitializeAdviceTextures(success));

			GameModel.Current.StartTask(_getAdviceTextures);
        }
        return _getAdviceTextures;
	}

    IEnumerator InitializeAdviceTextures(Action<List<Texture2D>> success)
    {
        bool loaded = false;
		
		// アサットバンドルより取得
		GameModel.Current.AssetLoader.GetAdviceResources(textures => 
        {
            _textures = new List<Texture2D>();
            foreach(Texture2D texture in textures)
            {
                _textures.Add(texture);        
            }
            loaded = true;
        });

        // Yields one frame at a time until the loader's callback has copied the textures, then
        // completes the task with that list.
        while(true)
        {
            if(loaded)
            {
                break;
            }
            yield return null;
        }
        success(_textures);
    }
}
