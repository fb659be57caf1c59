/*
 * Drives the construction menu: a scroll list with one entry per build-menu facility, each tinted
 * by whether it can be built in the current village. Startup wires the buttons and sets the range
 * the snapped item may rest in. SetConstructionData fills or refreshes the list once facility data
 * is loaded. Update holds the snapped item inside that range and enables next and back only when
 * there is room to move. Each entry is a QueueItemListObject stored as its list item's data, and
 * that is how entries are found again on refresh.
 */
using System;
using System.Linq;
using UnityEngine;

using Solleren.IteratorTasks;
using FennoRo.Constant;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;

public class ConstructionMenuView : MonoBehaviour
{
	/// <summary>
	/// Number of entries one tap on next or back moves the list by.
	/// </summary>
	const int pageNum = 5; 
	[SerializeField] UIScrollList scrollList;
    [SerializeField] Transform ConstructionListItem;
    Vector3 facilityMenuMasterPosition = new Vector3(0, 0, -0.2f);
	[SerializeField] UIButton nextBtn;
    [SerializeField] UIButton backBtn;
    [SerializeField] UIButton closeButton;
    [SerializeField] SpriteText header;

	CityController cityController;
	/// <summary>
	/// endPageBackNum and endPageNextNum bound the index the snapped item may rest on; startIndex
	/// is the lower bound and the index the list returns to.
	/// </summary>
	int endPageBackNum;
	int endPageNextNum;
	int startIndex;

    void Awake()
    {
        // Found by object name, so a GameObject named CityController carrying that component must
        // exist when this view wakes.
        cityController = GameObject.Find("CityController").GetComponent<CityController>();
    }

    public void Startup()
    {
        nextBtn.SetInputDelegate(NextPage);
        backBtn.SetInputDelegate(BackPage);
        closeButton.SetInputDelegate(OnCloseButton);

        // Keeps two entries unsnappable at each end; with 10 entries the snap range is 2 to 7.
        startIndex = 2;
        endPageBackNum = startIndex;
        endPageNextNum = scrollList.Count - startIndex - 1;

        header.Text = TermDefinition.Instance.Header_ConstructionMenu;

        scrollList.AddItemSnappedDelegate(OnListSnap);
    }

    void Update()
    {
        if (scrollList.SnappedItem != null)
        {
			var curIndex = scrollList.SnappedItem.Index;
            
            // A snap past either bound is pulled back with a one-second scroll.
            if (curIndex > endPageNextNum) scrollList.ScrollToItem(endPageNextNum, 1f);
            if (curIndex < endPageBackNum) scrollList.ScrollToItem(endPageBackNum, 1f);

            // Each toggle checks the current state first, so the flag only changes on the frame
            // the index crosses a bound.
            if (!nextBtn.controlIsEnabled && curIndex < endPageNextNum) nextBtn.controlIsEnabled = true;
            if (nextBtn.controlIsEnabled && curIndex >= endPageNextNum) nextBtn.controlIsEnabled = false;

            if (!backBtn.controlIsEnabled && curIndex > endPageBackNum) backBtn.controlIsEnabled = true;
            if (backBtn.controlIsEnabled && curIndex <= endPageBackNum) backBtn.controlIsEnabled = false;
        }
    }

    public void SetConstructionData()
    {
        // Async化
        GameModel.Current.Master.AwaitFacilities().OnComplete(
            t =>
            {
                // Runs only after the facility master data has loaded, since the list is built
                // from it.
                SetConstructionDataInternal();
            }
        );
    }

    void SetConstructionDataInternal()
    {
        // Remembers the snapped position so the refresh can return to it; a non-empty list is
        // assumed to have a snapped item.
        var selectIndex = scrollList.Count > 0 ? scrollList.SnappedItem.Index : 0;

        var facilities = GameModel.Current.Master.Facilities.Data;  // マスターデータの設定
        int i = 0;
        foreach (var item in facilities)
        {
            // i counts only menu facilities, so list positions follow their order in the master
            // data.
            if (!item.InBuildMenu) continue;

            int facilityId = item.FacilityId;
			bool canBuild = item.CanBuild(GameModel.Current.City.CurrentVillageId);

            QueueItemListObject listObj;
            // Existing entries are reused by position and only recoloured; a new one is created
            // only when the list runs short.
            if (scrollList.Count <= i)
            {
                // 足りないリストエントリは作る
                listObj = CreateListItem(facilityId);
                scrollList.AddItem(listObj.ListItem);
            }
            else
            {
                IUIListObject targetItem = scrollList.GetItem(i);
                // The cast holds because QueueItemListObject stores itself as its container's data
                // when it is constructed.
                listObj = (QueueItemListObject)targetItem.Data;
            }
            listObj.SetColor(canBuild);
			// These resets run once per entry, and the end bound is recomputed from the list count
			// at that point.
			scrollList.ScrollToItem(startIndex, 1f); // 先頭に戻る
			nextBtn.controlIsEnabled = true;
			backBtn.controlIsEnabled = false;
			endPageNextNum = scrollList.Count - startIndex - 1;

            i++;
        }
        while (scrollList.Count > i)
        {
            // 余計なリストエントリは消す
            IUIListObject obj = scrollList.GetItem(i);
            QueueItemListObject uiobj = (QueueItemListObject)obj.Data;
            uiobj.Dispose();
            scrollList.RemoveItem(scrollList.Count - 1, true);  // PageViewController 等との同期をとるため、後ろから消す
        }

        // スクロール位置を元に戻す
        scrollList.ScrollToItem(selectIndex, 0.0f);
    }

