using System;
using System.Runtime.InteropServices;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
	/// <summary>
	/// Wraps native methods to idle methods that may be used on a user shell.
	/// </summary>
	internal class SafeNativeMethods
	{
		/// <summary>
		/// lpSource is a module handle, such as one from GetModuleHandle, and that module's message
		/// table is searched instead of the system's.
		/// </summary>
		public const uint FormatMessageFromHmodule = 0x00000800;
		/// <summary>
		/// Leaves insert sequences such as %1 unexpanded, so arguments can be IntPtr.Zero.
		/// </summary>
		public const uint FormatMessageIgnoreInserts = 0x00000200;
		/// <summary>
		/// The system allocates lpBuffer itself. The caller must free it with LocalFree once the
		/// text has been copied out.
		/// </summary>
		public const uint FormatMessageAllocateBuffer = 0x00000100;

		/// <summary>
		/// FormatMessage can be used to look up messages in the system message-table resource and return a formatted message output string.
		/// <para>This function locates predefined message resources that were created using the <c>MessageId</c> statements in the message text source file.</para>
		/// </summary>
		/// <returns>Return value If the function succeeds, the return value is the number of TCHARs stored in the output buffer, excluding the terminating null character. If the function fails, the return value is zero. <para>To get extended error information, call <c>GetLastError</c>.</para></returns>
		[DllImport("kernel32.dll", EntryPoint = "FormatMessageW", SetLastError = true)]
		public static extern uint FormatMessage(uint dwFlags, IntPtr lpSource, uint dwMessageId, uint dwLanguageId, out IntPtr lpBuffer, uint nSize, IntPtr arguments);

		/// <summary>
		/// GetModuleHandle can be used to get a handle to a specified module whose name is specified as parameter.
		/// </summary>
		/// <returns>Return value 
		/// If the function succeeds, the return value is a handle to the specified module. 
		/// If the function fails, the return value is NULL. 
		/// To get extended error information, call <c>GetLastError</c>.
		/// </returns>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern IntPtr GetModuleHandle([MarshalAs(UnmanagedType.LPStr)] string fileName);

		/// <summary>
		/// Frees the specified local memory object and invalidates its handle.
		/// </summary>
		/// <returns>
		/// Return value 
		/// If the function succeeds, the return value is NULL. 
		/// If the function fails, the return value is equal to a handle to the local memory object. 
		/// To get extended error information, call <c>GetLastError</c>.
		/// </returns>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern IntPtr LocalFree(IntPtr hMem);

		/// <summary>
		/// Ends an enumeration opened by the URL cache find functions. Last error is not captured,
		/// so Marshal.GetLastWin32Error tells nothing about a false return.
		/// </summary>
		[DllImport("wininet.dll", SetLastError = false)]
		public static extern bool FindCloseUrlCache(IntPtr hEnumHandle);
	}
}
