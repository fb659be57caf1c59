/*
 * Shows a confirmation dialog with right and left buttons, an optional list, a size and an
 * alignment, and closes it.
 */
using System.Collections.Generic;

namespace FennoRo.Models
{
	public interface IDialogManager
	{
		void ShowDialog(string confirmText, CommonDialogWindow.ICommonDialogButton right, CommonDialogWindow.ICommonDialogButton left, List<IUIListObject> list, CommonDialogWindow.DialogSize size, CommonDialogWindow.AlignmentType alignmentType);
		void CloseDialog();
	}
}
