using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a request that should be send to a subset of roles.
	/// </summary>
	/// <typeparam name="T">The request type.</typeparam>
	[Serializable]
	public sealed class ScopedRequest<T>
	{
		/// <summary>
		/// Gets or sets the target role id of the EvdaDor role. Use <see langword="null"/> to send the message to all roles.
		/// </summary>
		public IList<string> Targets { get; set; }
		
		/// <summary>
		/// Gets or sets the request.
		/// </summary>
		public T Request { get; set; }
	}
}
