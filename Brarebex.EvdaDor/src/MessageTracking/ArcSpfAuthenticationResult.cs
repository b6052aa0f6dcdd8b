/*
 * Maps an SPF result found in an ARC authentication-results set between the generic
 * AuthenticationResult (method, result keyword and name/value properties) and typed fields.
 * TryParseAuthenticationResult reads the keyword into SpfAuthenticationResult, ignoring case, and
 * picks out the smtp.mailfrom and smtp.helo properties. ToAuthenticationResult writes those values
 * back and leaves out the empty ones. Domain works out the checked domain from the same two
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brarebex.EvdaDor.MessageTracking
{
	public class ArcSpfAuthenticationResult : ArcAuthenticationResult
	{
		internal const string AuthenticationIdentifier = "spf";
		private const string EnvelopeFromPropertyName = "smtp.mailfrom";
		private const string EnvelopeHeloPropertyName = "smtp.helo";

		public string EnvelopeFrom { get; }
		public string HeloHostName { get; }

		public string Domain
		{
			get
			{
				if (string.IsNullOrEmpty(EnvelopeFrom))
				{
					return HeloHostName;
				}
				if (!Brarebex.Net.EmailAddress.TryParse(EnvelopeFrom, out var emailAddress, false))
				{
					return EnvelopeFrom;
				}
				return emailAddress.Domain;
			}
		}

		public SpfAuthenticationResult Result { get; }

		public static bool TryParseAuthenticationResult(AuthenticationResult ar, out ArcAuthenticationResult result)
		{
			result = null;
			// Parsing fails only when the keyword is not an enum name, and then result stays null.
			if (!Enum<SpfAuthenticationResult>.TryParse(ar.Result, out SpfAuthenticationResult spfResult, ignoreCase: true))
			{
				return false;
			}
			// The first property whose name matches, ignoring case, wins. If none matches,
			// FirstOrDefault gives a default tuple whose Item2 is null. ar.Properties must be
			// non-null here.
			string envelopeFrom = ar.Properties.FirstOrDefault(delegate (ValueTuple<string, string> e)
			{
				return EnvelopeFromPropertyName.Equals(e.Item1, StringComparison.OrdinalIgnoreCase);
			}).Item2;
			string heloHostName = ar.Properties.FirstOrDefault(delegate (ValueTuple<string, string> e)
			{
				return EnvelopeHeloPropertyName.Equals(e.Item1, StringComparison.OrdinalIgnoreCase);
			}).Item2;
			result = new ArcSpfAuthenticationResult(envelopeFrom, heloHostName, spfResult);
			return true;
		}

		public ArcSpfAuthenticationResult(string envelopeFrom, string heloHostName, SpfAuthenticationResult result)
		{
			EnvelopeFrom = envelopeFrom;
			HeloHostName = heloHostName;
			Result = result;
		}

		public override string ToString()
		{
			return $"{"EnvelopeFrom"}: {EnvelopeFrom}, {"HeloHostName"}: {HeloHostName}, {"Result"}: {Result}";
		}

		public override AuthenticationResult ToAuthenticationResult()
		{
			List<ValueTuple<string, string>> list = new List<(string, string)>();
			if (!string.IsNullOrEmpty(EnvelopeFrom))
			{
				list.Add((EnvelopeFromPropertyName, EnvelopeFrom));
			}
			if (!string.IsNullOrEmpty(HeloHostName))
			{
				list.Add((EnvelopeHeloPropertyName, HeloHostName));
			}
			// Result.ToString() writes the enum member name, so its casing can differ from the
			// keyword that was parsed.
			return new AuthenticationResult("spf", Result.ToString(), null, list);
		}
	}
}
