/*
 * Opens the social page on start and spawns the reload prefab whenever the game model reports an
 * error, unsubscribing when this behaviour's disposables are released.
 */
using FennoRo.Models;
using FennoRo.Infrastructure;
using UnityEngine;

public class SocialController : EventDrivenBehavior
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

        GameModel.Current.OpenPage("/social/index");
    }

    void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }
}
