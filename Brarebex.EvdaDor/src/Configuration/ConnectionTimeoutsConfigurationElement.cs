using System;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///     Defines the timeouts configured for the SMTP core.
	/// </summary>
	public sealed class ConnectionTimeoutsConfigurationElement : ConfigurationElement
	{
		/// <summary>
		///     Defines the timeout an external server has to wait between SMTP commands.
		/// </summary>
		[ConfigurationProperty("clientEnvelopeTimeout", IsRequired = false, DefaultValue = "00:01:00")]
		public TimeSpan ClientEnvelopeTimeout
		{
			get { return (TimeSpan)this["clientEnvelopeTimeout"]; }
			set { this["clientEnvelopeTimeout"] = value; }
		}

		/// <summary>
		///     Defines the timeout an external server has to wait when sending the message body.
		/// </summary>
		[ConfigurationProperty("clientBodyTimeout", IsRequired = false, DefaultValue = "00:05:00")]
		public TimeSpan ClientBodyTimeout
		{
			get { return (TimeSpan)this["clientBodyTimeout"]; }
			set { this["clientBodyTimeout"] = value; }
		}

		/// <summary>
		///     Defines the timeout for SMTP command sent from EvdaDor to an external server.
		/// </summary>
		[ConfigurationProperty("sendTimeout", IsRequired = false, DefaultValue = "00:05:00")]
		public TimeSpan SendTimeout
		{
			get { return (TimeSpan)this["sendTimeout"]; }
			set { this["sendTimeout"] = value; }
		}

		/// <summary>
		///     Defines the timeout for opening a connection to an external server.
		/// </summary>
		[ConfigurationProperty("connectionTimeout", DefaultValue = "00:02:00")]
		public TimeSpan ConnectionTimeout
		{
			// The default is two minutes.
			get { return (TimeSpan)this["connectionTimeout"]; }
			set { this["connectionTimeout"] = value; }
		}

		/// <summary>
		///     Defines the timeout a single recipient has for receiving the mail.
		/// </summary>
		[ConfigurationProperty("totalMessageSendTimeout", DefaultValue = "00:05:00")]
		public TimeSpan TotalMessageSendTimeout
		{
			get { return (TimeSpan)this["totalMessageSendTimeout"]; }
			set { this["totalMessageSendTimeout"] = value; }
		}
	}
}
