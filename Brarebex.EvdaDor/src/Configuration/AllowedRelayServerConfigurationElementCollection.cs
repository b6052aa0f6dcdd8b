using System;
using System.Configuration;
using System.Xml;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines a collection of allowed relay servers.
	/// </summary>
	[ConfigurationCollection(typeof(CorporateMailServerConfigurationElement))]
	[Obsolete("Obsoleted in 14.0. Use ICorporateEmailServerService instead.")]
	public sealed class AllowedRelayServerConfigurationElementCollection : DynamicConfigurationElementCollection<CorporateMailServerConfigurationElement, string>
	{
		/// <summary>
		///    Initializes a new instance of the <see cref="AllowedRelayServerConfigurationElementCollection"/> class.
		/// </summary>
		public AllowedRelayServerConfigurationElementCollection()
		{
		}

		/// <summary>
		/// The element names used in the XML are bound to their element types once per process.
		/// Obsolete warnings are silenced because several of these types are obsolete.
		/// </summary>
		static AllowedRelayServerConfigurationElementCollection()
		{
			#pragma warning disable 618
			RegisterType<CorporateMailSubnetConfigurationElement>("subnet");
			RegisterType<CorporateMailDnsHostConfigurationElement>("dnsHost");
			RegisterType<CorporateMailCertificateConfigurationElement>("certificate");
			RegisterType<CorporateMailOffice365TenantConfigurationElement>("office365");
			RegisterType<CorporateMailAddressConfigurationElement>("mailAddress");
			RegisterType<CorporateSpfProtectedAddressConfigurationElement>("spfProtectedLocalAddress");
			RegisterType<CorporateUsernamePasswordConfigurationElement>("usernamePassword");
			#pragma warning restore 618
		}
		/// <summary>
		///    Returns the key for the configured element.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		protected override object GetElementKey(CorporateMailServerConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			return element.Id;
		}

		/// <summary>
		///    Is called when an unknown element is found.
		/// </summary>
		/// <param name="elementName">The unknown element name.</param>
		/// <param name="reader"></param>
		/// <returns></returns>
		protected override SerializableConfigurationElement OnUnknownElement(string elementName, XmlReader reader)
		{
			// A plain "add" entry is read as a DNS host when it carries a non-empty dnsName
			// attribute, and as a subnet otherwise.
			if (elementName == "add")
			{
				return string.IsNullOrEmpty(reader.GetAttribute("dnsName"))
					? (SerializableConfigurationElement)new CorporateMailSubnetConfigurationElement()
					: new CorporateMailDnsHostConfigurationElement();
			}

			// Null leaves any other unknown element to the base handling.
			return null;
		}

		/// <summary>
		///    Is called if an unrecognized attribute was found while deserializing.
		/// </summary>
		/// <param name="name">The name of the unrecognized attribute.</param>
		/// <param name="value">The value of the unrecognized attribute.</param>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// This attribute is accepted and ignored, so configs that still carry it keep loading
			// instead of failing.
			if (name == "dnsUpdateInterval")
			{
				return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
