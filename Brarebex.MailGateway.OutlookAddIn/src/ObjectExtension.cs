/*
 * Fully releases a COM wrapper through an extension method on any object; null and plain managed
 * objects are skipped without error.
 */
using System.Runtime.InteropServices;

namespace Brarebex.MailGateway.OutlookAddIn
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Releases the COM.
        /// </summary>
        /// <param name="comObject">The com object.</param>
        public static void ReleaseCom(this object comObject)
        {
            // The null check runs first because Marshal.IsComObject throws on null.
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                // This sets the wrapper's reference count to zero, so every other holder of this
                // same wrapper loses access to the COM object.
                Marshal.FinalReleaseComObject(comObject);
            }
        }
    }
}
