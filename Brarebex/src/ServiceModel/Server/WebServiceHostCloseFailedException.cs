/*
 * Serializable exception for a failure to close a web service host; each constructor only forwards
 * its arguments to Exception, the protected one for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Brarebex.ServiceModel.Server
{
	[Serializable]
	public class WebServiceHostCloseFailedException : Exception
	{
		public WebServiceHostCloseFailedException()
		{
		}

		public WebServiceHostCloseFailedException(string message) : base(message)
		{
		}

		public WebServiceHostCloseFailedException(string message, Exception inner) : base(message, inner)
		{
		}

		protected WebServiceHostCloseFailedException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}
}
