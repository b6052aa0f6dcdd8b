using System;
using System.Collections;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Gets the configurations for a text message provider.
	/// </summary>
	[Serializable]
	public abstract class TextMessageProviderConfigurationElement : Brarebex.Configuration.SerializableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the name of the provider.
		/// </summary>
		[ConfigurationProperty("name")]
		public string Name
		{
			get
			{
				return (string)this["name"];
			}
			set
			{
				this["name"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the sender that is used in the text message.
		/// </summary>
		[ConfigurationProperty("sender")]
		public string Sender
		{
			get
			{
				return (string)this["sender"];
			}
			set
			{
				this["sender"] = value;
			}
		}

		/// <summary>
		/// Validates the configuration and throws the first occured exception if something is wrong.
		/// </summary>
		public void Validate()
		{
			// ListErrors fills the list; only the first error is thrown, and the rest are dropped.
			IList errors = new ArrayList();

			ListErrors(errors);

			if (errors.Count > 0)
			{
				// Every entry must be an Exception, or this cast throws an InvalidCastException
				// instead.
				throw (Exception)errors[0];
			}
		}
	}
}
