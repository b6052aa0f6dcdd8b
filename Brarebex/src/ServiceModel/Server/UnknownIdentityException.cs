using System;
using System.Runtime.Serialization;

namespace Brarebex.ServiceModel.Server
{
	/// <summary>
	/// Thrown by the Evaluate method if the IIdentity type cannot be recognized.
	/// This typically is a programing error and not a runtime error.
	/// </summary>
	[Serializable]
	public class UnknownIdentityException : Exception
	{
		/// <summary>
		/// Serializable, so it can cross AppDomain boundaries.
		/// </summary>
		public UnknownIdentityException()
		{
		}

		public UnknownIdentityException(string message) : base(message)
		{
		}

		public UnknownIdentityException(string message, Exception inner) : base(message, inner)
		{
		}

		protected UnknownIdentityException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}

	}
}
