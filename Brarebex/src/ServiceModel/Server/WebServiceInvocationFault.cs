/*
 * Serializable description of a failed service call. The exception constructor copies the message
 * and the exception's full type name and sets Error to Unkown. The error constructor sets only
 * Error, and callers fill in the remaining properties.
 */
using Brarebex.Net;
using System;

namespace Brarebex.ServiceModel.Server
{
	[Serializable]
	public class WebServiceInvocationFault
	{
		public string Message { get; set; }
		public WellknownError Error { get; set; }
		public DnsStatusCode? DnsErrorcode { get; set; }
		public string DnsDomain { get; set; }
		public string ExceptionType { get; set; }
		public string FormattedException { get; set; }
		public byte[] AffectedCertificate { get; set; }

		public WebServiceInvocationFault(Exception ex)
		{
			if (ex == null)
			{
				throw new ArgumentNullException("ex");
			}

			this.Message = ex.Message;
			this.ExceptionType = ex.GetType().FullName;
			this.Error = WellknownError.Unkown;
		}

		public WebServiceInvocationFault(WellknownError error)
		{
			this.Error = error;
		}
	}
}
