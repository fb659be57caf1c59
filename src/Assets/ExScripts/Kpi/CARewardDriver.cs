/*
 * KPI driver that logs init and events to the Unity console. On ActionComplete it reports the
 * action to the current Android activity through a Java method call.
 */
using System;
using UnityEngine;

using FennoRo.Models.Kpi;

namespace FennoRo.Models.Kpi
{
    public class CARewardDriver : IKpiDriver
    {
        public void Init()
        {
            Debug.Log("CARewardDriver init");
        }

        public void StopSession()
        {
        }

        public void StartSession()
        {
        }

        public void LogEvent(string eventLog)
        {
			Debug.Log("CARewardDriver:" + eventLog);
        }

        public void TargetComplete(KpiAction target)
        {
        }

        public void ActionComplete(KpiAction action)
        {
			Debug.Log("NotifyAppLaunchToCAR UNITY_ANDROID");
            
			AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity");
			// This runs after the log line, so an unsupported action logs and then throws
			// NotSupportedException before any Java call.
			var pid = action.ToCARewardPid();
			activity.Call("NotifyAppLaunchToCAR", "YOUR_CAR_APP_KEY", "YOUR_CAR_MEDIA_ID", pid);
        }
    }
	static class KpiExtensions
	{
		/// <summary>
		/// Maps Installed to "1" and RegistUser to "2"; any other action throws.
		/// </summary>
		public static string ToCARewardPid(this KpiAction action)
		{
			switch (action) {
			case KpiAction.Installed:
				return "1";
			case KpiAction.RegistUser:
				return "2";
			default:
				throw new System.NotSupportedException();
			}
		}
	}
}
