/*
 * Serializable exception for a missing principal; the constructors forward message, inner
 * exception or serialization data to the base Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Brarebex.ServiceModel.Server
{
	[Serializable]
	public class PrincipalNullException : Exception
	{
		public PrincipalNullException()
		{
		}

		public PrincipalNullException(string message) : base(message)
		{
		}

		public PrincipalNullException(string message, Exception inner) : base(message, inner)
		{
		}

		protected PrincipalNullException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}
}
