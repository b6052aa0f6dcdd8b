using System.Runtime.InteropServices;

namespace Brarebex.EvdaDor.Setup.Settings
{
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Signs the user out (flags 0), shuts down or restarts Windows; the reason is recorded in the
        /// system's event log.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ExitWindowsEx(uint flags, uint reason);
    }
}
