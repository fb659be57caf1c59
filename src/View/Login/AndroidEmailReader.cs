/*
 * Reads and stores an email string through methods on the current Android activity, falling back
 * to a file under the temporary cache path when the native read returns nothing or the native
 * write reports failure. InstallPlugin creates a single persistent host object and caches the
 * UnityPlayer Java class, and both Read and Write call it first when no instance exists.
 */
using System.IO;
using System.Text;
using FennoRo.Models;
using UnityEngine;

public class AndroidEmailReader : MonoBehaviour ,Email
{
    static AndroidJavaClass unityPlayerClass;
    
    public static string Email;

    static AndroidEmailReader instance = null;
    public static void InstallPlugin()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("AndroidWebViewWrapper");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<AndroidEmailReader>();

            unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        }
    }

    public string Read()
    {
        string email = string.Empty;

        if (instance == null)
        {
            InstallPlugin();
        }

        AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        email = activity.Call<string>("ReadEmail");

        // The file is read only when the native call returns null or empty; if that read also
        // fails, the error is logged and the native result is returned.
        if (string.IsNullOrEmpty(email))
        {
            try
            {
                using (StreamReader sr = new StreamReader(File.OpenRead(Application.temporaryCachePath + "Email.dat"), Encoding.UTF8))
                {
                    email = sr.ReadToEnd();
                }
            }
            catch
            {
                Debug.Log("AndroidEmailReader: Read Error");
            }
        }
        return email;
    }

    public void Write(string email)
    {
        if (instance == null)
        {
            InstallPlugin();
        }

        AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        // A false result from WriteEmail triggers the file write, and FileMode.Create replaces any
        // earlier file.
        if (!activity.Call<bool>("WriteEmail", email))
        {
            try
            {
                using (StreamWriter stream = new StreamWriter(File.Open(Application.temporaryCachePath + "Email.dat", FileMode.Create, FileAccess.Write, FileShare.None), Encoding.UTF8))
                {
                    stream.Write(email);
                }
            }
            catch
            {
                Debug.Log("AndroidEmailReader: Write Error");
            }
        }
    }
}
