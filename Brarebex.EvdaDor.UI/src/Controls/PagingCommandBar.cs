/*
 * A content control with a bindable ItemTitle text; the static constructor sets its default style
 * key to its own type, so WPF applies a theme style keyed by PagingCommandBar instead of
 * ContentControl's.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brarebex.EvdaDor.UI.Controls
{
    public class PagingCommandBar: ContentControl
    {
        public static readonly DependencyProperty ItemTitleProperty = DependencyProperty.Register(nameof(ItemTitle), typeof(string), typeof(PagingCommandBar));
        public string ItemTitle
        {
            get => (string)GetValue(ItemTitleProperty);
            set => SetValue(ItemTitleProperty, value);
        }

        static PagingCommandBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PagingCommandBar), new FrameworkPropertyMetadata(typeof(PagingCommandBar)));
        }
    }
}
