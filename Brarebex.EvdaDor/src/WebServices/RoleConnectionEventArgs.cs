using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a class that provides information about <see cref="RoleConnectionConfigurationElement"/>s.
	/// </summary>
	public sealed class RoleConnectionEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the contained <see cref="RoleConnectionConfigurationElement"/>s.
		/// </summary>
		public IEnumerable<RoleConnectionConfigurationElement> Connections
		{
			// The setter is private, so the sequence is fixed once the constructor has run.
			get; private set;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="RoleConnectionEventArgs"/>.
		/// </summary>
		/// <param name="connections">The contained <see cref="RoleConnectionConfigurationElement"/>.</param>
		public RoleConnectionEventArgs(IEnumerable<RoleConnectionConfigurationElement> connections)
		{
			Connections = connections.Execute();
		}
	}
}
