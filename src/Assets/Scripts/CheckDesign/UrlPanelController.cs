/*
 * Lets the user type a URL and open it in the shared web view, with one bookmark slot kept in
 * PlayerPrefs under the two key constants. Start seeds a default URL and name on first run and
 * wires the three buttons. Recording overwrites the slot, and the bookmark button copies it back
 * into both inputs.
 */
using FennoRo.Models;
using System.Text;
using UnityEngine;

public class UrlPanelController : MonoBehaviour {
    public const string keyCheckDesignUrl = "CheckDesignUrl";
    public const string keyCheckDesignUrlBookmarkName = "CheckDesignUrlBookmarkName";

    [SerializeField]
    private UITextField urlInput;

    [SerializeField]
    private UIButton openHtmlBtn;

    [SerializeField]
    private UIButton recordBookmarkBtn;

    [SerializeField]
    private UIButton bookmarkBtn;

    [SerializeField]
    private UITextField nameInput;

	void Start () {
        // Runs only when no URL is stored yet; later runs keep the saved bookmark.
        if (PlayerPrefs.HasKey(UrlPanelController.keyCheckDesignUrl) == false)
        {
            PlayerPrefs.SetString(UrlPanelController.keyCheckDesignUrl, "http://design.example/~designer/list.html");
            PlayerPrefs.Save();

            PlayerPrefs.SetString(UrlPanelController.keyCheckDesignUrlBookmarkName, "designer");
            PlayerPrefs.Save();

            this.bookmarkBtn.Text = PlayerPrefs.GetString(UrlPanelController.keyCheckDesignUrlBookmarkName);
        }


        this.openHtmlBtn.SetInputDelegate(this.OnOpenUrl);
        this.recordBookmarkBtn.SetInputDelegate(this.OnRecordBookmark);
        this.bookmarkBtn.SetInputDelegate(this.OnBookmark);
        bookmarkBtn.Text = PlayerPrefs.GetString(UrlPanelController.keyCheckDesignUrlBookmarkName);

        // The URL field always starts at the fixed default address, not at the saved bookmark;
        // tapping the bookmark button loads the saved one.
        this.urlInput.Text = "http://design.example/~designer/list.html";
	}

    private void OnOpenUrl(ref POINTER_INFO ptr) 
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Expects a UIPanel on this same GameObject; the panel is hidden before the web view
            // opens.
            UIPanel panel = this.gameObject.GetComponent<UIPanel>();
            panel.Dismiss();

            // Closes any open view before opening the typed URL.
            GameModel.Current.WebViewController.Close();
            GameModel.Current.WebViewController.Open(urlInput.Text);
            return;
        }
    }

    private void OnBookmark(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            string url = PlayerPrefs.GetString(keyCheckDesignUrl);
            this.urlInput.Text = url;
            this.nameInput.Text = PlayerPrefs.GetString(keyCheckDesignUrlBookmarkName);
            return;
        }
    }

    private void OnRecordBookmark(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            PlayerPrefs.SetString(UrlPanelController.keyCheckDesignUrl, this.urlInput.Text);
            PlayerPrefs.SetString(UrlPanelController.keyCheckDesignUrlBookmarkName, this.nameInput.Text);

            bookmarkBtn.Text = PlayerPrefs.GetString(UrlPanelController.keyCheckDesignUrlBookmarkName);

            // Save writes both keys to storage; the button label above already reads the new name
            // back before it.
            PlayerPrefs.Save();
            return;
        }
    }
}
