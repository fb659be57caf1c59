/*
 * Shows a paged picture guide. StartQuestNavi waits for a caption table and then a set of
 * textures, rebuilds one panel per texture under the panel manager, fits the camera to the last
 * image and shows the first page with its caption. Each frame, Update re-checks whether the
 * previous and next buttons are enabled and whether the final-page button is shown, and wires that
 * button according to _nextSceneName. Every exit path tears down the panels, then either opens the
 * quest web page or moves scene through the footer, and resumes the tasks StartQuestNavi
 * suspended.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoRo.Models;
using Solleren.IteratorTasks;

public class QuestNavigationController : MonoBehaviour {

	#region SerializeField
	[SerializeField]
    private CommonPanelBackground background;
	[SerializeField]
	private UIButton panelPrevButton;
	[SerializeField]
	private UIButton panelNextButton;
    [SerializeField]
    private UIButton changeSceneButton;
	[SerializeField]
	private SpriteText explanation;
    [SerializeField]
    private UIPanelManager panelManager;
	[SerializeField]
	private Camera panelCamera;
	[SerializeField]
	private GameObject questNavigationPanelPrefab;
	#endregion

	#region Private
	/// <summary>
	/// Captions indexed by panel index; null until loaded and reset by Close, in which case
	/// GetExplanationText returns the missing-resource text.
	/// </summary>
	private List<string> _explanationTextList;
	private Footer footer;
	/// <summary>
	/// Null or empty means the last step opens the quest page instead of changing scene.
	/// </summary>
	private string _nextSceneName;
	#endregion

	/// <summary>
	/// The final-page button's handler is not set here; CheckBtnEnable assigns it because it
	/// depends on _nextSceneName.
	/// </summary>
	private void Start()
    {
		background.CloseButton.SetInputDelegate(OnClose);
		panelPrevButton.SetInputDelegate(OnPanelPrevButton);
		panelNextButton.SetInputDelegate(OnPanelNextButton);
	}

	private void Update()
	{
		CheckBtnEnable();
	}

	public void StartQuestNavi(string assetName, string nextSceneName)
	{
        // Returning here happens before the indicator starts, so nothing is shown and no tasks are
        // suspended.
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }

		_nextSceneName = nextSceneName;
		GameModel.Current.IndicatorController.BeginIndicator();

		// Two nested asynchronous calls: the text table first, then the textures; all UI work
		// happens in the inner callback.
		GameModel.Current.User.getQuestNaviTextTableAsync().OnComplete(x =>
		{
			GameModel.Current.AssetLoader.GetQuestNavigateShow(assetName, textures =>
			{
				// Clears panels left from an earlier run before new ones are added; Close also
				// deactivates the object, hence the reactivation below.
				Close();

				// 説明テキストを登録
				if (x.Result.ContainsKey(assetName))
				{
					// If the key is missing, the list stays null after Close, so every page shows
					// the fallback text.
					_explanationTextList = x.Result[assetName];
				}
				
				gameObject.SetActiveRecursively(true);

				int childIndex = 0;
				SimpleSprite lastSprite = null;
				foreach (Texture2D texture in textures)
				{
					GameObject child = (GameObject)GameObject.Instantiate(questNavigationPanelPrefab);
					child.transform.parent = panelManager.transform;
					panelManager.AddChild(child.gameObject);

					// Index matches the texture's position, e.g. the third texture gets index 2;
					// paging and caption lookup rely on this.
					child.GetComponent<UIPanel>().index = childIndex;

					lastSprite = child.GetComponent<SimpleSprite>();
					Material srcMaterial = new Material(Shader.Find("Mobile/Unlit (Supports Lightmap)"));
					lastSprite.SetMaterial(srcMaterial);
					lastSprite.SetTexture(texture);
					lastSprite.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
					childIndex++;
				}

				// パネル周りの表示幅を、画像サイズに会わせて設定
				if (null != lastSprite)
				{
					// Only the last sprite's size sets the viewport; with no textures the camera
					// is left unchanged.
					SetNavigationViewPort(lastSprite.width, lastSprite.height);
				}

				// 最初のパネルを表示
				panelManager.BringInImmediate(0);

				// 説明テキストを表示
				if (null != panelManager.CurrentPanel)
				{
					explanation.Text = GetExplanationText(panelManager.CurrentPanel.index);
				}

				GameModel.Current.IndicatorController.EndIndicator();
				GameModel.Current.WebViewController.Close();
				GameModel.Current.SuspendTasks();
			});
		});
	}

	#region カメラビューのサイズ調整

	/// <summary>
	/// 画像に合わせてパネルカメラの表示サイズを変更.
	/// </summary>
	/// <param name="texWidth">テクスチャの幅.</param>
	/// <param name="texHeight">テクスチャの高さ.</param>
	private void SetNavigationViewPort(float texWidth, float texHeight)
	{
		float defaultWidth = 480;
		float defaultHeight = 320;

		float displayWidth = DisplayMetricsAndroid.WidthPixels * DisplayMetricsAndroid.Density;
		float displayHeight = DisplayMetricsAndroid.HeightPixels * DisplayMetricsAndroid.Density;

		float ratio = defaultWidth / defaultHeight;
		if (ratio != 1.5f)
		{
			Rect cameraRect = panelCamera.rect;
			// For a 400-wide texture, i = (240 - 200) / 480 ≈ 0.083 and w = 400 / 480 ≈ 0.833,
			// centring a strip of the texture's width within the 480 reference width and keeping
			// the vertical range.
			float i = (defaultWidth * 0.5f - texWidth * 0.5f) / defaultWidth;
			float w = texWidth / defaultWidth;
			panelCamera.rect = new Rect(i, cameraRect.yMin, w, cameraRect.height);

			// ビューポート用カメラを追加
			UnityEngine.Object obj = Resources.Load("Common/Prefabs/ViewPortCamera");
			GameObject viewPortCamera = GameObject.Instantiate(obj) as GameObject;
			viewPortCamera.transform.parent = panelCamera.transform;
		}
	}

	#endregion

	private void Close()
	{
		gameObject.SetActiveRecursively(false);

		// パネルを削除
		for (int i = 0; i < panelManager.transform.childCount; ++i)
		{
			UnityEngine.Transform target = panelManager.transform.GetChild(i);
			panelManager.RemoveChild(target.gameObject);
			UnityEngine.Object.Destroy(target.gameObject);
		}

		// Later caption lookups fall back until StartQuestNavi loads a new list.
		_explanationTextList = null;
	}

	/// <summary>
	/// クエストページを開く
	/// </summary>
	private void OpenQuestPage()
	{
		string tssID = GameModel.Current.User.TssID;
		GameModel.Current.WebViewController.Close();
		// Any open web view is closed first, then the quest index page is opened with the user's
		// TssID as a query parameter.
		string url = GameModel.Current.HtmlBaseURL + "/quest/index.php?TSSID=" + tssID;
		GameModel.Current.WebViewController.Open(url);
	}

	/// <summary>
	/// 指定したシーンへ遷移
	/// </summary>
	private void MoveNavigationScene()
	{
		if (!string.IsNullOrEmpty(_nextSceneName))
		{
			// The footer is found by its clone name on each call; nothing happens when no scene
			// name is set.
			GameObject.Find("Footer(Clone)").GetComponent<Footer>().MoveScene(_nextSceneName);
		}
	}

	private string GetExplanationText(int index)
	{
		string text = string.Empty;
		try
		{
			// Adds a colour tag; a null list or an out-of-range index throws and is caught, giving
			// the fallback text.
			text = "[#24162A]" + _explanationTextList[index];
		}
		catch
		{
			text = "[#24162A]" + TermDefinition.Instance.Not_Exist_ResourceInfo;
		}

		// Turns literal backslash-n sequences from the table into real line breaks.
		text = text.Replace("\\n", "\n");
		return text;
	}

#region 入力イベント

	private void OnPanelPrevButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			panelManager.MoveBack();
			explanation.Text = GetExplanationText(panelManager.CurrentPanel.index);
		}
	}

	private void OnPanelNextButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			UIPanel[] panelList = panelManager.GetComponentsInChildren<UIPanel>();
			// Counts UIPanel components under the manager to detect the last page, where a next
			// tap ends the guide.
			if ((panelList.Length - 1) == panelManager.CurrentPanel.index)
			{
				Close();

                // 遷移シーンがあるかをチェック
                if (string.IsNullOrEmpty(_nextSceneName))
                {
                    OpenQuestPage();
                }
                else
                {
                    MoveNavigationScene();
                }
                // Balances the SuspendTasks call made in StartQuestNavi.
                GameModel.Current.ResumeTasks();
			}
			else
			{
				panelManager.BringIn(panelManager.CurrentPanel.index + 1);
				explanation.Text = GetExplanationText(panelManager.CurrentPanel.index);
			}
		}
	}

	/// <summary>
	/// ボタンの有効状態を更新
	/// </summary>
	private void CheckBtnEnable()
	{
		// Before any panel is shown, the buttons keep their current state.
		if (null == panelManager.CurrentPanel)
		{
			return;
		}

		if (panelManager.CurrentPanel.index == 0)
		{
			if (panelPrevButton.controlIsEnabled)
			{
				panelPrevButton.controlIsEnabled = false;
			}
		}
		else
		{
			if (!panelPrevButton.controlIsEnabled)
			{
				panelPrevButton.controlIsEnabled = true;
			}
		}

		UIPanel[] panelList = panelManager.GetComponentsInChildren<UIPanel>();
		if ((panelList.Length - 1) == panelManager.CurrentPanel.index)
		{
			panelNextButton.controlIsEnabled = false;
			changeSceneButton.Hide(false);

            // 遷移シーンがあるかをチェック
            if (string.IsNullOrEmpty(_nextSceneName))
            {
                changeSceneButton.Text = TermDefinition.Instance.Close;
                // With no next scene, the final button reads Close and behaves like the background
                // close button.
                changeSceneButton.SetInputDelegate(OnClose);
            }
            else
            {
			    Footer footer = GameObject.Find("Footer(Clone)").GetComponent<Footer>();
			    string nextSceneText = footer.GetMoveSceneName(_nextSceneName);
			    // GoTo is a format string filled with the footer's display name for the scene.
			    changeSceneButton.Text = string.Format(TermDefinition.Instance.GoTo, nextSceneText);
			    changeSceneButton.SetInputDelegate(OnChangeSceneButton);
            }
		}
		else
		{
			panelNextButton.controlIsEnabled = true;
			changeSceneButton.Hide(true);
		}
	}

	/// <summary>
	/// 指定したシーンへ遷移
	/// </summary>
	/// <param name="ptr">Pointer.</param>
	private void OnChangeSceneButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Close();
			MoveNavigationScene();
			GameModel.Current.ResumeTasks();
		}
	}

	/// <summary>
	/// Always opens the quest page, even when a next scene was set.
	/// </summary>
	private void OnClose(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Close();
			OpenQuestPage();
			GameModel.Current.ResumeTasks();
		}
	}

#endregion

}
