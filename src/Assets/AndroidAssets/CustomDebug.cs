/*
 * Sends each message to Android's debug log, tag UnityDebug, via a JNI call to Log.d.
 */
using UnityEngine;

/// <summary>
/// アンドロイドのLogの挙動を
/// Unityと同様の処理に書き換えたもの
/// </summary>
public static class CustomDebug
{
	public static void Log(string msg)
	{
		using (AndroidJavaClass Log = new AndroidJavaClass("android.util.Log"))
		{ 
			Log.CallStatic<int>("d", "UnityDebug",  msg);
		}
	}
}
