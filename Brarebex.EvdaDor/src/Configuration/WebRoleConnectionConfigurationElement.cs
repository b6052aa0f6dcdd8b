using System;
using System.ComponentModel;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// This class represents a connection to a web role.
	/// </summary>
	public class WebRoleConnectionConfigurationElement : RoleConnectionConfigurationElement, IHttpConnectionConfiguration
	{
		internal const string ElementName = "webRole";

		/// <summary>
		/// Gets the name of the configuration element. Used as a unique identifier.
		/// </summary>
		public override string ConfigurationElementName
		{
			get
			{
				return ElementName;
			}
		}

		/// <summary>
		/// Gets or sets the url of the web role service.
		/// </summary>
		[ConfigurationProperty("baseUrl")]
		[TypeConverter(typeof(UriTypeConverter))]
		public Uri BaseUrl
		{
			get
			{
				return (Uri)this["baseUrl"];
			}
			set
			{
				this["baseUrl"] = value;
			}
		}

		/// <summary>
		/// Builds the api endpoint for this connection.
		/// </summary>
		public Uri ApiEndpointBaseUrl
		{
			get
			{
				// A BaseUrl of null throws here, so the property must be set before this is read.
				var builder = new UriBuilder(BaseUrl);
				if (!builder.Path.EndsWith("/"))
				{
					builder.Path += "/";
				}
				builder.Path += "api";

				return builder.Uri;
			}
		}

		/// <summary>
		/// Gets the key for this connection.
		/// </summary>
		public override string Key
		{
			get
			{
				// We expect only one web role per installation, so everybody can share the connection
				return "WebRole:" + BaseUrl.Host;
			}
		}

		/// <summary>
		/// Fires if an unrecognized attribute is deserialized. Allows custom attributes from external utilities to 
		/// pass without an exception.
		/// </summary>
		/// <param name="name">The attribute name.</param>
		/// <param name="value">The attribute value.</param>
		/// <returns>False if an exception should be thrown. Otherwise true.</returns>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// Accepted and discarded, so files that still carry this attribute load.
			if (name == "hasCyrenBeenConfigured")
			{
				// Compatibility with V12.1 (now in cyren antispam version config element)
				return true;
			}
			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
