/*
 * Lets a view's visibility be read and switched through one property.
 */
namespace FennoRo.Views
{
    public interface IVisible
    {
        bool Visible { get; set; }
    }
}
