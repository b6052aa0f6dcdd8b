using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
	/// <summary>
	/// Represents the SMTP capability configuration.
	/// </summary>
	public sealed class SmtpCapabilityConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Gets or sets a value to decide whether 8BITMIME is supported.
		/// </summary>
		[ConfigurationProperty("is8BitMimeEnabled", DefaultValue = true)]
		public bool Is8BitMimeEnabled
		{
			get => (bool)this["is8BitMimeEnabled"];
			set => this["is8BitMimeEnabled"] = value;
		}

		/// <summary>
		/// Gets or sets the maximum message size (in bytes) stated on the sever side.
		/// </summary>
		[ConfigurationProperty("hardMaximumMailSizeLimit")]
		public long? HardMaximumMailSizeLimit
		{
			// Nullable so that an absent attribute means no hard limit instead of zero.
			get => (long?) this["hardMaximumMailSizeLimit"];
			set => this["hardMaximumMailSizeLimit"] = value;
		}

		/// <summary>
		/// Handles unrecognized attributes.
		/// </summary>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			switch (name)
			{
				// maximumMailSize is accepted and ignored so older configurations still load; its
				// value is not carried into HardMaximumMailSizeLimit.
				case "maximumMailSize":
					return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
