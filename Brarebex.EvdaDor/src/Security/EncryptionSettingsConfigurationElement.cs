/*
 * Configuration element for encryption settings that stores the password through a custom type
 * converter and also accepts it from a `cleartextPassword` attribute.
 */
using System.Configuration;
using System.ComponentModel;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security
{
	public sealed class EncryptionSettingsConfigurationElement : ConfigurationElement
	{
		[ConfigurationProperty("password"), TypeConverter(typeof(DpapiProtectedStringConverter))]
		public string Password
		{
			get { return (string)(this["password"]); }
			set { this["password"] = value; }
		}

		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// Returning true marks the attribute as handled; other unknown attribute names go to
			// the base, which rejects them.
			if (name == "cleartextPassword")
			{
				Password = value;
				return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
