using System;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// This class represents a connection to a service role.
	/// </summary>
	public class ServiceRoleConnectionConfigurationElement : RoleConnectionConfigurationElement, IHttpConnectionConfiguration
	{
		internal const string ElementName = "serviceRole";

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
		/// Gets or sets the service role's hostname.
		/// </summary>
		[ConfigurationProperty("hostName", IsRequired = true)]
		public string HostName
		{
			get
			{
				return (string)this["hostName"];
			}
			set
			{
				this["hostName"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the port the remoting service uses.
		/// </summary>
		[ConfigurationProperty("port", DefaultValue = 6060)]
		public int Port
		{
			get
			{
				return (int)this["port"];
			}
			set
			{
				this["port"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the local machine guid, that is used to create this connection.
		/// </summary>
		[ConfigurationProperty("machineName")]
		public string MachineName
		{
			get
			{
				return (string)this["machineName"];
			}
			set
			{
				this["machineName"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the capabilities of the gateway role (used for web portal filtering).
		/// </summary>
		[ConfigurationProperty("capabilities")]
		public GatewayRoleCapabilities Capabilities
		{
			get
			{
				return (GatewayRoleCapabilities)this["capabilities"];
			}
			set
			{
				this["capabilities"] = value;
			}
		}

		/// <summary>
		/// Shows that this connection is only ephemeral. E.g. for a configuration wizard.
		/// </summary>
		public bool IsEphemeralConnection { get; set; }

		/// <summary>
		/// Fires if an unrecognized attribute is deserialized. Allows custom attributes from external utilities to 
		/// pass without an exception.
		/// </summary>
		/// <param name="name">The attribute name.</param>
		/// <param name="value">The attribute value.</param>
		/// <returns>False if an exception should be thrown. Otherwise true.</returns>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// Accepted and discarded, so files that carry this attribute still load.
			if (name == "isOnLocalHost")
			{
				// Compatiblilty with dashboard WHITE-12915
				return true;
			}
			// The lowercase "hostname" spelling is mapped onto HostName, so files written with
			// that spelling keep their host after the next save under "hostName".
			if (name == "hostname")
			{
				// Compatibility with the dashboard plugin that contained a typo in V10
				HostName = value;
				return true;
			}
			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}

		/// <summary>
		/// Builds the api endpoint for this connection.
		/// </summary>
		public Uri ApiEndpointBaseUrl
		{
			get
			{
				var remotingEndpoint = new UriBuilder(Uri.UriSchemeHttps, HostName, Port + 2, "/api/gateway-role");
				return remotingEndpoint.Uri;
			}
		}

		/// <summary>
		/// Gets the key for this connection.
		/// </summary>
		public override string Key
		{
			get
			{
				// A null key keeps ephemeral connections from sharing a cached connection with a
				// persisted one to the same host.
				if (IsEphemeralConnection)
				{
					return null;
				}
				// The key depends only on the host name, so two entries for the same host with
				// different ports share one key.
				return "ServiceRole:" + HostName;
			}
		}
	}
}
