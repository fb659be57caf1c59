/*
 * Shows the troop-dispatch tutorial guides for key quest 5. Start subscribes to the map and sortie
 * controllers' tutorial events and registers each unsubscribe with AddDisposable. While that quest
 * is incomplete, Start also runs coroutines that poll every frame for the outline and detail
 * map-tile panels and subscribe to them the same way. All events reach OnTutorialIndexChanged,
 * which clears the guide children on a null tutorial. Otherwise, for a matching incomplete quest
 * 5, it spawns a TutorialGuide prefab under this object.
 */
using UnityEngine;
using System.Collections;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.ViewModels;

public class TroopDispatchTutorialController : EventDrivenBehavior
{
    [SerializeField]
    MapController mapController;
    [SerializeField]
    SortieController sortieController;

    private GameObject _mapTileOutlineObject;
    private GameObject _mapTileDetailObject;
    private TutorialView _view;

    void Start()
    {
        mapController.TroopDispatchTutorialChanged += OnTutorialIndexChanged;
        AddDisposable(mapController, x => x.TroopDispatchTutorialChanged -= OnTutorialIndexChanged);

        sortieController.TroopDispatchTutorialChanged += OnTutorialIndexChanged;
        AddDisposable(sortieController, x => x.TroopDispatchTutorialChanged -= OnTutorialIndexChanged);

        FennoRo.RPC.Quest keyQuest = GameModel.Current.User.KeyQuest;
        if (keyQuest != null &&
            keyQuest.QuestId == 5 &&
            keyQuest.IsComplete == false)
        {
            StartCoroutine(FindMapTileOutlineObject());
            StartCoroutine(FindMapTileDetailObject());
        }
    }

    IEnumerator FindMapTileOutlineObject()
    {
        // GameObject.Find returns only active objects, so this loop waits a frame at a time until
        // the panel is active in the scene. It then subscribes once and exits.
        while (!_mapTileOutlineObject)
        {
            _mapTileOutlineObject = GameObject.Find("MapTileOutlinePanel");
            if (_mapTileOutlineObject)
            {
                MapTileOutlineView mapTileOutlineView = _mapTileOutlineObject.GetComponent<MapTileOutlineView>();
                mapTileOutlineView.TroopDispatchTutorialChanged += OnTutorialIndexChanged;
                AddDisposable(mapTileOutlineView, x => x.TroopDispatchTutorialChanged -= OnTutorialIndexChanged);
            }
            yield return null;
        }
    }

    IEnumerator FindMapTileDetailObject()
    {
        while (!_mapTileDetailObject)
        {
            _mapTileDetailObject = GameObject.Find("MapTileDetailPanel");
            if (_mapTileDetailObject)
            {
                MapTileDetailView mapTileDetailView = _mapTileDetailObject.GetComponent<MapTileDetailView>();
                mapTileDetailView.TroopDispatchTutorialChanged += OnTutorialIndexChanged;
                AddDisposable(mapTileDetailView, x => x.TroopDispatchTutorialChanged -= OnTutorialIndexChanged);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Lets a subscriber with no arguments reach the same handler; passing null removes all guides.
    /// </summary>
    private void OnTutorialIndexChanged()
    {
        OnTutorialIndexChanged(null, Vector3.zero);
    }

    private void OnTutorialIndexChanged(Tutorial tutorial, Vector3 pos)
    {
        if (tutorial == null)
        {
            HideTutorialGuide();
            return;
        }
        FennoRo.RPC.Quest keyQuest = GameModel.Current.User.KeyQuest;
        // The tutorial's quest must equal the user's incomplete key quest, and that quest must be
        // 5. Any other tutorial is ignored and leaves the existing guides alone.
        if (keyQuest != null &&
            keyQuest.QuestId == (int)tutorial.QuestID &&
            keyQuest.IsComplete == false &&
            keyQuest.QuestId == 5)
        {
            // A non-duplicate tutorial clears the earlier guides before the new one is parented,
            // so only the new guide remains. A duplicate is added beside the earlier ones.
            if (tutorial.Duplicate == false)
            {
                HideTutorialGuide();
            }

            GameObject tutrialCircle = Instantiate(Resources.Load("Common/Prefabs/TutorialGuide")) as GameObject;
            tutrialCircle.transform.parent = transform;
            _view = tutrialCircle.GetComponent<TutorialView>();
            if (tutorial != null)
            {
                _view.Show(tutorial, pos);
            }
            else
            {
                _view.Hide();
            }
        }
    }

    private void HideTutorialGuide()
    {
        foreach (Transform child in transform)
            Destroy(child.gameObject);
    }

    void OnDisable()
    {
        // Stops the panel searches if a panel never appeared.
        StopAllCoroutines();
    }
}
