/*
 * Turns off WOW64 file-system redirection for the calling thread while the object lives and
 * restores the saved state on Dispose; both steps throw Win32Exception carrying the last error on
 * failure.
 */
using System;
using System.ComponentModel;

namespace Brarebex.EvdaDor.Setup.UI.InstallationPath
{
	/// <summary>
	/// Disable folder redirection for current shell-process
	/// </summary>
	public class DisableFolderRedirectionScope : IDisposable
	{
		[System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);
		
		[System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

		/// <summary>
		/// Opaque state filled in by the disable call, which must be passed back unchanged to the
		/// revert call.
		/// </summary>
		private readonly IntPtr _OldState;

		public DisableFolderRedirectionScope()
		{
			if (!Wow64DisableWow64FsRedirection(ref _OldState))
			{
				throw new Win32Exception();
			}
		}

		public void Dispose()
		{
			if (!Wow64RevertWow64FsRedirection(_OldState))
			{
				throw new Win32Exception();
			}
		}
	}
}
