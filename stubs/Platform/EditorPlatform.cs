// Stand-in for the device services as the Unity editor has them (the host runs as the editor's
// play mode): the web view opens its URL with Application.OpenURL (the host prints it), the
// indicator does nothing, the store answers unpaid, and push notifications are not there.
using System;
using System.Collections.Generic;
using Solleren.IteratorTasks;
using UnityEngine;

namespace FennoRo.Models
{
    public class EditorWebViewController : IWebViewController
    {
        int lastViewId;

        public event Action Opened;

        public bool IsOpenWebPage { get; private set; }

        public void ClearWebCache()
        {
        }

        public int OpenFullScreen(string path, string buttonText)
        {
            return Open(path);
        }

        public int Open(string path)
        {
            Application.OpenURL(path);
            IsOpenWebPage = true;
            var handler = Opened;
            if (handler != null) handler();
            return ++lastViewId;
        }

        public void Close()
        {
            IsOpenWebPage = false;
        }

        public void Close(int viewId)
        {
            if (viewId == lastViewId) Close();
        }

        public void ShowGameExitDialog(string title, string message, string acceptBtnText, string declineBtnText)
        {
            Debug.Log(title + ": " + message);
        }

        public void ShowGameExitDialog(string title, string message, string closeBtnText)
        {
            Debug.Log(title + ": " + message);
        }

        public void ShowReturnTitleDialog(string title, string message, string acceptBtnText, string declineBtnText)
        {
            Debug.Log(title + ": " + message);
        }

        public bool WebViewGoBack()
        {
            return false;
        }

        public bool GetDialogAlertOption()
        {
            return false;
        }

        public void SetDialogAlertOption(bool enabled)
        {
        }
    }

    public class EditorIndicatorController : IIndicatorController
    {
        public void BeginIndicator()
        {
        }

        public void EndIndicator()
        {
        }
    }

    // The editor has no store: no product can be bought, a purchase never completes (unpaid).
    public class EditorStoreController : IStoreController
    {
        public void InitBuy()
        {
        }

        public void CheckProducts(IEnumerable<string> productIds)
        {
            Debug.Log("store: no products in the editor");
        }

        public void BuyCP(string productId)
        {
            Debug.Log("store: " + productId + " not paid");
        }

        public void FinishBuyCP(string startId, string signedData)
        {
        }

        public void ConsumePurchase(IEnumerable<string> signedData)
        {
        }

        public void RestoreTransaction()
        {
        }
    }

    public class EditorPushNotification : IPushNotification
    {
        public Task<string> GetDeviceToken()
        {
            return Task.Return(string.Empty);
        }

        public bool GetStartWorldAndScene(out int worldId, out string sceneName)
        {
            worldId = 0;
            sceneName = null;
            return false;
        }

        public void Clear()
        {
        }
    }
}
