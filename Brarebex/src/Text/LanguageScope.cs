/*
 * Temporarily switches the calling thread's formatting culture and, optionally, its UI culture.
 * The constructor saves the old values and Dispose writes them back, so it fits a using block on
 * one thread.
 */
using System;
using System.Globalization;
using System.Threading;

namespace Brarebex.Text
{
    public readonly struct LanguageScope: IDisposable
    {
        private static readonly CultureInfo English = CultureInfo.GetCultureInfoByIetfLanguageTag("en-us");

        /// <summary>
        /// When no UI tag is given, the UI culture comes from the same tag, so this string form
        /// always swaps both cultures.
        /// </summary>
        public LanguageScope(string cultureTag, string? uiCultureTag = null)
            : this(GetCulture(cultureTag), uiCultureTag != null ? GetCulture(uiCultureTag) : GetCulture(cultureTag))
        {
            
        }

        private static CultureInfo GetCulture(string ietfLanguageTag)
        {
            try
            {
                return CultureInfo.GetCultureInfoByIetfLanguageTag(ietfLanguageTag);
            }
            catch
            {
                // Any tag the lookup rejects falls back to en-us instead of throwing.
                return English;
            }
        }

        public LanguageScope(CultureInfo culture, CultureInfo? uiCulture = null)
        {
            _CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // A null UI culture leaves the thread's UI culture alone, and the stored null tells
            // Dispose to skip restoring it.
            if (uiCulture != null)
            {
                _CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

                System.Threading.Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
            else
            {
                _CurrentUICulture = null;
            }
        }

        public void Dispose()
        {
            // This restores onto whichever thread calls Dispose, so disposing on a different
            // thread would change that thread instead.
            Thread.CurrentThread.CurrentCulture = _CurrentCulture;

            if (_CurrentUICulture != null)
            {
                Thread.CurrentThread.CurrentUICulture = _CurrentUICulture;
            }
        }

        private readonly CultureInfo _CurrentCulture;

        private readonly CultureInfo? _CurrentUICulture;
    }
}
