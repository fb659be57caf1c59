/*
 * Stores and retrieves a login token through ReadLoginToken and WriteLoginToken on the current
 * Android activity, using LoginToken.dat under the temporary cache path as the fallback. The first
 * Read or Write installs a single persistent host object and caches the UnityPlayer class that
 * later calls use to reach the activity.
 */
using System.IO;
using System.Text;
using FennoRo.Models;
using UnityEngine;

public class AndroidLoginTokenReader : MonoBehaviour , ILoginToken
{
    static AndroidJavaClass unityPlayerClass;

    static AndroidLoginTokenReader instance = null;
    /// <summary>
    /// Runs its setup only once; later calls find the instance and return.
    /// </summary>
    public static void InstallPlugin()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("AndroidWebViewWrapper");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<AndroidLoginTokenReader>();

            unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        }
    }

    public string Read()
    {
        string loginToken = string.Empty;

        if (instance == null)
        {
            InstallPlugin();
        }

        AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        loginToken = activity.Call<string>("ReadLoginToken");

        // A null or empty native token falls back to the file; a failed file read is only logged,
        // so the caller can still get a null or empty token.
        if (string.IsNullOrEmpty(loginToken))
        {
            try
            {
                using (StreamReader sr = new StreamReader(File.OpenRead(Application.temporaryCachePath + "LoginToken.dat"), Encoding.UTF8))
                {
                    loginToken = sr.ReadToEnd();
                }
            }
            catch
            {
                Debug.Log("AndroidLoginTokenReader: Read Error");
            }
        }            

        return loginToken;
    }

    public void Write(string loginToken)
    {
        if (instance == null)
        {
            InstallPlugin();
        }

        AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        if (!activity.Call<bool>("WriteLoginToken", loginToken))
        {
            try
            {
                // Reached only when the native write returns false; the file is created or
                // truncated and written as UTF-8.
                using (StreamWriter stream = new StreamWriter(File.Open(Application.temporaryCachePath + "LoginToken.dat", FileMode.Create, FileAccess.Write, FileShare.None), Encoding.UTF8))
                {
                    stream.Write(loginToken);
                }
            }
            catch
            {
                Debug.Log("AndroidLoginTokenReader: Write Error");
            }
        }        
    }
}
