/*
 * Reads a message's From header when headers are available and returns the first non-empty mail
 * address found in it.
 */
using System;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.Net;

namespace Brarebex.EvdaDor.ProxySystem
{
	public static class RelayInfoExtensions
	{
		public static bool TryGetHeaderFromAddress(this IRelayInfo relayInfo, out EmailAddress headerFromAddress)
		{
			string headerFrom;
			bool wasExtracted;

			// If headers are unavailable, there is no From header or its value is empty, the
			// method returns false with a null address.
			if (relayInfo.AreHeadersAvailable && relayInfo.TryGetHeaderValue("From", out headerFrom) && headerFrom.IsNotNullOrEmpty())
			{
				try
				{
					// Parse errors are caught below and reported as false rather than thrown.
					headerFromAddress = EmailAddressWithDisplayName.Extract(headerFrom).NotNull().Select(x => x.MailAddress).FirstOrDefault(x => x.IsNotNullOrEmpty());
					wasExtracted = headerFromAddress.IsNotNullOrEmpty();
				}
				catch (Exception)
				{
					headerFromAddress = null;
					wasExtracted = false;
				}
			}
			else
			{
				headerFromAddress = null;
				return false;
			}

			return wasExtracted;
		}
	}
}
