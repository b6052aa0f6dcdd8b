/*
 * Starts and owns a separate detector process, which is later reached through the named pipe whose
 * name it passes on the command line. The constructor stores its inputs and launches the process
 * at once, handing it to the register callback. AllocatedMemory reports that process's working
 * set, and Dispose kills it if it is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection
{
	internal class NamedPipeProcess : IDisposable
	{
		private readonly string _SecureBlackboxLicenseKey;
		private readonly IEnumerable<string> _DisabledDetectors;
		/// <summary>
		/// Receives each process right after it starts, before the constructor returns.
		/// </summary>
		private readonly Action<Process> _RegisterProcess;

		private readonly Process _Process;

		public string PipeName { get; }
		public long AllocatedMemory
		{
			// Read from the child process, not from the current one.
			get { return _Process.WorkingSet64; }
		}

		public NamedPipeProcess(string pipeName, string secureBlackboxLicenseKey, IEnumerable<string> disabledDetectors, Action<Process> registerProcess)
		{
			_SecureBlackboxLicenseKey = secureBlackboxLicenseKey;
			_DisabledDetectors = disabledDetectors;
			_RegisterProcess = registerProcess;

			PipeName = pipeName;

			// Must run after the fields and PipeName are set, because CreateProcess reads them to
			// build the command line.
			_Process = CreateProcess();
		}

		public void Dispose()
		{
			TryKillProcess(_Process);
		}

		private Process CreateProcess()
		{
			// The executable is the assembly that holds Anchor, located through its CodeBase
			// converted to a local file path.
			string exeFileName = new Uri(typeof(Anchor).Assembly.CodeBase).LocalPath;

			if (!File.Exists(exeFileName))
			{
				throw new FileNotFoundException("The mime detector executable was not found in the program directory.", exeFileName);
			}

			StringBuilder arguments = new StringBuilder();
			// Argument order is fixed: the key, then the pipe name, then one argument per disabled
			// detector, each preceded by a space.
			arguments.Append(" " + QuoteArgument(_SecureBlackboxLicenseKey));
			arguments.Append(" " + QuoteArgument(PipeName));
			foreach (string detector in _DisabledDetectors)
			{
				arguments.Append(" " + QuoteArgument(detector));
			}

			// No window and no shell, with standard error redirected to this process.
			Process process = Process.Start(
				new ProcessStartInfo(exeFileName, arguments.ToString())
				{
					CreateNoWindow = true,
					UseShellExecute = false,
					RedirectStandardError = true
				});

			_RegisterProcess(process);

			return process;
		}

		private static string QuoteArgument(string value)
		{
			// Values that are null, empty, or free of space, tab, newline and quote are returned
			// unchanged. A null or empty value therefore adds only a space to the command line.
			if (string.IsNullOrEmpty(value) || value.IndexOfAny(new[] { ' ', '\t', '\n', '"' }) == -1)
			{
				return value;
			}

			StringBuilder quoted = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char c in value)
			{
				if (c == '\\')
				{
					backslashes++;
					continue;
				}

				// A run of backslashes before a quote is doubled, and one more backslash escapes
				// the quote itself. Elsewhere backslashes are written as counted, so say "hi"
				// becomes "say \"hi\"".
				quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
				quoted.Append(c);
				backslashes = 0;
			}

			// Trailing backslashes are doubled so the closing quote stays unescaped; for example,
			// a b\ becomes "a b\\".
			quoted.Append('\\', backslashes * 2);
			quoted.Append('"');
			return quoted.ToString();
		}

		private static void TryKillProcess(Process process)
		{
			// Any failure, such as the process exiting between the check and Kill, is swallowed so
			// that Dispose does not throw.
			try
			{
				if (!process.HasExited)
				{
					process.Kill();
				}
			}
			catch
			{
				// Ignored
			}
		}
	}
}
