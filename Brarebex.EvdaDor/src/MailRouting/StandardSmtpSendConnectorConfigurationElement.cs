using System;
using System.Net;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
	/// <summary>
	/// Obsolete send connector that routes over smarthosts or dispatchers; registered under
	/// "connector" in SendConnectorConfigurationElementCollection.
	/// </summary>
	[Serializable]
	// ReSharper disable once InconsistentNaming
	[Obsolete("Obsoleted in 14.0")]
	public sealed class StandardSmtpSendConnectorConfigurationElement : SendConnectorConfigurationElement
	{
		/// <summary>
		/// XML element name (that is also used in the configuration file)
		/// of this class.
		/// </summary>
		public const string ElementName = "connector";

		/// <summary>
		/// Initializes a new instance of the <see cref="StandardSmtpSendConnectorConfigurationElement"/> class.
		/// </summary>
		public StandardSmtpSendConnectorConfigurationElement()
		{
			// ReSharper disable once DoNotCallOverridableMethodsInConstructor
			Initialize();
		}

		/// <summary>
		/// Adds the smarthosts collection and routingMethod at run time rather than by attribute;
		/// the smarthosts default is an empty collection, and routingMethod defaults to
		/// RoutingMethod.None.
		/// </summary>
		private void Initialize()
		{
			// ReSharper disable once DoNotCallOverridableMethodsInConstructor
			Properties.Add(new System.Configuration.ConfigurationProperty("smarthosts", typeof(SmartHostConfigurationCollection), new SmartHostConfigurationCollection()));
			// ReSharper disable once DoNotCallOverridableMethodsInConstructor
			Properties.Add(new System.Configuration.ConfigurationProperty("routingMethod", typeof(RoutingMethod), RoutingMethod.None));
		}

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
		/// 	Gets or sets the connection cost.
		/// </summary>
		[System.Configuration.ConfigurationProperty("cost", DefaultValue = 50)]
		public int Cost
		{
			get { return (int)this["cost"]; }
			set { this["cost"] = value; }
		}

		/// <summary>
		/// 	Gets a collection containing the dispatchers that should be used for the connections.
		/// </summary>
		[System.Configuration.ConfigurationProperty("dispatchers")]
		public DispatcherConfigurationElementCollection Dispatchers
		{
			get { return (DispatcherConfigurationElementCollection)this["dispatchers"]; }
			set { this["dispatchers"] = value; }
		}

		/// <summary>
		/// 	Gets or sets a value indicating whether the mails should be internal or external.
		/// </summary>
		[System.Configuration.ConfigurationProperty("isLocalDelivery")]
		public override bool IsLocalDelivery
		{
			get { return (bool)this["isLocalDelivery"]; }
			set { this["isLocalDelivery"] = value; }
		}

		/// <summary>
		/// 	Gets or sets a collection of namespaces that should be routed over this connector.
		/// </summary>
		[System.Configuration.ConfigurationProperty("namespaces")]
		public ConnectorNamespaceConfigurationElementCollection Namespaces
		{
			get { return (ConnectorNamespaceConfigurationElementCollection)this["namespaces"]; }
			set { this["namespaces"] = value; }
		}

		/// <summary>
		/// Gets a collection of header matches.
		/// </summary>
		[System.Configuration.ConfigurationProperty("headerMatches")]
		public HeaderMatchConfigurationElementCollection HeaderMatches => (HeaderMatchConfigurationElementCollection)this["headerMatches"];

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
		/// Gets or sets a IPv6-, Ipv4- or Null-Address to which EvdaDor binds the socket to as the source address
		/// </summary>
		[System.Configuration.ConfigurationProperty("localIPAddressBinding")]
		[System.ComponentModel.TypeConverter(typeof(IPAddressConverter))]
		public IPAddress LocalIPAddressBinding
		{
			get { return (IPAddress)this["localIPAddressBinding"]; }
			set { this["localIPAddressBinding"] = value; }
		}

		/// <summary>
		/// 	Gets a string that uniquely identifies a connector. If two connectors return the same key
		/// 	EvdaDor throws a configuration error.
		/// </summary>
		/// <value>The key.</value>
		public override string Key => $"SMTP:{Name}";

		/// <summary>
		/// Handles unrecognized attributes.
		/// </summary>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			switch (name)
			{
				// routingMethod is also added as a property in Initialize; if it still arrives
				// here it is accepted and ignored.
				case "routingMethod":
					return true;
				case "routeLegallyCompliantMails":
					return true;
				// Migration of old configuration
				case "connectionType":
					this.IsLocalDelivery = value == "Inbound";
					return true;
			}
			
			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
