/*
 * Reports KPI events to the tracker library. Init configures test mode, refresh, and the site id
 * and key from config; target completions are forwarded by name, and session and log calls do
 * nothing.
 */
using UnityEngine;

public class AppDriver : IKpiDriver
{
    public void Init()
    {
		AppDriverTracker.setTestMode(FennoRo.Models.GameModel.Current.Config.AppDriverSetting.TestMode);
        AppDriverTracker.setRefresh(0, "lordofknights://studio.example");
        AppDriverTracker.requestAppDriver(
			int.Parse(FennoRo.Models.GameModel.Current.Config.AppDriverSetting.SiteId),
			FennoRo.Models.GameModel.Current.Config.AppDriverSetting.SiteKey);
    }

    public void StopSession()
    {
    }

    public void StartSession()
    {
    }

    public void LogEvent(string eventLog)
    {
    }

    public void TargetComplete(KpiAction target)
    {
        AppDriverTracker.targetComplete(target.ToString());
    }

    public void ActionComplete(KpiAction target)
    {
        // Installed is never sent as an action completion.
        if (target == KpiAction.Installed) return;
        AppDriverTracker.actionComplete(target.ToString());
    }
}
