using System.Linq;
using FennoRo.Models;
using FennoRo.Infrastructure;
using UnityEngine;

public class QuestController : EventDrivenBehavior
{
    [SerializeField]
    GameObject reloadPrefab;

    [SerializeField]
    QuestNavigationController questNavigationController;

    void Start()
    {
        GameModel.Current.Errored += ErrorResponsed;

        AddDisposable(GameModel.Current, x =>
        {
            x.Errored -= ErrorResponsed;
        });

        GameModel.Current.HookController.MessageReceived += HookReceived;
        AddDisposable(GameModel.Current.HookController, x => x.MessageReceived -= HookReceived);

        // a key quest's panel asks for the page of its quest
        var questId = GameModel.Current.URLQuestID;
        GameModel.Current.URLQuestID = null;
        GameModel.Current.OpenPage("/quest/index", string.IsNullOrEmpty(questId) ? null : "&quest_id=" + questId);
    }

    void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }

    // the page's quest navigation: the quest of that asset names the scene to move to at its end
    void HookReceived(string hookMethodName, string value)
    {
        if (hookMethodName == "StartQuestNaviShow")
        {
            var user = GameModel.Current.User;
            var quest = new[] { user.KeyQuest, user.Quest }.FirstOrDefault(q => q != null && q.Asset == value);
            questNavigationController.StartQuestNavi(value, quest != null ? quest.NavigateSceneName : null);
        }
    }
}
