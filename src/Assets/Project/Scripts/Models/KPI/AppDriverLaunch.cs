/*
 * Initializes the game's KPI driver once when this object starts.
 */
using UnityEngine;

public class AppDriverLaunch : MonoBehaviour {
    void Start()
    {
        FennoRo.Models.GameModel.Current.KpiDriver.Init();
    }
}
