using System;
using System.Xml;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
	/// <summary>
	/// A collection of <see cref="SendConnectorConfigurationElement"/>.
	/// </summary>
	[Obsolete("Obsoleted in 14.0")]
	public sealed class SendConnectorConfigurationElementCollection : DynamicConfigurationElementCollection<SendConnectorConfigurationElement, string>
	{
		/// <summary>
		/// Initializes the <see cref="SendConnectorConfigurationElementCollection"/> class.
		/// </summary>
		static SendConnectorConfigurationElementCollection()
		{
			// Each registered name maps an XML element to the concrete connector type created when
			// the collection is loaded; a name missing here reaches OnUnknownElement instead.
			RegisterType<StandardSmtpSendConnectorConfigurationElement>(StandardSmtpSendConnectorConfigurationElement.ElementName);
			RegisterType<DoiSendConnectorConfigurationElement>("doiConnector");
			RegisterType<MentanaClaimsoftDeMailSendConnectorConfigurationElement>("mentanaClaimsoftDeMailSendConnector");
			RegisterType<Office365InboundSendConnectorConfigurationElement>("office365Inbound");
			RegisterType<AS2SendConnectorConfigurationElement>(AS2SendConnectorConfigurationElement.ElementName);
			RegisterType<TelekomDeMailSendConnectorConfigurationElement>(TelekomDeMailSendConnectorConfigurationElement.ElementName);
		}

		/// <summary>
		/// Returns the element key for <paramref name="element"/>.
		/// </summary>
		/// <param name="element"><see cref="SendConnectorConfigurationElement"/> to retrieve the key from.</param>
		/// <returns>A string representing the key of the element.</returns>
		protected override object GetElementKey(SendConnectorConfigurationElement element)
		{
			// The key comes from the element's Key property, so two connectors with the same key
			// collide in this collection.
			return element.Key;
		}

		/// <summary>
		/// 	Handles an unknown element found in the source configuration. Legacy epost connectors are skipped.
		/// </summary>
		/// <param name="elementName">The name of the element that has been found in the source configuration.</param>
		/// <param name="reader">An <see cref="XmlReader" /> that is positioned at the found element.</param>
		/// <returns>Always <c>null</c>.</returns>
		protected override SerializableConfigurationElement OnUnknownElement(string elementName, XmlReader reader)
		{
			// Legacy epost connector elements are consumed by Skip so the reader moves past them
			// and loading continues; any other unknown name is left to the caller with a null
			// result.
			if (string.Equals(elementName, "epostConnector", StringComparison.OrdinalIgnoreCase))
			{
				reader.Skip();
			}

			return null;
		}
	}
}
