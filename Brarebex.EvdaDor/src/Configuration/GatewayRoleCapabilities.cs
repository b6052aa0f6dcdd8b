using System;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// The capabilities of a gateway role (used for web portal filtering).
	/// </summary>
	[Flags]
	public enum GatewayRoleCapabilities
	{
		None = 0
	}
}
