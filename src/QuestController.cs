using FennoRo.Models;
using FennoRo.Infrastructure;
using UnityEngine;

public class QuestController : EventDrivenBehavior
{
    [SerializeField]
    GameObject reloadPrefab;

    void Start()
    {
        GameModel.Current.Errored += ErrorResponsed;

        AddDisposable(GameModel.Current, x =>
        {
            x.Errored -= ErrorResponsed;
        });

        GameModel.Current.OpenPage("/quest/index");
    }

    void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }
}
