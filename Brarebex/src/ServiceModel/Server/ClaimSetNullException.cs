/*
 * Thrown by ClaimsAuthorizationPolicy.Evaluate when mapping an identity returns a null claim set;
 * the constructors only forward to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Brarebex.ServiceModel.Server
{
	[Serializable]
	public class ClaimSetNullException : Exception
	{
		public ClaimSetNullException()
		{
		}

		public ClaimSetNullException(string message) : base(message)
		{
		}

		public ClaimSetNullException(string message, Exception inner) : base(message, inner)
		{
		}

		protected ClaimSetNullException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}
}
