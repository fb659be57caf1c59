/*
 * Opens the tips page on Start and instantiates the reload prefab on each Errored event,
 * unsubscribing when destroyed through AddDisposable.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;

public class InGameNewsController : EventDrivenBehavior
{   
    [SerializeField] private GameObject reloadPrefab = null;

    private void Start()
    {
        GameModel.Current.Errored += ErrorResponsed;
        AddDisposable (GameModel.Current, x => x.Errored -= ErrorResponsed);
        GameModel.Current.OpenPage("/tips/index");
    }

    private void ErrorResponsed ()
    {
        Instantiate(this.reloadPrefab);
    }    
}
