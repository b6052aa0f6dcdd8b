/*
 * An item that carries its own selection state, read and set.
 */
namespace Brarebex.EvdaDor.UI.ViewModels.Collections
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
