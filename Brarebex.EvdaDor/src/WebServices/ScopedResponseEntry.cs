using System;

using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a response.
	/// </summary>
	[Serializable]
	public class ScopedResponseEntry<T>
	{
		/// <summary>
		/// Gets or sets the source of the message. For the role type this is the host name.
		/// </summary>
		public string Source { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="SourceType"/> of the object.
		/// </summary>
		public SourceType SourceType { get; set; }

		/// <summary>
		/// Gets or sets the response item.
		/// </summary>
		public T Item { get; set; }

		/// <summary>
		/// Gets or sets the EvdaDor role that sent the message. Set this to <see cref="EvdaDorRoles.Management"/> for external systems like external Active Directory Systems.
		/// </summary>
		public EvdaDorRoles Role { get; set; }
	}
}
