// Stand-in for the Mobage SDK's native bridge: the SDK (a sign-in service, not rebuilt) answers the
// game's login check and login dialog with messages to this object, as the device plugin would send
// them (the host's `hook` command delivers them); it hands them on to MobageModel.
using FennoRo.Models;
using UnityEngine;

public class MobageListener : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void onLoginComplete(string userId)
    {
        GameModel.Current.Mobage.onLoginComplete(userId);
    }

    void onLoginRequired(string value)
    {
        GameModel.Current.Mobage.onLoginRequired();
    }

    void onLoginCancel(string value)
    {
        GameModel.Current.Mobage.LoginCancel();
    }
}
