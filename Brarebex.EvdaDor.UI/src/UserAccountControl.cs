/*
 * Provides the system shield stock icon as a WPF BitmapSource, built once in the static
 * constructor. On Windows major version 6 or later it asks the shell for the small shield through
 * SHGetStockIconInfo, turns the icon handle into a BitmapSource and destroys the native handle. On
 * older versions it converts the handle of the GDI+ SystemIcons.Shield instead. The nested
 * SafeNativeMethods class holds the P/Invoke declarations and the structure and enums they take.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Brarebex.EvdaDor.UI
{
    public static class UserAccountControl
    {
        /// <summary>
        /// Set exactly once by the static constructor and shared by all callers.
        /// </summary>
        public static readonly BitmapSource ShieldIcon;

        static UserAccountControl()
        {
            // Major version 6 and above take the shell route, since SHGetStockIconInfo is not
            // available earlier.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                SafeNativeMethods.SHSTOCKICONINFO info = new SafeNativeMethods.SHSTOCKICONINFO();
                // cbSize must hold the structure's marshalled size before the call, or the shell
                // rejects the request.
                info.cbSize = (uint) Marshal.SizeOf(typeof(SafeNativeMethods.SHSTOCKICONINFO));

                // A failing HRESULT becomes an exception, so the type initializer fails and any
                // later use of the class throws TypeInitializationException.
                Marshal.ThrowExceptionForHR(
                    SafeNativeMethods.SHGetStockIconInfo(
                        SafeNativeMethods.SHSTOCKICONID.SHIELD,
                        SafeNativeMethods.SHGSI.ICON | SafeNativeMethods.SHGSI.SMALLICON,
                        ref info));

                // Int32Rect.Empty selects the whole icon and FromEmptyOptions keeps its native
                // size.
                ShieldIcon = Imaging.CreateBitmapSourceFromHIcon(
                    info.hIcon,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());

                // The shell's icon handle belongs to the caller and is released once the
                // BitmapSource exists; the return value is ignored.
                SafeNativeMethods.DestroyIcon(info.hIcon);
            }
            else
            {
                ShieldIcon = Imaging.CreateBitmapSourceFromHIcon(
                    SystemIcons.Shield.Handle,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
        }

        /// <summary>
        /// Skips the code-access security stack walk on each call to these P/Invokes.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private static class SafeNativeMethods
        {
            /// <summary>
            /// Returns an HRESULT where a negative value is failure; on success the structure is
            /// filled in.
            /// </summary>
            [DllImport("Shell32.dll", SetLastError = false)]
            public static extern int SHGetStockIconInfo(
                SHSTOCKICONID siid,
                SHGSI uFlags,
                ref SHSTOCKICONINFO psii);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern int DestroyIcon(IntPtr hIcon);

            /// <summary>
            /// Sequential Unicode layout matching the native structure; szPath is a fixed
            /// 260-character buffer stored inline.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct SHSTOCKICONINFO
            {
                public uint cbSize;
                /// <summary>
                /// Filled only when the ICON flag is requested.
                /// </summary>
                public IntPtr hIcon;
                public int iSysIconIndex;
                public int iIcon;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
                public string szPath;
            }

            /// <summary>
            /// Flags combine with OR; ICONLOCATION and LARGEICON are both zero, so they mean no bit
            /// set and cannot be tested for.
            /// </summary>
            [Flags]
            public enum SHGSI : uint
            {
                ICONLOCATION = 0,
                ICON = 0x000000100,
                SYSICONINDEX = 0x000004000,
                LINKOVERLAY = 0x000008000,
                SELECTED = 0x000010000,
                LARGEICON = 0x000000000,
                /// <summary>
                /// Together with ICON this asks for the small icon; leaving it off gives the large
                /// one.
                /// </summary>
                SMALLICON = 0x000000001,
                SHELLICONSIZE = 0x000000004
            }

            /// <summary>
            /// Stock icon IDs passed as siid; the numbering has gaps, so each value is given
            /// explicitly. Only SHIELD is used here.
            /// </summary>
            public enum SHSTOCKICONID : uint
            {
                DOCNOASSOC = 0,
                DOCASSOC = 1,
                APPLICATION = 2,
                FOLDER = 3,
                FOLDEROPEN = 4,
                DRIVE525 = 5,
                DRIVE35 = 6,
                DRIVEREMOVE = 7,
                DRIVEFIXED = 8,
                DRIVENET = 9,
                DRIVENETDISABLED = 10,
                DRIVECD = 11,
                DRIVERAM = 12,
                WORLD = 13,
                SERVER = 15,
                PRINTER = 16,
                MYNETWORK = 17,
                FIND = 22,
                HELP = 23,
                SHARE = 28,
                LINK = 29,
                SLOWFILE = 30,
                RECYCLER = 31,
                RECYCLERFULL = 32,
                MEDIACDAUDIO = 40,
                LOCK = 47,
                AUTOLIST = 49,
                PRINTERNET = 50,
                SERVERSHARE = 51,
                PRINTERFAX = 52,
                PRINTERFAXNET = 53,
                PRINTERFILE = 54,
                STACK = 55,
                MEDIASVCD = 56,
                STUFFEDFOLDER = 57,
                DRIVEUNKNOWN = 58,
                DRIVEDVD = 59,
                MEDIADVD = 60,
                MEDIADVDRAM = 61,
                MEDIADVDRW = 62,
                MEDIADVDR = 63,
                MEDIADVDROM = 64,
                MEDIACDAUDIOPLUS = 65,
                MEDIACDRW = 66,
                MEDIACDR = 67,
                MEDIACDBURN = 68,
                MEDIABLANKCD = 69,
                MEDIACDROM = 70,
                AUDIOFILES = 71,
                IMAGEFILES = 72,
                VIDEOFILES = 73,
                MIXEDFILES = 74,
                FOLDERBACK = 75,
                FOLDERFRONT = 76,
                SHIELD = 77,
                WARNING = 78,
                INFO = 79,
                ERROR = 80,
                KEY = 81,
                SOFTWARE = 82,
                RENAME = 83,
                DELETE = 84,
                MEDIAAUDIODVD = 85,
                MEDIAMOVIEDVD = 86,
                MEDIAENHANCEDCD = 87,
                MEDIAENHANCEDDVD = 88,
                MEDIAHDDVD = 89,
                MEDIABLURAY = 90,
                MEDIAVCD = 91,
                MEDIADVDPLUSR = 92,
                MEDIADVDPLUSRW = 93,
                DESKTOPPC = 94,
                MOBILEPC = 95,
                USERS = 96,
                MEDIASMARTMEDIA = 97,
                MEDIACOMPACTFLASH = 98,
                DEVICECELLPHONE = 99,
                DEVICECAMERA = 100,
                DEVICEVIDEOCAMERA = 101,
                DEVICEAUDIOPLAYER = 102,
                NETWORKCONNECT = 103,
                INTERNET = 104,
                ZIPFILE = 105,
                SETTINGS = 106,
                DRIVEHDDVD = 132,
                DRIVEBD = 133,
                MEDIAHDDVDROM = 134,
                MEDIAHDDVDR = 135,
                MEDIAHDDVDRAM = 136,
                MEDIABDROM = 137,
                MEDIABDR = 138,
                MEDIABDRE = 139,
                CLUSTEREDDRIVE = 140,
                MAX_ICONS = 175
            }
        }
    }
}
