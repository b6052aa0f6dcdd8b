/*
 * Serializable exception for a failure to open a web service host; each constructor only forwards
 * its arguments to Exception, the protected one for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Brarebex.ServiceModel.Server
{
	[Serializable]
	public class WebServiceHostOpenFailedException : Exception
	{
		public WebServiceHostOpenFailedException()
		{
		}

		public WebServiceHostOpenFailedException(string message) : base(message)
		{
		}

		public WebServiceHostOpenFailedException(string message, Exception inner) : base(message, inner)
		{
		}

		protected WebServiceHostOpenFailedException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}
}
