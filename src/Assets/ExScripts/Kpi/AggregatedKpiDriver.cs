/*
 * Forwards each KPI call to every driver in its list, in list order, so callers can use one
 * IKpiDriver for several. With an empty list each call does nothing, and an exception thrown by
 * one driver stops the call before it reaches the drivers after it.
 */
using System.Collections.Generic;

/// <summary>
/// 登録された全ドライバに KPI の呼び出しを配る
/// </summary>
public class AggregatedKpiDriver : IKpiDriver
{
    private readonly List<IKpiDriver> drivers = new List<IKpiDriver>();

    /// <summary>
    /// Returns the list itself, not a copy, so drivers are registered by adding to it.
    /// </summary>
    public List<IKpiDriver> Drivers
    {
        get { return drivers; }
    }

    public void Init()
    {
        drivers.ForEach(d => d.Init());
    }

    public void StopSession()
    {
        drivers.ForEach(d => d.StopSession());
    }

    public void StartSession()
    {
        drivers.ForEach(d => d.StartSession());
    }

    public void LogEvent(string eventLog)
    {
        drivers.ForEach(d => d.LogEvent(eventLog));
    }

    public void TargetComplete(KpiAction target)
    {
        drivers.ForEach(d => d.TargetComplete(target));
    }

    public void ActionComplete(KpiAction action)
    {
        drivers.ForEach(d => d.ActionComplete(action));
    }
}
