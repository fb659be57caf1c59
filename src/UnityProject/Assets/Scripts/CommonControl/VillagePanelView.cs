/*
 * Builds the city background panels and the facility slots for the selected village, and drives
 * the camera scroll buttons. Subscribing to the city model hooks two paths: village load and
 * village change. Both set the camera range, call SetVillagePanel and then CheckExtensionFlag. The
 * change path also resets camera position and zoom. SetVillagePanel reuses its panel GameObjects
 * and reloads materials only when the background id or extension flag differs from the cached
 * values. It then grows or shrinks the facility children to match the panel position list. For
 * extended villages, a polling coroutine shows or hides the scroll buttons, and they ease the
 * camera between x 0 and 480.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FennoRo;
using RPC = FennoRo.RPC;
using FennoRo.Models;
using UnityEngine;

public class VillagePanelView : FennoRo.Infrastructure.GameEventDrivenBehavior
{
    // インスペクタで設定する
    [SerializeField]
    private UIButton scrollLeftButton;	// 左スクロールボタン
    // インスペクタで設定する
    [SerializeField]
    private UIButton scrollRightButton;	// 右スクロールボタン

    // インスペクタで設定する
    [SerializeField]
    private GameObject facilityPanels;	// 施設パネル群

    // 土地を拡張しているかのフラグ
    private bool _extensionFlg = false;

    // カメラコントローラー
    private CameraController cameraController;

    /// <summary>
    /// Subtracted from the panel height when setting the camera range, giving 320 - 30 = 290.
    /// </summary>
    private const float FooterHight = 30f;
    // カメラの移動量（左右）
    private const int _villagePanelCenter = 480;

    private const string VillagePanelPrefabPath = "City/Prefabs/VillagePanelPrefab";
    // カメラの移動にかかる時間
    private const int SlideMilliSec = 700;

    // パネルの幅
    private float _panelWidth = 960;
    // パネルの高さ
    private float _panelHight = 320;

    // 上下分割された土地の下地部分（初期土地）	// 背景部分が変わる場合（施設の拡張やバザールの大きさなどで）
    private GameObject baseInitialPanel;
    // 上下分割された土地の建築物部分（初期土地）
    private GameObject upperInitialPanel;

    // 上下分割された土地の下地部分（土地拡張部分）
    private GameObject baseExtensionPanel;
    // 上下分割された土地の建築物部分（土地拡張部分）
    private GameObject upperExtensionPanel;

    // 上下分割された土地の下地部分（追加土地拡張部分）
    private GameObject baseExtraExtensionPanel;

    /// <summary>
    /// Starts at -1 so the first SetVillagePanel call loads materials for any BackgroundId other
    /// than -1.
    /// </summary>
    private int _backgroundId = -1;

    /// <summary>
    /// Shared z for the camera reset and both scroll targets, so sliding only changes x.
    /// </summary>
    private float cityCameraPosZ = -500;

    // Awake
    void Awake()
    {
        // カメラコントローラーの取得
        cameraController = Camera.main.GetComponent<CameraController>();
    }

    /// <summary>
    /// イベント購読
    /// </summary>
    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        model.City.CurrentVillegeChanged += OnCurrentVillegeChanged;
        model.City.Villages.Loaded += OnVillageLoaded;

        // Reassigning the id to itself goes through the property setter, after both handlers above
        // are attached.
        model.City.CurrentVillageId = model.City.CurrentVillageId;

        // Covers the case where no village is selected yet: CheckExtensionFlag returns on null.
        CheckExtensionFlag(model.City.CurrentVillage);
    }

    /// <summary>
    /// イベント解除
    /// </summary>
    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        model.City.CurrentVillegeChanged -= OnCurrentVillegeChanged;
        model.City.Villages.Loaded -= OnVillageLoaded;
    }

    // Start
    private void Start()
    {
        SetGame(GameModel.Current);

        // 左スクロールボタンのデリゲートをセット
        scrollLeftButton.SetInputDelegate(OnScrollLeftBtn);
        // 右スクロールボタンのデリゲートをセット
        scrollRightButton.SetInputDelegate(OnScrollRightBtn);
    }

    /// <summary>
    /// Both branches stop coroutines first, so at most one polling loop from
    /// CheckSlideButtonVisible runs. StopAllCoroutines stops every coroutine on this behaviour.
    /// </summary>
    private void CheckExtensionFlag(RPC.Village village)
    {
        if (village == null)
            return;

        if (village.ExtensionFlg)
        {
            StopAllCoroutines();
            StartCoroutine(CheckSlideButtonVisible());
        }
        else
        {
            StopAllCoroutines();
            scrollLeftButton.Hide(true);
            scrollRightButton.Hide(true);
        }
    }

    /// <summary>
    /// スクロールボタンの表示切替チェック
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckSlideButtonVisible()
    {
        // Loops until stopped by CheckExtensionFlag, rechecking every 0.5 s. Buttons show only at
        // minimum magnification; at any other zoom both stay hidden.
        while (true)
        {
            if (cameraController.IsMagnificationMin)
            {
                // Floor and Ceil absorb easing overshoot. For example, x 0.4 floors to 0 and
                // counts as the left end (only the right button shows). x 479.6 ceils to 480 and
                // counts as the right end.
                if (Mathf.Floor(cameraController.transform.position.x) <= 0)
                {
                    scrollLeftButton.Hide(true);
                    scrollRightButton.Hide(false);
                }
                else if (Mathf.Ceil(cameraController.transform.position.x) >= _villagePanelCenter)
                {
                    scrollLeftButton.Hide(false);
                    scrollRightButton.Hide(true);
                }
                else
                {
                    scrollLeftButton.Hide(false);
                    scrollRightButton.Hide(false);
                }
            }
            else
            {
                scrollLeftButton.Hide(true);
                scrollRightButton.Hide(true);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// 村ロード時処理
    /// </summary>
    /// <param name="villages"></param>
    private void OnVillageLoaded(IEnumerable<RPC.Village> villages)
    {
        // Uses the model's current village rather than the loaded list. Unlike a village change,
        // this updates the range without resetting the camera position or zoom.
        var selectedVillage = GameModel.Current.City.CurrentVillage;
        SetCameraMovementRange(selectedVillage);
        SetVillagePanel(selectedVillage);
        CheckExtensionFlag(selectedVillage);
    }

    /// <summary>
    /// 選択中の村変更処理
    /// </summary>
    /// <param name="village"></param>
    private void OnCurrentVillegeChanged(RPC.Village village)
    {
        SetCameraControll(village);
        SetVillagePanel(village);
        CheckExtensionFlag(village);
    }

    /// <summary>
    /// 	カメラ設定処理
    /// </summary>
    /// <param name="village"></param>
    private void SetCameraControll(RPC.Village village)
    {
        // Puts the camera at the left end (x 0) at magnification 1 before the range is recomputed
        // for the new village.
        Camera.main.transform.position = new Vector3(0, 0, cityCameraPosZ);
        cameraController.SetMagnification(1f);
        SetCameraMovementRange(village);
    }

    /// <summary>
    /// カメラの移動可能範囲の制限を設定する
    /// </summary>
    /// <param name="village">設定する村のオブジェクト。</param>
    private void SetCameraMovementRange(RPC.Village village)
    {
        //土地拡張するなら
        if (village.ExtensionFlg)
        {
            // Extended land allows a 960-wide, 290-high range with its center offset to x 240 (960
            // * 0.25). Otherwise the width is 480, centered at 0.
            cameraController.SetCameraMovementRange(
            _panelWidth, _panelHight - FooterHight, new Vector3(_panelWidth * 0.25f, 0, 0));
        }
        else
        {
            cameraController.SetCameraMovementRange(
                _panelWidth * 0.5f, _panelHight - FooterHight, new Vector3(0f, 0, 0));
        }
    }

    // Village用パネルの表示設定
    private void SetVillagePanel(RPC.Village village)
    {
        //　　ビレッジIDか、拡張フラグが変更されている場合パネルを再生成
        if (village.BackgroundId != _backgroundId || village.ExtensionFlg != _extensionFlg)
        {
            // The same prefab backs all four panels; only material, UV and position differ.
            var obj = Resources.Load(VillagePanelPrefabPath);


            var bgBasePath = VillagePanelPatternAsset.GetCityBasePanelResourcePath(village.BackgroundId, village.BackgroundLevel);
            var bgUpperPath = VillagePanelPatternAsset.GetCityUpperPanelResourcePath(village.BackgroundId, village.BackgroundLevel);
            //	背景生成
            if (!baseInitialPanel)
            {
                // 上下分割された土地の下地部分（初期土地）	// 背景部分が変わる場合（施設の拡張やバザールの大きさなどで）
                baseInitialPanel = Instantiate(obj) as GameObject;
                // 上下分割された土地の下地部分（初期土地）	// 背景部分が変わる場合（施設の拡張やバザールの大きさなどで）
                baseInitialPanel.transform.parent = transform;
                // Base panels sit at z near 0 and building panels at z -50. Against the camera at
                // z -500, the building layer is nearer and draws over the base.
                baseInitialPanel.transform.localPosition = new Vector3(-480, 160, -0.001f);
                // 上下分割された土地の建築物部分（初期土地）
                upperInitialPanel = Instantiate(obj) as GameObject;
                // 上下分割された土地の建築物部分（初期土地）
                upperInitialPanel.transform.parent = transform;
                upperInitialPanel.transform.localPosition = new Vector3(-480, 160, -50);
            }

            baseInitialPanel.renderer.material = Resources.Load(bgBasePath) as Material;
            // The initial panels take the half of the texture starting at v 0. The extension
            // panels take the half starting at v 0.5.
            baseInitialPanel.GetComponent<SimpleSprite>().SetUVs(new Rect(0, 0, 1, 0.5f));

            upperInitialPanel.renderer.material = Resources.Load(bgUpperPath) as Material;
            upperInitialPanel.GetComponent<SimpleSprite>().SetUVs(new Rect(0, 0, 1, 0.5f));

            // Extension panels are created lazily the first time an extended village appears.
            // After that they are kept and only deactivated for non-extended villages.
            if (!baseExtensionPanel && village.ExtensionFlg)
            {
                // 上下分割された土地の下地部分（土地拡張部分）
                baseExtensionPanel = Instantiate(obj) as GameObject;
                // 上下分割された土地の下地部分（土地拡張部分）
                baseExtensionPanel.transform.parent = transform;
                baseExtensionPanel.transform.localPosition = new Vector3(-32, 160, 0);
                // 上下分割された土地の建築物部分（土地拡張部分）
                upperExtensionPanel = Instantiate(obj) as GameObject;
                // 上下分割された土地の建築物部分（土地拡張部分）
                upperExtensionPanel.transform.parent = transform;
                upperExtensionPanel.transform.localPosition = new Vector3(-32, 160, -50);
            }

            // Only the base is checked because the upper extension panel is always created
            // alongside it.
            if (baseExtensionPanel)
            {
                baseExtensionPanel.SetActiveRecursively(village.ExtensionFlg);
                baseExtensionPanel.renderer.material = Resources.Load(bgBasePath) as Material;
                baseExtensionPanel.GetComponent<SimpleSprite>().SetUVs(new Rect(0, 0.5f, 1, 0.5f));
                upperExtensionPanel.SetActiveRecursively(village.ExtensionFlg);
                upperExtensionPanel.renderer.material = Resources.Load(bgUpperPath) as Material;
                upperExtensionPanel.GetComponent<SimpleSprite>().SetUVs(new Rect(0, 0.5f, 1, 0.5f));
            }
        }

        // The cache is updated on every call, even when no rebuild happened.
        _backgroundId = village.BackgroundId;
        _extensionFlg = village.ExtensionFlg;
        var panelList = CityViewModel.GetPanelPositionList(village.BackgroundId).ToArray();
        var facilityViews = facilityPanels.GetComponentsInChildren<FacilityView>();
        // A negative value means slots are missing. For example, 3 views and 5 positions gives -2,
        // so two Facility prefabs are instantiated. 5 views and 3 positions gives 2, so the views
        // at indices 3 and 4 are destroyed.
        var facilityPanelCount = facilityViews.Length - panelList.Length;
        for (; facilityPanelCount < 0; facilityPanelCount++)
        {
            var origin = Resources.Load("Facility/Prefabs/Facility");
            var rank = Instantiate(origin, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            rank.transform.parent = facilityPanels.transform;
        }
        for (; facilityPanelCount > 0; facilityPanelCount--)
        {
            var removeObj = facilityViews[facilityViews.Length - facilityPanelCount];
            Destroy(removeObj.gameObject);
        }

        // The children are re-queried to pick up new instances. Destroy takes effect after the
        // frame, so destroyed views may still be returned here; the bound on panelList.Length
        // keeps them from being positioned.
        facilityViews = facilityPanels.GetComponentsInChildren<FacilityView>();
        for (int i = 0; i < facilityViews.Length && i < panelList.Length; i++)
        {
            FacilityView facilityView = facilityViews[i];
            PanelPosition pos = panelList[i];
            float x = pos.X;
            float y = pos.Y;
            // Depth grows with y. For example, y 125 gives (100)/10 - 20 = -10, so lower
            // facilities sit nearer the camera and draw in front.
            float z = (y - 25) / 10 - 20;

            GameObject facilityObj = facilityView.gameObject;
            facilityObj.transform.position = new Vector3(x, y, z);
            // Panel ids are 1-based, matching the position list order.
            facilityView.PanelId = i + 1;
            facilityView.UpdateView();
        }
    }


    // 左スクロールボタン
    public void OnScrollLeftBtn(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Eases the camera back to the left end over 700 ms.
            cameraController.SetEasingCamera(new Vector3(0, 0, cityCameraPosZ), SlideMilliSec);
        }
    }

    // 右スクロールボタン
    public void OnScrollRightBtn(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Eases the camera to x 480, where the polling loop hides the right button.
            cameraController.SetEasingCamera(new Vector3(_villagePanelCenter, 0, cityCameraPosZ), SlideMilliSec);
        }
    }
}
