/*
 * Describes a package that failed during setup: its display name, failure type, commands to open
 * its own or the global log, and a readable error message. The message is looked up from the
 * stored code on each read of ErrorMessage, and a resource string is used when the wininet lookup
 * finds no text.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.UI.Commands;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public class FailedPackage
    {
        private readonly uint _ErrorCode;

        public FailedPackage(string displayName, PackageFailureType type, int errorCode, Action openLog, Action openGlobalLogCommand)
        {
            // The cast keeps the bit pattern, so an HRESULT passed as -2147024891 is stored as
            // 0x80070005.
            _ErrorCode = (uint)errorCode;
            DisplayName = displayName;
            Type = type;
            OpenGlobalLogCommand = new DelegateCommand(openGlobalLogCommand);
            // When there is no package log, the specific-log command opens the global log instead.
            OpenSpecificLogCommand = new DelegateCommand(openLog ?? openGlobalLogCommand);
        }

        public string DisplayName { get; }

        public PackageFailureType Type { get; }

        public ICommand OpenSpecificLogCommand { get; }

        public ICommand OpenGlobalLogCommand { get; }

        public string ErrorMessage => FormatMessage(_ErrorCode) ?? Resources.FailedPackage_ErrorMessage_UnknownError;

        static string FormatMessage(uint errorCode)
        {
            const int Win32ErrorHResultHighWord = 0x8007;

            // A code whose high word is not 0x8007 goes whole to Win32Exception. For example,
            // 0x00000005 is formatted there, while 0x80072EE2 continues and becomes 0x2EE2 below.
            if ((errorCode >> 16) != Win32ErrorHResultHighWord)
                return new Win32Exception((int)errorCode).Message;

            errorCode &= 0xffff;

            // The error messages are from wininet.dll.
            SafeNativeMethods.FindCloseUrlCache(IntPtr.Zero);
            // The wininet call above comes first because GetModuleHandle returns a handle only for
            // a module already loaded in the process.
            IntPtr hModule = SafeNativeMethods.GetModuleHandle("wininet.dll");

            uint messageLength = 0;
            IntPtr buffer = IntPtr.Zero;
            try
            {
                // FormatMessageAllocateBuffer makes the system allocate the buffer. A zero
                // length means no message and no buffer, so LocalFree runs only for a non-zero
                // length.
                messageLength = SafeNativeMethods.FormatMessage(SafeNativeMethods.FormatMessageAllocateBuffer | SafeNativeMethods.FormatMessageFromHmodule | SafeNativeMethods.FormatMessageIgnoreInserts, hModule, errorCode, 0, out buffer, 0, IntPtr.Zero);
                if (messageLength == 0)
                    return null;

                // Trim removes the line break that FormatMessage leaves at the end of the text.
                return Marshal.PtrToStringAuto(buffer, (int)messageLength).Trim('\r', '\n');
            }
            finally
            {
                if (messageLength != 0)
                    SafeNativeMethods.LocalFree(buffer);
            }
        }
    }
}
