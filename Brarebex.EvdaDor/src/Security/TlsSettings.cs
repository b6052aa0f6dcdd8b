/*
 * Serializable pair of a desired TLS server state and a flag for automatic server reboot.
 */
using System;

namespace Brarebex.EvdaDor.Security
{
	[Serializable]
	public sealed class TlsSettings
	{
		public TlsServerConfiguration DesiredState { get; set; }

		public bool AutomaticallyRebootServer { get; set; }
	}
}
