/*
 * Shows tutorial guides in the deck screens while the LeaderSelection or HeroSummoning key quest
 * is active and incomplete. Start launches polling coroutines that search for views by object name
 * each frame and subscribe their tutorial-change events once they are found. Every event goes to
 * OnTutorialIndexChanged, which spawns a guide prefab as a child of this object, so
 * HideTutorialGuide can clear guides by destroying all children.
 */
using System.Collections;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using UnityEngine;

/// <summary>
///     デッキ関連のチュートリアルを管理するクラス
/// </summary>
public class DeckTutorialController : EventDrivenBehavior {
    private CardDeckView _cardDeckView;

    private CardDetailPopupView cardDetailPopupView;
    private TroopProductView troopProductView;

    private GameObject cardDetailPopupObject;

    private TutorialView _view;

    private void Start() {
        Quest quest = GameModel.Current.User.KeyQuest;

        if (quest != null && !quest.IsComplete) {
            if (quest.QuestId == (int) QuestID.LeaderSelection) {
                // LeaderSelection watches the deck, card detail and troop production views;
                // HeroSummoning watches only the deck view.
                StartCoroutine(FindCardDeckView());
                StartCoroutine(FindCardDetailPopup());
                StartCoroutine(FindTroopProductionPanel());
            }
            if (quest.QuestId == (int) QuestID.HeroSummoning) {
                StartCoroutine(FindCardDeckView());
            }
        }
    }

    /// <summary>
    /// FindCardDeckView
    /// </summary>
    private IEnumerator FindCardDeckView() {
        while (_cardDeckView == null) {
            // Polling stops as soon as the user is no longer in tutorial mode; after the view is
            // found, a one-second wait comes before subscribing.
            if (!GameModel.Current.User.IsTutorial) yield break;
            GameObject obj = GameObject.Find("CardDeckView");
            if (obj != null) {
                yield return new WaitForSeconds(1.0f);
                _cardDeckView = obj.GetComponent<CardDeckView>();
                _cardDeckView.DeckTutorialChanged += OnTutorialIndexChanged;
            }
            yield return null;
        }
    }

    /// <summary>
    /// FindCardDetailPopup
    /// </summary>
    private IEnumerator FindCardDetailPopup() {
        // Has no tutorial-mode exit and polls every frame until a CardDetailPanel object exists.
        while (cardDetailPopupObject == null) {
            cardDetailPopupObject = GameObject.Find("CardDetailPanel");
            if (cardDetailPopupObject != null) {
                cardDetailPopupView = cardDetailPopupObject.GetComponent<CardDetailPopupView>();
                cardDetailPopupView.TroopProductionTutorialChanged += OnTutorialIndexChanged;
            }
            yield return null;
        }
    }

    /// <summary>
    /// FindTroopProductionPanel
    /// </summary>
    private IEnumerator FindTroopProductionPanel() {
        // Relies on FindCardDetailPopup having found the panel object, then searches its children
        // every frame until a TroopProductView appears.
        while (troopProductView == null) {
            if (cardDetailPopupObject) {
                troopProductView = cardDetailPopupObject.GetComponentInChildren<TroopProductView>();
                if (troopProductView) {
                    troopProductView.TroopProductionTutorialChanged += OnTutorialIndexChanged;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// OnTutorialIndexChanged
    /// </summary>
    private void OnTutorialIndexChanged(Tutorial tutorial, Vector3 pos) {
        // Delegates with no move function.
        OnTutorialIndexChanged(tutorial, pos, null);
    }
    
    /// <summary>
    /// OnTutorialIndexChanged
    /// </summary>
    private void OnTutorialIndexChanged(Tutorial tutorial, Vector3 pos, System.Func<GameObject, IEnumerator> moveFunc) {
        if (tutorial == null) {
            HideTutorialGuide();
        } else {
            Quest quest = GameModel.Current.User.KeyQuest;
            if (quest != null && quest.QuestId == (int)tutorial.QuestID && !quest.IsComplete) {
                if (quest.QuestId == (int)QuestID.LeaderSelection ||
                    quest.QuestId == (int)QuestID.HeroSummoning ) {
                    if (!tutorial.Duplicate) {
                        HideTutorialGuide();
                    }

                    var obj = Instantiate(Resources.Load("Common/Prefabs/TutorialGuide")) as GameObject;
                    obj.transform.parent = transform;
                    _view = obj.GetComponent<TutorialView>();
                    if (tutorial != null) {
                        _view.Show(tutorial, pos, moveFunc);
                    } else {
                        _view.Hide();
                    }
                }
            }
        }
    }

    /// <summary>
    /// HideTutorialGuide
    /// </summary>
    private void HideTutorialGuide() {
        // Destroys every child of this object, which includes all spawned guides.
        foreach (Transform child in transform) {
            Destroy(child.gameObject);
        }
    }

    private void OnDisable() {
        StopAllCoroutines();
    }
}
