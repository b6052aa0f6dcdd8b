/*
 * Attached properties let XAML bind HTML text or an address to a WebBrowser, whose Source and
 * document content cannot be bound directly. Each property's change callback pushes the new value
 * into the browser, Html through NavigateToString and Uri through Source. Navigation happens only
 * on a change, so setting the same value again does nothing. A null value, or a target that is not
 * a WebBrowser, is ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Brarebex.EvdaDor.UI.Controls
{
    public class WebBrowserBehavior
    {
        [AttachedPropertyBrowsableForType(typeof(WebBrowser))]
        public static string GetHtml(WebBrowser d)
        {
            return (string)d.GetValue(HtmlProperty);
        }

        public static void SetHtml(WebBrowser d, string value)
        {
            d.SetValue(HtmlProperty, value);
        }

        /// <summary>
        /// Registered on WebBrowserBehavior but meant to be set on WebBrowser elements, as the
        /// getter's attribute tells the designer.
        /// </summary>
        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.RegisterAttached(
                "Html",
                typeof(string),
                typeof(WebBrowserBehavior),
                new FrameworkPropertyMetadata(OnHtmlChanged));

        private static void OnHtmlChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            if (dependencyObject is WebBrowser webBrowser && e.NewValue is string html)
            {
                // The string is shown as the document's content, not loaded from an address.
                webBrowser.NavigateToString(html);
            }
        }

        [AttachedPropertyBrowsableForType(typeof(WebBrowser))]
        public static Uri GetUri(WebBrowser d)
        {
            return (Uri)d.GetValue(UriProperty);
        }

        public static void SetUri(WebBrowser d, Uri value)
        {
            d.SetValue(UriProperty, value);
        }

        public static readonly DependencyProperty UriProperty =
            DependencyProperty.RegisterAttached(
                "Uri",
                typeof(Uri),
                typeof(WebBrowserBehavior),
                new FrameworkPropertyMetadata(OnUriChanged));

        private static void OnUriChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            if (dependencyObject is WebBrowser webBrowser && e.NewValue is Uri uri)
            {
                // Setting Source starts navigation to the address.
                webBrowser.Source = uri;
            }
        }
    }
}
