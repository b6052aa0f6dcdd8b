using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Represents the configuration element for the smtp configuration.
	/// </summary>
	public sealed class SmtpProtocolConfigurationElement : ExportableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the connection timeouts.
		/// </summary>
		[ConfigurationProperty("connectionTimeouts")]
		public ConnectionTimeoutsConfigurationElement ConnectionTimeouts
		{
			get
			{
				return (ConnectionTimeoutsConfigurationElement)this["connectionTimeouts"];
			}
			set
			{
				this["connectionTimeouts"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the protocol strings.
		/// </summary>
		[ConfigurationProperty("protocolStrings")]
		public ProtocolStringsConfigurationElement ProtocolStrings
		{
			get
			{
				return (ProtocolStringsConfigurationElement)this["protocolStrings"];
			}
			set
			{
				this["protocolStrings"] = value;
			}
		}

		/// <summary>
		/// Gets or sets a flag that indicates if strict single rule mode is enablded.
		/// </summary>
		[ConfigurationProperty("isStrictSingleRuleEnabled")]
		public bool IsStrictSingleRuleEnabled
		{
			get
			{
				return (bool)this["isStrictSingleRuleEnabled"];
			}
			set
			{
				this["isStrictSingleRuleEnabled"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the duration of the duplicate mail detection.
		/// </summary>
		[ConfigurationProperty("duplicateMailDetectionDuration", DefaultValue = "04:00:00")]
		public TimeSpan DuplicateMailDetectionDuration
		{
			get
			{
				// The default string "04:00:00" is converted to a TimeSpan of four hours when the
				// attribute is absent.
				return (TimeSpan)this["duplicateMailDetectionDuration"];
			}
			set
			{
				this["duplicateMailDetectionDuration"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the action on a gateway role timeout occurs
		/// </summary>
		[ConfigurationProperty("validationTimeoutHandling", DefaultValue = ValidationTimeoutHandling.RejectTemporarily)]
		public ValidationTimeoutHandling ValidationTimeoutHandling
		{
			get
			{
				// Temporary rejection is the default when the attribute is absent.
				return (ValidationTimeoutHandling)this["validationTimeoutHandling"];
			}
			set
			{
				this["validationTimeoutHandling"] = value;
			}
		}

		/// <summary>
		/// Gets or sets a flag that indicates if the validation time out handling issue was dismissed
		/// </summary>
		[ConfigurationProperty("isValidationTimeoutHandlingIssueDismissed", DefaultValue = true)]
		public bool IsValidationTimeoutHandlingIssueDismissed
		{
			get
			{
				// Defaults to true, so the issue counts as dismissed unless a file sets it to
				// false explicitly.
				return (bool)this["isValidationTimeoutHandlingIssueDismissed"];
			}
			set
			{
				this["isValidationTimeoutHandlingIssueDismissed"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the flag that indicates if the smtp session is limited to 100 recipients.
		/// </summary>
		[ConfigurationProperty("limitTo100RecipientsPerEmail", DefaultValue = false)]
		public bool LimitTo100RecipientsPerEmail
		{
			get
			{
				return (bool)this["limitTo100RecipientsPerEmail"];
			}
			set
			{
				this["limitTo100RecipientsPerEmail"] = value;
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
			// Accepted and discarded, so imported files that contain this attribute still load;
			// the value is not kept.
			if (name == "maximumMessageSize")
			{
				// Compatility with configuration importer V10, #219187 
				return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
