using System;

namespace Brarebex.EvdaDor.MailRouting
{
	/// <summary>
	/// Represents a configuration element for a smarthost.
	/// </summary>
	[Serializable]
	public sealed class SmarthostDispatcherConfigurationElement : SecurableSmtpDispatcherConfigurationElement
	{
		/// <summary>
		/// 	Gets the name of the <see cref="ConfigurationElement" />; that is the
		/// 	name of the XML - element that will be used to load this instance from
		/// 	the configuration file.
		/// </summary>
		/// <returns>
		/// 	the name of the XML -element that will be used to load this instance.
		/// </returns>
		public override string ConfigurationElementName => ElementName;

		/// <summary>
		/// 	Gets or sets the host name of the smarthost.
		/// </summary>
		/// <value>
		///     The host.
		/// </value>
		[System.Configuration.ConfigurationProperty("host")]
		public string Host
		{
			get { return (string)this["host"]; }
			set { this["host"] = value; }
		}

		/// <summary>
		/// 	Gets or sets the port of the smarthost.
		/// </summary>
		/// <value>
		///     The port.
		/// </value>
		[System.Configuration.ConfigurationProperty("port")]
		public int Port
		{
			get { return (int)this["port"]; }
			set { this["port"] = value; }
		}

		/// <summary>
		/// 	Gets or sets the configuration to use for authentication when sending messages.
		///     The configuration to use for authentication when sending messages.
		/// </summary>
		/// <value>The authentication configuration.</value>
		[System.Configuration.ConfigurationProperty("authentication")]
		public NetworkAuthenticationConfigurationElement Authentication
		{
			get { return (NetworkAuthenticationConfigurationElement)this["authentication"]; }
			set { this["authentication"] = value; }
		}

		/// <summary>
		/// Handles unrecognized attributes.
		/// </summary>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// The tlsCertificateName attribute is accepted and discarded so configurations that
			// still carry it load without an error; the value is not stored.
			if (string.Equals(name, "tlsCertificateName", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}

		/// <summary>
		/// Must match AddItemName of SmartHostConfigurationCollection, or the elements would not be
		/// read back.
		/// </summary>
		internal const string ElementName = "smartHostDispatcher";

		/// <summary>
		///     Gets a string describing the dispatcher. After a configuration error has been detected
		///     this string will help the user to identify the configuration element that caused
		///     the error.
		/// </summary>
		/// <returns>Returns a string describing the dispatcher.</returns>
		protected internal override string GetKey()
		{
			// Used in configuration error messages, so it names the smarthost by host and port,
			// e.g. "Smarthost mail.example:25".
			return $"Smarthost {Host}:{Port}";
		}
	}
}
