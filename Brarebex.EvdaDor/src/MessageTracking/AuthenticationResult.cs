/*
 * A generic authentication-results entry with a method, a result keyword, an optional reason and
 * name/value properties, all stored without validation.
 */
using System.Collections.Generic;

namespace Brarebex.EvdaDor.MessageTracking
{
	public sealed class AuthenticationResult
	{
		public string Method { get; }

		public string Result { get; }

		public string Reason { get; }

		public IEnumerable<(string Name, string Value)> Properties { get; }

		public AuthenticationResult(string method, string result, string reason = null, IEnumerable<(string Name, string Value)> properties = null)
		{
			Method = method;
			Result = result;
			Reason = reason;
			Properties = properties;
		}
	}
}
