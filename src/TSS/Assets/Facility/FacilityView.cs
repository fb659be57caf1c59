/*
 * Renders one facility panel on the city map: which facility's sprite sits at PanelId in the
 * current village, its level label, and a construction overlay with a countdown. Start wires the
 * button to CityController and starts a poll that calls UpdateView every second until the user is
 * logged out. UpdateView reads through FacilityViewModel, rebuilds the sprite only when the
 * facility id changes, and toggles the overlay. The overlay's CountDown coroutine refreshes the
 * remaining-time label each second. OnFacilitySelected blinks or restores the sprite.
 */
using UnityEngine;
using System.Collections;

using FennoRo.RPC;
using GameModel = FennoRo.Models.GameModel;
using Constants = FennoRo.Constant.Constants;
using FacilityAnimationParameters = FennoRo.Views.FacilityAnimationParameters;

public class FacilityView : MonoBehaviour {
	[SerializeField]
	private Transform facilityButton;
	
	[SerializeField]
	private Transform facilityLevel;

    [SerializeField]
    private AnimationClip redBlinker;

	private int? _facilityId;
	private bool isEmpty;
	private bool isHomeFacility;
	private GameObject facilityObj;
	private GameObject buildAnimObject;
	private GameObject queueLabelObject;

	public int PanelId { get; set; }
	public bool Enabled { get; set; }

	private void Start() {
		GameObject cityController = GameObject.Find("CityController");

		if (cityController != null) {
			CityController cityControllerScript = cityController.GetComponent<CityController>();
			
			facilityButton.GetComponent<UIButton>().SetInputDelegate(
				cityControllerScript.OnFacilityButton);
		}

		StartCoroutine(CheckFacilityModel());
	}

	private void OnDestroy() {
		StopCoroutine("CheckFacilityModel");
		ToggleBuildFacilityObjects(false);
	}

	/// <summary>
	/// The loop exits on logout, so the view stops refreshing after that.
	/// </summary>
	private IEnumerator CheckFacilityModel() {
		while (true) {
			if (!GameModel.Current.LoginInfo.IsLogin) {
				yield break;
			}

			UpdateView();
			yield return new WaitForSeconds(1.0f);
		}
	}

	public void UpdateView() {
		if (GameModel.Current.City.CurrentVillage == null) {
			return;
		}

		// Id 0 means the panel has no facility, which gives the empty branch.
		int facilityId = FacilityViewModel.GetFacilityId(PanelId);

		isEmpty = facilityId == 0;

		if (!isEmpty) {
			// IsMaterial needs master facility data, so these steps wait for it. The prefab swap
			// below does not wait.
			GameModel.Current.Master.AwaitFacilities().OnComplete(
				_ => {
					isHomeFacility = FacilityViewModel.IsHomeFacility(facilityId);
					
					// 炙り炉のはLvを非表示
					bool isHide = FacilityViewModel.IsMaterial(facilityId);

					facilityButton.gameObject.SetActiveRecursively(!isHide);
					facilityLevel.gameObject.SetActiveRecursively(!isHide);				

					SpriteText facilityLevelObj = 
						facilityLevel.GetComponentInChildren<SpriteText>();
					
					if (facilityLevelObj != null) {
						facilityLevelObj.Text = FacilityViewModel.GetFacilityLevel(PanelId);
					}

					// Home facilities move the level label to a separate offset.
					if (isHomeFacility) {
						facilityLevel.transform.localPosition = new Vector3(32f, 16f, -6f);
					}

					// 建設中であれば建設中オブジェクトを表示する
					ToggleBuildFacilityObjects(
						FacilityViewModel.IsBuildingOrDestroying(PanelId));
				});
		} else {
			facilityId = 0;
			facilityButton.gameObject.SetActiveRecursively(true);
			facilityLevel.gameObject.SetActiveRecursively(false);
			ToggleBuildFacilityObjects(false);
		}

		// The prefab is rebuilt on the first pass or when the id changes, for example from 0 to a
		// newly built facility. Later ticks with the same id skip it.
		if(_facilityId != facilityId || _facilityId == null)
		{
			SetFacilityPrefab(facilityId);
			_facilityId = facilityId;
		}
	}

