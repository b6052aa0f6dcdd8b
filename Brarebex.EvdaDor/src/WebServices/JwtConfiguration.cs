namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Holds the service id and the issuer that every accepted JWT must carry. Neither value is
	/// checked for null, and both are fixed after construction.
	/// </summary>
	public class JwtConfiguration
	{
		public JwtConfiguration(string serviceId, string requiredIssuer)
		{
			ServiceId = serviceId;
			RequiredIssuer = requiredIssuer;
		}

		/// <summary>
		/// The unique ID of the service (i.e. webportal).
		/// </summary>
		public string ServiceId { get; }

		/// <summary>
		/// All JWT Tokens issued by connected EvdaDor gateways must use this issuer.
		/// </summary>
		public string RequiredIssuer { get; }
	}
}
