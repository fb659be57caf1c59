/*
 * Drives the dungeon-entry tutorial guides while the user's DungeonEntry key quest is active.
 * Three coroutines poll every frame for the dungeon controller and the two cloned selection
 * panels. Each coroutine stops once its component is found and subscribed to
 * OnTutorialIndexChanged. That handler clears all guide children on a null tutorial. Otherwise it
 * acts only when the user's key quest is incomplete, matches the tutorial's quest ID and equals
 * 26, and then spawns a TutorialGuide prefab under this object and shows it at the given position.
 */
using UnityEngine;
using System.Collections;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.ViewModels;

public class DungeonTutorialController : EventDrivenBehavior
{
    private DungeonController _dungeonController;
    private HuntTimeSelectionView _huntTimeSelectionView;
    private DungeonUnitSelectionView _dungeonUnitSelectionView;
    private TutorialView _view;

    void Start()
    {
        if (GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry) == true)
        {
            StartCoroutine(FindDungeonController());
            StartCoroutine(FindHuntTimeSelectionPanel());
            StartCoroutine(FindDungeonUnitSelectionPanel());
        }
    }

    IEnumerator FindDungeonController()
    {
        while (_dungeonController == null)
        {
            GameObject obj = GameObject.Find("DungeonController");
            if (obj)
            {
                _dungeonController = obj.GetComponent<DungeonController>();
                _dungeonController.DungeonEntryTutorialChanged += OnTutorialIndexChanged;
            }
            yield return null;
        }
    }

    IEnumerator FindHuntTimeSelectionPanel()
    {
        while (_huntTimeSelectionView == null)
        {
            // The "(Clone)" suffix matches the name Unity gives an instantiated prefab copy, so
            // this loop waits until the panel has been spawned.
            GameObject obj = GameObject.Find("HuntTimeSelectionPanel(Clone)");
            if (obj)
            {
                _huntTimeSelectionView = obj.GetComponent<HuntTimeSelectionView>();
                _huntTimeSelectionView.DungeonEntryTutorialChanged += OnTutorialIndexChanged;
            }
            yield return null;
        }
    }

    IEnumerator FindDungeonUnitSelectionPanel()
    {
        while (_dungeonUnitSelectionView == null)
        {
            GameObject obj = GameObject.Find("DungeonUnitSelectionPanel(Clone)");
            if (obj)
            {
                _dungeonUnitSelectionView = obj.GetComponent<DungeonUnitSelectionView>();
                _dungeonUnitSelectionView.DungeonEntryTutorialChanged += OnTutorialIndexChanged;
            }
            yield return null;
        }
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
        // 26. Any other tutorial is ignored and leaves the existing guides alone.
        if (keyQuest != null &&
            keyQuest.QuestId == (int)tutorial.QuestID &&
            keyQuest.IsComplete == false &&
            keyQuest.QuestId == 26)
        {
            // Non-duplicate tutorials replace the existing guides, while duplicate ones are added
            // beside them. The clear runs before the new guide is parented, so the new guide is
            // not among the destroyed children.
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
        {
            Destroy(child.gameObject);
        }
    }

    private void OnDisable()
    {
        // Stops any search coroutine that is still polling.
        StopAllCoroutines();
    }
}
