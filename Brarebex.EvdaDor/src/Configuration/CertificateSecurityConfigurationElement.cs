using System;
using System.ComponentModel;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///     Defines the core security options.
	/// </summary>
	public sealed class CertificateSecurityConfigurationElement : ConfigurationElement
	{
		/// <summary>
		///     Gets or sets the clear text certificate password.
		/// </summary>
		[ConfigurationProperty("certificatePassword")]
		[TypeConverter(typeof(DpapiProtectedStringConverter))]
		[Obsolete("Use the SecureDataService instead.")]
		public string CertificatePassword
		{
			get { return (string)this["certificatePassword"]; }
			set { this["certificatePassword"] = value; }
		}

		/// <summary>
		///    Handles the deserialization of unknown attributes.
		/// </summary>
		/// <param name="name">The name of the unrecognized attribute.</param>
		/// <param name="value">The value.</param>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// A clear-text attribute is taken into the protected property, so its value is stored
			// in protected form from the next save on.
			if (name == "clearTextCertificatePassword")
			{
				CertificatePassword = value;
				return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
