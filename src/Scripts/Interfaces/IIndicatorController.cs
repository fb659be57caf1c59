/*
 * Begin and End pair that WorldSelectionController wraps around its world login task.
 */
namespace FennoRo.Models
{
	public interface IIndicatorController
	{
		void BeginIndicator();
		void EndIndicator();
	}
}