    /// <summary>
    /// Copies the list item prefab and routes its taps to the city controller. Then loads a
    /// facility icon from Resources, parents it under the copy on the GUI layer, and gives it the
    /// UVs for this id.
    /// </summary>
    QueueItemListObject CreateListItem(int id)
    {
        Transform listObj = Instantiate(ConstructionListItem) as Transform;
        UIListItemContainer listItem = listObj.GetComponent<UIListItemContainer>();
        listItem.SetInputDelegate(cityController.OnFacilityDetailButton);

        UnityEngine.Object iconObject = Resources.Load("Facility/Prefabs/FacilityMenuMaster", typeof(GameObject));
        GameObject facilityObject = Instantiate(iconObject) as GameObject;
        facilityObject.transform.parent = listObj.transform;
        facilityObject.transform.localPosition = facilityMenuMasterPosition;
        facilityObject.layer = LayerMask.NameToLayer("GUI");

        var facilitySprite = facilityObject.GetComponent<SimpleSprite>();
        facilitySprite.SetUVs(Constants.GetFacilityUVs(id));

        // QueuItemListObject を生成して返す
        QueueItemListObject newListItem = new QueueItemListObject(listObj, facilityObject, id);

        return newListItem;
    }

    void NextPage(ref POINTER_INFO ptr)
    {
        if (scrollList.SnappedItem != null)
        {
			var curIndex = scrollList.SnappedItem.Index;
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
            {
                if (curIndex >= endPageNextNum) nextBtn.controlIsEnabled = false;; 
                // Moves pageNum entries forward, clamped to the end bound: from index 4 with a
                // bound of 7 the target is 7, not 9.
                int tmp = curIndex + pageNum;
                tmp = tmp > endPageNextNum ? endPageNextNum : tmp;
                scrollList.ScrollToItem(tmp, 1f);
            }
        }
    }

    void BackPage(ref POINTER_INFO ptr)
    {
        if (scrollList.SnappedItem != null)
        {
			var curIndex = scrollList.SnappedItem.Index;
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
            {
				if (curIndex <= endPageBackNum) backBtn.controlIsEnabled = false;; 
                // Mirror of NextPage: from index 5 the target of 0 is clamped up to the start
                // bound of 2.
                int tmp = curIndex - pageNum;
                tmp = tmp < endPageBackNum ? endPageBackNum : tmp;
                scrollList.ScrollToItem(tmp, 1f);
            }
        }
    }

    void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;

        cityController.Dismiss();
    }

    void OnEnable()
    {
        nextBtn.gameObject.SetActiveRecursively(true);
        backBtn.gameObject.SetActiveRecursively(true);
    }

    void OnDisable()
    {
        // Unity reports a destroyed object as false, so these checks skip buttons already
        // destroyed by the time the view is disabled.
        if (nextBtn) nextBtn.gameObject.SetActiveRecursively(false);
        if (backBtn) backBtn.gameObject.SetActiveRecursively(false);
    }


    void OnListSnap(IUIObject obj)
    {
        var p = GetComponent<UIBistateInteractivePanel>();
        // Index 2 equals startIndex, the first snappable entry. The tutorial check fires only
        // there, and only while the panel is in focus and not transitioning; any other snap while
        // in focus hides the tutorial.
        if (scrollList.SnappedItem.Index == 2 &&
            !p.IsTransitioning && p.State == UIBistateInteractivePanel.STATE.IN_FOCUS)
        {
            cityController.CheckTutorialQuest(FennoRo.ViewModels.TutorialViewModel.GetCurrentQuestTutorial(FennoRo.ViewModels.TutorialName.SelectionIndicator));
        }
        else if (p.State == UIBistateInteractivePanel.STATE.IN_FOCUS)
        {
            cityController.HideTutorial();
        }
    }

    /// <summary>
    /// Wraps one list entry's button and facility icon together with its facility id.
    /// </summary>
    public class QueueItemListObject : IDisposable
    {
        GameObject _facilityObject;
        SimpleSprite _facilitySprite;
        UIButton _button;

        Color enabledSprite = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        Color disabledSprite = new Color(0.5f, 0.5f, 0.5f, 1.0f);

        public QueueItemListObject(Transform listObj, GameObject facilityObject, int facilityId)
        {
            _button = listObj.GetComponentInChildren<UIButton>();
            _facilityObject = facilityObject;
            _facilitySprite = facilityObject.GetComponent<SimpleSprite>();
            this.FacilityId = facilityId;

            UIListItemContainer listItem = listObj.GetComponent<UIListItemContainer>();
            this.ListItem = listItem;
            listItem.data = this;
        }

        public IUIListObject ListItem { get; private set; }
        public int FacilityId { get; private set; }


        public void SetColor(bool canBuild)
        {
            var color = canBuild ? enabledSprite : disabledSprite;
            _facilitySprite.SetColor(color);
            _button.SetColor(color);

        }

        /// <summary>
        /// Destroys only the icon object, not the list item; clearing the field makes a second call
        /// do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_facilityObject != null)
            {
                UnityEngine.Object.Destroy(_facilityObject);
                _facilityObject = null;
            }
        }
    }
}
