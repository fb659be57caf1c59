// Stand-in for the Android device services: each call goes to the device plugin through the
// AndroidJava* stand-ins of the engine, which do nothing and answer defaults. The host runs as
// the editor, so the game uses the Editor* services; these are here for the device path.
using System;
using System.Collections.Generic;
using Solleren.IteratorTasks;
using UnityEngine;

namespace FennoRo.Models
{
    static class AndroidPlugin
    {
        public static void Call(string method, params object[] args)
        {
            using (var plugin = new AndroidJavaClass("jp.fennoro.plugin.NativePlugin"))
            {
                plugin.CallStatic(method, args);
            }
        }

        public static T Call<T>(string method, params object[] args)
        {
            using (var plugin = new AndroidJavaClass("jp.fennoro.plugin.NativePlugin"))
            {
                return plugin.CallStatic<T>(method, args);
            }
        }
    }

    public class AndroidWebViewController : IWebViewController
    {
        public event Action Opened;

        public bool IsOpenWebPage { get { return AndroidPlugin.Call<bool>("isOpenWebPage"); } }

        public void ClearWebCache() { AndroidPlugin.Call("clearWebCache"); }

        public int OpenFullScreen(string path, string buttonText)
        {
            var handler = Opened;
            if (handler != null) handler();
            return AndroidPlugin.Call<int>("openFullScreen", path, buttonText);
        }

        public int Open(string path)
        {
            var handler = Opened;
            if (handler != null) handler();
            return AndroidPlugin.Call<int>("open", path);
        }

        public void Close() { AndroidPlugin.Call("closeAll"); }

        public void Close(int viewId) { AndroidPlugin.Call("close", viewId); }

        public void ShowGameExitDialog(string title, string message, string acceptBtnText, string declineBtnText)
        {
            AndroidPlugin.Call("showGameExitDialog", title, message, acceptBtnText, declineBtnText);
        }

        public void ShowGameExitDialog(string title, string message, string closeBtnText)
        {
            AndroidPlugin.Call("showGameExitDialog", title, message, closeBtnText);
        }

        public void ShowReturnTitleDialog(string title, string message, string acceptBtnText, string declineBtnText)
        {
            AndroidPlugin.Call("showReturnTitleDialog", title, message, acceptBtnText, declineBtnText);
        }

        public bool WebViewGoBack() { return AndroidPlugin.Call<bool>("webViewGoBack"); }

        public bool GetDialogAlertOption() { return AndroidPlugin.Call<bool>("getDialogAlertOption"); }

        public void SetDialogAlertOption(bool enabled) { AndroidPlugin.Call("setDialogAlertOption", enabled); }
    }

    public class AndroidIndicatorController : IIndicatorController
    {
        public void BeginIndicator() { AndroidPlugin.Call("beginIndicator"); }

        public void EndIndicator() { AndroidPlugin.Call("endIndicator"); }
    }

    public class AndroidStoreController : IStoreController
    {
        public void InitBuy() { AndroidPlugin.Call("initBuy"); }

        public void CheckProducts(IEnumerable<string> productIds) { AndroidPlugin.Call("checkProducts", string.Join(",", productIds)); }

        public void BuyCP(string productId) { AndroidPlugin.Call("buyCP", productId); }

        public void FinishBuyCP(string startId, string signedData) { AndroidPlugin.Call("finishBuyCP", startId, signedData); }

        public void ConsumePurchase(IEnumerable<string> signedData) { AndroidPlugin.Call("consumePurchase", string.Join("\n", signedData)); }

        public void RestoreTransaction() { AndroidPlugin.Call("restoreTransaction"); }
    }

    public class AndroidPushNotification : IPushNotification
    {
        public Task<string> GetDeviceToken()
        {
            return Task.Return(AndroidPlugin.Call<string>("getDeviceToken") ?? string.Empty);
        }

        public bool GetStartWorldAndScene(out int worldId, out string sceneName)
        {
            worldId = AndroidPlugin.Call<int>("getStartWorldId");
            sceneName = AndroidPlugin.Call<string>("getStartSceneName");
            return !string.IsNullOrEmpty(sceneName);
        }

        public void Clear() { AndroidPlugin.Call("clearStartInfo"); }
    }
}
