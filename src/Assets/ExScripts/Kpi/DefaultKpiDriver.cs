/*
 * KPI driver whose every method is empty, so calls through it have no effect.
 */
using FennoRo.Models.Kpi;

public class DefaultKpiDriver : IKpiDriver
{
    public void Init()
    {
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
    }

    public void ActionComplete(KpiAction action)
    {
    }
}