	/// <summary>
	/// Showing creates each overlay object once; the countdown starts only when its label is
	/// created. Hiding stops the countdown and destroys both objects.
	/// </summary>
	private void ToggleBuildFacilityObjects(bool isShow) {
		if (isShow) {
			// 建設中の表示物を作成
			if (buildAnimObject == null) {
				Object obj = Resources.Load("Facility/Prefabs/BuildAnimation");
				buildAnimObject = Instantiate(obj) as GameObject;
				buildAnimObject.transform.parent = transform;
				buildAnimObject.transform.localPosition = new Vector3(14f, 14f, -5f);
			}

			if (queueLabelObject == null) {
				Object obj = Resources.Load("Facility/Prefabs/FacilityQueueLabel");
				queueLabelObject = Instantiate(obj) as GameObject;
				queueLabelObject.transform.parent = transform;
				queueLabelObject.transform.localPosition = isHomeFacility ? 
					new Vector3(20f, -40f, -50f) : new Vector3(0f, -36f, -50f);			
				// The label stays inactive until CountDown finds a queue entry.
				queueLabelObject.SetActiveRecursively(false);
				StartCoroutine("CountDown");
			}
		} else {
			StopCoroutine("CountDown");

			// 建設中の表示物を削除
			if (buildAnimObject != null) {
				Destroy(buildAnimObject);
			}
			
			if (queueLabelObject != null) {
				Destroy(queueLabelObject);
			}
		}
	}

	private IEnumerator CountDown() {
		while (true) {
			var queue = FacilityViewModel.GetLastFacilityQueue(PanelId);
			
			if (queue != null && queueLabelObject != null) {
				queueLabelObject.SetActiveRecursively(true);
				SpriteText label = queueLabelObject.GetComponentInChildren<SpriteText>();
				// Prefixes a colour tag, [#FF6666] for operation kind 203 and white otherwise, to
				// the remaining time at GameModel.Current.Now.
				string color = queue.OperationKindId == 203 ? "[#FF6666]" : "[#FFFFFF]";
				label.Text = color + queue.GetRemainingTimeString(GameModel.Current.Now);
			}
			
			yield return new WaitForSeconds(1f);
		}
	}
	
	private void SetFacilityPrefab(int? facilityId) {
		//所持している施設(facilityObj)が存在すれば破棄する
		if (facilityObj) {
			Destroy(facilityObj);
		}

		// Looks up the table by facility id. A null entry loads prefab "0"; otherwise the prefab
		// is named by param.Frames. The material is loaded by the facility id itself.
		FacilityAnimationParameters param = Constants.FacilityAnimationParametersTable[facilityId.Value];
		
		Object obj = (param == null) ? Resources.Load("Facility/Prefabs/0") : Resources.Load("Facility/Prefabs/" + param.Frames);
		
		facilityObj = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
		// Each new sprite gets an Animation component holding redBlinker as "BlinkAnimation", not
		// played automatically.
		facilityObj.AddComponent("Animation");
        facilityObj.animation.playAutomatically = false;
        facilityObj.animation.AddClip(redBlinker, "BlinkAnimation");

		facilityObj.transform.parent = transform;
		Sprite spriteObj = facilityObj.GetComponent<Sprite>();

		if (param != null) {
			spriteObj.animations[0].framerate = param.Framerate;
		}

		Material matObj = Resources.Load("Facility/Materials/" + facilityId) as Material;
		facilityObj.renderer.material = matObj;
		// An empty panel keeps the object but renders nothing until it is selected.
		facilityObj.renderer.enabled = !isEmpty;
	}

    private const string blinkAnimationName = "BlinkAnimation";

	/// <summary>
	/// Selecting forces the renderer on, even for an empty panel, and blinks. Deselecting stops,
	/// resets _TintColor to grey 0.5, and hides again if empty.
	/// </summary>
	public void OnFacilitySelected(bool isSelected) {
		if (facilityObj != null) {
			if (isSelected) {
				facilityObj.renderer.enabled = true;

                facilityObj.animation.Play(blinkAnimationName);
			}
			else {
                facilityObj.animation.Stop();
				facilityObj.renderer.material.SetColor(
					"_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));

				if (isEmpty) {
					facilityObj.renderer.enabled = false;
				}
			}
		}
	}
}
