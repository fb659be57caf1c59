/// <summary>
/// Analytics driver covering setup, session start and stop, event logging and KPI action
/// completion.
/// </summary>
public interface IKpiDriver
{
	void Init();
	void StopSession();
	void StartSession();
	void LogEvent(string eventLog);
	void TargetComplete(KpiAction target);
	void ActionComplete(KpiAction target);
	
}
