/*
 * Window helpers that bring a window to the front, detect modal display and choose an owner from
 * the application's open windows. IsModal reads the private _showingAsDialog field of Window by
 * reflection, and SetOwner relies on it to pick the owner.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Brarebex.EvdaDor.UI
{
    public static class WindowExtension
    {
        public static void TryActivate(this Window window)
        {
            window.Show();
            window.Activate();

            // Topmost is necessary, when previously an other programm was in the foreground. 
            window.Topmost = true;
            window.Topmost = false;

            window.Focus();
        }

        public static bool IsModal(this Window window)
        {
            // Throws if the field is absent on the running framework or holds no bool.
            object obj = typeof(Window).GetField("_showingAsDialog", BindingFlags.Instance | BindingFlags.NonPublic)
               ?.GetValue(window);

            if (obj is bool result)
            {
                return result;
            }

            throw new InvalidOperationException("Cannot determine if the dialog is modal or not.");
        }

        public static void SetOwner(this Window currentWindow)
        {
            var windows = Application.Current?.Windows.OfType<Window>().ToList();
            if (windows == null)
            {
                return;
            }

            Window mainWindow = windows.FirstOrDefault();
            // Fewer than two open windows leaves the owner unset.
            if (windows.Count < 2)
            {
                return;
            }

            try
            {
                // A modal window gets the second-to-last window in the application list, any other
                // the first; with windows A, B, C a modal C is owned by B.
                currentWindow.Owner = currentWindow.IsModal() ? windows[windows.Count - 2] : mainWindow;
            }
            catch (InvalidOperationException)
            {
                // It's ok - do not set an owner for Socketwindow (non modal window when opened as single window)
            }
        }
    }
}
