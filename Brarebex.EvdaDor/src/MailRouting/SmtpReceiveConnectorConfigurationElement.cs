using System;
using System.ComponentModel;
using System.Net;

namespace Brarebex.EvdaDor.MailRouting
{
	/// <summary>
	/// Represents a receive connector.
	/// </summary>
	[Serializable]
	public sealed class SmtpReceiveConnectorConfigurationElement : ReceiveConnectorConfigurationElement
	{
		/// <summary>
		/// Gets or sets the IP address the connector listens to.
		/// </summary>
		[System.Configuration.ConfigurationProperty("address", IsKey = true)]
		[TypeConverter(typeof(IPAddressConverter))]
		public IPAddress Address
		{
			// Address and Port are both key properties, so two connectors on the same address but
			// different ports are distinct elements.
			get { return (IPAddress)this["address"]; }
			set { this["address"] = value; }
		}

		/// <summary>
		/// 	Gets or sets the port the connector listens to.
		/// </summary>
		/// <value>The port.</value>
		[System.Configuration.ConfigurationProperty("port", IsKey = true)]
		public int Port
		{
			get { return (int)this["port"]; }
			set { this["port"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether IP blocking is enabled.
		/// </summary>
		[System.Configuration.ConfigurationProperty("isIPBlockingEnabled", DefaultValue=true, IsRequired=false)]
		public bool IsIPBlockingEnabled
		{
			get { return (bool)this["isIPBlockingEnabled"]; }
			set { this["isIPBlockingEnabled"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating the IP blocking duration.
		/// </summary>
		[System.Configuration.ConfigurationProperty("ipBlockDuration", DefaultValue = "00:30:00", IsRequired = false)]
		public TimeSpan IPBlockDuration
		{
			// The default "00:30:00" is parsed as a TimeSpan of thirty minutes.
			get { return (TimeSpan)this["ipBlockDuration"]; }
			set { this["ipBlockDuration"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating the tarpitting level.
		/// </summary>
		[System.Configuration.ConfigurationProperty("tarpitting", IsRequired = false, DefaultValue = TarpittingLevel.Medium)]
		public TarpittingLevel Tarpitting
		{
			get { return (TarpittingLevel)this["tarpitting"]; }
			set { this["tarpitting"] = value; }
		}

		/// <summary>
		/// Gets or sets a value to declare how many invalid recipients can be sent to this connector in one connection.
		/// </summary>
		[System.Configuration.ConfigurationProperty("maxInvalidRecipients", IsRequired = false, DefaultValue = 3)]
		public int MaxInvalidRecipients
		{
			get { return (int) this["maxInvalidRecipients"]; }
			set { this["maxInvalidRecipients"] = value; }
		}

		/// <summary>
		/// Gets or sets the client identity security requirement.
		/// </summary>
		[System.Configuration.ConfigurationProperty("clientIdentitySecurityRequirement", IsRequired = false, DefaultValue = MailRouting.ClientIdentitySecurityRequirement.None)]
		public ClientIdentitySecurityRequirement ClientIdentitySecurityRequirement
		{
			get { return (ClientIdentitySecurityRequirement) this["clientIdentitySecurityRequirement"]; }
			set { this["clientIdentitySecurityRequirement"] = value; }
		}

		/// <summary>
		/// Gets or sets the certificate thumbprint which should be used to prove the identity of a connected client.
		/// </summary>
		[System.Configuration.ConfigurationProperty("clientIdentityCertificateThumbprint", IsRequired = false)]
		public string ClientIdentityCertificateThumbprint
		{
			get { return (string)this["clientIdentityCertificateThumbprint"]; }
			set { this["clientIdentityCertificateThumbprint"] = value; }
		}

		/// <summary>
		/// 	Gets or sets the name that is returned by EvdaDor in the greeting.
		/// </summary>
		[System.Configuration.ConfigurationProperty("hostNameOverride")]
		public string HostNameOverride
		{
			get { return (string)this["hostNameOverride"]; }
			set { this["hostNameOverride"] = value; }
		}

		/// <summary>
		/// 	Gets a string that uniquely identifies a connector. If two connectors return the same key
		/// 	EvdaDor throws a configuration error.
		/// </summary>
		/// <value>The key.</value>
		public override string Key
		{
			// The key includes name, address and port, so renaming a connector or moving it to
			// another port changes its identity.
			get { return $"Smtp {Name} {Address}:{Port}"; }
		}

		/// <summary>
		/// 	Gets a string that is used in the configuration to identify the connector if the user
		/// 	did not provide one.
		/// </summary>
		protected override string DefaultName
		{
			get
			{
				// IPAddress.Any means the connector listens on every local address, so it gets a
				// generic name instead of a specific address.
				if (!Equals(Address, IPAddress.Any))
				{
					return $"SMTP on {Address}";
				}

				return "SMTP on all addresses";
			}
		}

		/// <summary>
		/// Handles unrecognized attributes.
		/// </summary>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			switch (name)
			{
				// routeLegallyCompliantMails is accepted and ignored so configurations still
				// holding it load without an error.
				case "routeLegallyCompliantMails":
					return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}

		/// <summary>
		/// XML element name (that is also used in the configuration file)
		/// of this class.
		/// </summary>
		public const string ElementName = "smtpReceiveConnector";

		/// <summary>
		/// 	Gets the name of the <see cref="ConfigurationElement" />; that is the
		/// 	name of the XML - element that will be used to load this instance from
		/// 	the configuration file.
		/// </summary>
		/// <returns>
		/// 	the name of the XML -element that will be used to load this instance.
		/// </returns>
		public override string ConfigurationElementName => ElementName;
	}
}
