/*
 * A headered content control with an added bindable ImageSource; the static constructor sets its
 * default style key to its own type, so its template comes from a theme style keyed by
 * TopicControl rather than HeaderedContentControl's.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Brarebex.EvdaDor.UI.Controls
{
    public class TopicControl : HeaderedContentControl
    {
        public static readonly DependencyProperty ImageSourceProperty =
          DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(TopicControl));

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        static TopicControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TopicControl), new FrameworkPropertyMetadata(typeof(TopicControl)));
        }
    }
}
