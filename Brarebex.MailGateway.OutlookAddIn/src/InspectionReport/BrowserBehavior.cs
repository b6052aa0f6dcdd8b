/*
 * Lets XAML bind an HTML string to a WebBrowser through the attached Html property. Whenever the
 * value changes, the callback passes the new string to NavigateToString, so the browser shows
 * markup held in memory rather than a loaded page.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brarebex.MailGateway.OutlookAddIn.InspectionReport
{
    public class BrowserBehavior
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

        public static readonly DependencyProperty HtmlProperty =
          DependencyProperty.RegisterAttached("Html", typeof(string), typeof(BrowserBehavior), new FrameworkPropertyMetadata(OnHtmlChanged));

        private static void OnHtmlChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var webBrowser = dependencyObject as WebBrowser;
            if (webBrowser != null)
            {
                var html = e.NewValue as string;
                // A null value is skipped, so clearing the property leaves the last rendered page
                // on screen.
                if (html != null)
                {
                    webBrowser.NavigateToString(html);
                }
            }
        }
    }
}
