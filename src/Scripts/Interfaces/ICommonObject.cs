/*
 * Dialog manager that also shows error dialogs tied to a failed task, optionally with a list, and
 * logs RpcoderException errors.
 */
namespace FennoRo.Models
{
	public interface ICommonObject : IDialogManager
	{
		void ShowErrorDialog(string errorMessage, Solleren.IteratorTasks.Task errorTask, System.Action onClose);
		void ShowErrorDialog(string errorMessage, Solleren.IteratorTasks.Task errorTask, System.Action onClose, System.Collections.Generic.List<IUIListObject> list);
		void ShowErrorLog(FennoRo.Models.Tasks.RpcoderException error);
	}
}
