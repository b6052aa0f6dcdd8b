/*
 * Base class for De-Mail information that also carries how the sender authenticated: the level and
 * the mechanism, added to the fields passed to DeMailInformation. The error constructor leaves
 * both at their defaults.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MessageTracking
{
	public abstract class AuthenticatedDeMailInformation : DeMailInformation
	{
		protected AuthenticatedDeMailInformation(
			DeMailAuthenticationLevel authenticationLevel,
			string authenticationMechanism,
			string messageId,
			EmailAddress sender,
			ChosenRecipients chosenRecipients,
			ChosenRecipients actualRecipients,
			string privateId,
			string originatorProvider,
			X509Certificate2 signatureCertificate,
			string deMailVersion) : base(
				messageId,
				sender,
				chosenRecipients,
				actualRecipients,
				privateId,
				originatorProvider,
				signatureCertificate,
				deMailVersion)
		{
			// Rejects values outside the enum as well as Unknown, so a non-error instance always
			// holds a concrete level. The base constructor has already run when this throws.
			if (!Enum<DeMailAuthenticationLevel>.IsDefined(authenticationLevel) || authenticationLevel == DeMailAuthenticationLevel.Unknown)
			{
				throw new InvalidEnumArgumentException(nameof(authenticationLevel), (int)authenticationLevel, typeof(DeMailAuthenticationLevel));
			}

			AuthenticationLevel = authenticationLevel;
			AuthenticationMechanism = authenticationMechanism;
		}

		protected AuthenticatedDeMailInformation(string error) : base(error)
		{
		}

		public DeMailAuthenticationLevel AuthenticationLevel { get; }
		public string AuthenticationMechanism { get; }
	}
}
