/*
 * Web view control: opens pages normally or full screen and returns a view ID, closes by ID or
 * without one, goes back, clears the cache, shows exit or return-to-title dialogs, toggles the
 * dialog alert option and raises Opened.
 */
namespace FennoRo.Models
{
	public interface IWebViewController
	{
		event System.Action Opened;

		bool IsOpenWebPage { get; }

	    void ClearWebCache();
		int OpenFullScreen(string path, string buttonText);
		int Open(string path);
		void Close();
		void Close(int viewId);
		void ShowGameExitDialog(string title, string message, string acceptBtnText, string declineBtnText);
		void ShowGameExitDialog(string title, string message, string closeBtnText);
		void ShowReturnTitleDialog(string title, string message, string acceptBtnText, string declineBtnText);
		bool WebViewGoBack();
		bool GetDialogAlertOption();
		void SetDialogAlertOption(bool enabled);
	}
}
