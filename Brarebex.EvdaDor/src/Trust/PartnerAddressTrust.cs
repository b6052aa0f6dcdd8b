using System;

using Brarebex.Net;
using Brarebex.EvdaDor.LevelOfTrust;

namespace Brarebex.EvdaDor.Trust
{
	/// <summary>
	/// Represents a trust a local email address has to a partner address.
	/// </summary>
	public class PartnerAddressTrust
	{
		/// <summary>
		/// The <see cref="EmailAddress"/> the recepient is trusting.
		/// </summary>
		public EmailAddress LocalAddress { get; set; }

		/// <summary>
		/// The <see cref="EmailAddress"/> of the partner that sent a mail to
		/// <see cref="LocalAddress"/>.
		/// </summary>
		public EmailAddress ExternalAddress { get; set; }

		/// <summary>
		/// The gravity of the trust. Will be divided by the seconds since the trust has been
		/// created.
		/// </summary>
		public int Gravity { get; set; }

		/// <summary>
		/// The default level of trust the trust ledger is initalized with.
		/// </summary>
		public int LevelOfTrust { get; set; }

		/// <summary>
		/// The current level of trust of the address.
		/// </summary>
		public int CurrentLevelOfTrust => LevelOfTrustHelper.CalculateTrustLevel(LevelOfTrust, Gravity, ValidFrom);

		/// <summary>
		/// The timestamp when the trust has been created.
		/// </summary>
		public DateTime ValidFrom { get; set; }
	}
}
