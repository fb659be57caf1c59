
/*
 * Exposes a button's state so shared UI code can read it.
 */
namespace FennoRo.Views
{
    public interface ICommonUIButtonState
    {
        CommonUIButtonState ButtonState { get; }
    }
}
