using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Bundles all properties that represents default partner settings.
	/// </summary>
	public class GlobalPartnerSettings
	{
		/// <summary>
		/// Gets or sets the <see cref="UrlProtectionSettings"/>.
		/// </summary>
		public UrlProtectionSettings UrlProtection { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="ContentFilterSetReference"/> that should be used when processing emails.
		/// </summary>
		public ContentFilterSetReference InboundContentFilterSet { get; set; } = new ContentFilterSetReference
		{
			Type = ContentFilterSetType.AllowAny
		};

		/// <summary>
		/// Gets or sets the <see cref="ContentFilterSetReference"/> that should be used when processing emails.
		/// </summary>

		public ContentFilterSetReference OutboundContentFilterSet { get; set; } = new ContentFilterSetReference
		{
			Type = ContentFilterSetType.AllowAny
		};


		/// <summary>
		/// Gets or sets the <c>2 character</c> language code that will be used 
		/// in the email hint if the language of message cannot be determined
		/// automatically.
		/// </summary>
		public string EmailHintLanguage { get; set; }

		/// <summary>
		/// Gets or sets the list of <c>2 character</c> language code that will be 
		/// used for notifications.
		/// </summary>
		public string[] NotificationLanguages { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the message may only be transmitted via transport security.
		/// </summary>
		public bool EnableDane { get; set; } = true;

		/// <summary>
		/// Gets or sets a value indicating which encryption technology to offer to partners.
		/// </summary>
		public CryptographicTechnologyPreference PreferredEncryption { get; set; } = CryptographicTechnologyPreference.Auto;
	}
}
