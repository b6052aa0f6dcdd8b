/*
 * Serializable exception for an unsupported credential type; its four constructors forward to
 * Exception, and the protected one lets the runtime rebuild it from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Brarebex.ServiceModel.Server
{
	[Serializable]
	public class CredentialTypeNotSupportedException : Exception
	{
		public CredentialTypeNotSupportedException()
		{
		}

		public CredentialTypeNotSupportedException(string message) : base(message)
		{
		}

		public CredentialTypeNotSupportedException(string message, Exception inner) : base(message, inner)
		{
		}

		protected CredentialTypeNotSupportedException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}
}
