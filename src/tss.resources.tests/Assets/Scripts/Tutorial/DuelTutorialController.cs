/*
 * Shows tutorial guide prefabs on duel screens by listening to a tutorial event on a view it finds
 * at runtime. In the "Duel" scene it waits for the duel model's GetDuelResponded event,
 * unsubscribes at once and polls each frame for the "DuelView" object. In any other scene it polls
 * for "CardDeckView" instead. Both views feed OnTutorialIndexChanged, which either spawns a guide
 * under this object or, on a null type, destroys every guide child. OnDisable drops the model
 * handler and stops the polling.
 */
using UnityEngine;
using System.Collections;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.ViewModels;

public class DuelTutorialController : EventDrivenBehavior
{
    private CardDeckView _cardDeckView;
    private DuelView _duelView;
    private TutorialView _view;

    void Start()
    {
        if (Application.loadedLevelName == "Duel")
            GameModel.Current.Duel.GetDuelResponded += GetDuelCallback;
        else
            StartCoroutine(FindCardDeckView());
    }

    void GetDuelCallback()
    {
        // This is a one-shot handler: removing it first means a later duel response cannot start a
        // second search.
        GameModel.Current.Duel.GetDuelResponded -= GetDuelCallback;
        StartCoroutine(FindDuelView());
    }

    IEnumerator FindCardDeckView()
    {
        while (_cardDeckView == null)
        {
            GameObject tutorialController = GameObject.Find("TutorialControllerForDuel");
            if (!tutorialController)
                yield break;
            tutorialController = GameObject.Find("TutorialControllerForDeck");
            if (!tutorialController)
            {
                if (GameModel.Current.Duel.IsTutorial == false)
                    yield break;
                GameObject cardDeckViewObject = GameObject.Find("CardDeckView");
                if (cardDeckViewObject != null)
                {
                    _cardDeckView = cardDeckViewObject.GetComponent<CardDeckView>();
                    _cardDeckView.DuelEntryTutorialChanged += OnTutorialIndexChanged;
                }
            }
            yield return null;
        }
    }

    IEnumerator FindDuelView()
    {
        while (_duelView == null)
        {
            GameObject duelViewObject = GameObject.Find("DuelView");
            if (duelViewObject != null)
            {
                _duelView = duelViewObject.GetComponent<DuelView>();
                _duelView.DuelEntryTutorialChanged += OnTutorialIndexChanged;
            }
            yield return null;
        }
    }

    private void OnTutorialIndexChanged(TutorialType? guideType, string guideText, Vector3 pos)
    {
        // Earlier guides are not cleared here, so guides add up as children until a null type
        // arrives.
        if (guideType.HasValue)
        {
            GameObject tutrialCircle = Instantiate(Resources.Load("Common/Prefabs/TutorialGuide")) as GameObject;
            tutrialCircle.transform.parent = transform;
            _view = tutrialCircle.GetComponent<TutorialView>();
            _view.Show(guideType.Value, guideText, pos);
        }
        else
            HideTutorialGuide();
    }

    private void HideTutorialGuide()
    {
        foreach (Transform child in transform)
            Destroy(child.gameObject);
    }

    void OnDisable()
    {
        GameModel.Current.Duel.GetDuelResponded -= GetDuelCallback;
        StopAllCoroutines();
    }
}
