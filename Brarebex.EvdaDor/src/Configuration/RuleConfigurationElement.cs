using System;
using System.Configuration;
using System.Xml;

using Brarebex.Configuration;
using Brarebex.EvdaDor.MailValidation;
using Brarebex.EvdaDor.MailValidation.Extensibility;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// The rule configuration section.
	/// </summary>
	[Serializable]
	public sealed class RuleConfigurationElement : SerializableConfigurationElement, IEmailRule
	{
		/// <summary>
		/// Gets or set the tenant id
		/// </summary>
		[ConfigurationProperty("tenantId")]
		public int TenantId
		{
			get
			{
				// Unboxes the stored value directly, so the attribute must hold an int; the
				// declaration gives no default, so a missing attribute yields the framework
				// default for int, which is 0.
				return (int)this["tenantId"];
			}

			set
			{
				this["tenantId"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the ID of the rule.
		/// </summary>
		[ConfigurationProperty("id", IsRequired = true)]
		public Guid Id
		{
			get
			{
				// Id is the key used by RuleElementCollection, so two rules with the same Id
				// cannot both live in one collection.
				return (Guid)this["id"];
			}
			set
			{
				this["id"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the validation report enabled flag.
		/// </summary>
		[ConfigurationProperty("isValidationReportEnabled", DefaultValue = true)]
		public bool IsValidationReportEnabled
		{
			get
			{
				return (bool)this["isValidationReportEnabled"];
			}
			set
			{
				this["isValidationReportEnabled"] = value;
			}
		}


		/// <summary>
		/// Gets or sets the policy failure handling
		/// </summary>
		[ConfigurationProperty("policyFailureHandling", IsRequired = false, DefaultValue = PolicyFailureHandling.Auto)]
		public PolicyFailureHandling PolicyFailureHandling
		{
			get
			{
				// Defaults to Auto when the attribute is absent, because the property is not
				// required.
				return (PolicyFailureHandling)this["policyFailureHandling"];
			}
			set
			{
				this["policyFailureHandling"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the execution index of the rule.
		/// </summary>
		[ConfigurationProperty("index", IsRequired = true)]
		public int Index
		{
			get
			{
				// Index is the execution order of the rule and is required, so a rule without it
				// fails to load rather than running in an arbitrary position.
				return (int)this["index"];
			}
			set
			{
				this["index"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the rule.
		/// </summary>
		[ConfigurationProperty("name", IsRequired = true)]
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
		/// Gets or sets the enabled flag of the rule.
		/// </summary>
		[ConfigurationProperty("isEnabled", IsRequired = false, DefaultValue = false)]
		public bool IsEnabled
		{
			get
			{
				return (bool)this["isEnabled"];
			}
			set
			{
				this["isEnabled"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the flag that indicates of the additional content filter actions are enabled or not.
		/// </summary>
		[ConfigurationProperty("isContentFilteringEnabled", IsRequired = false, DefaultValue = true)]
		public bool IsContentFilteringEnabled
		{
			get
			{
				return (bool)this["isContentFilteringEnabled"];
			}
			set
			{
				this["isContentFilteringEnabled"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the level of trust enabled flag of the rule.
		/// </summary>
		[ConfigurationProperty("isLevelOfTrustEnabled", IsRequired = false, DefaultValue = true)]
		public bool IsLevelOfTrustEnabled
		{
			get
			{
				return (bool)this["isLevelOfTrustEnabled"];
			}
			set
			{
				this["isLevelOfTrustEnabled"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the category of the rule.
		/// </summary>
		[ConfigurationProperty("category")]
		public string Category
		{
			get
			{
				return (string)this["category"];
			}
			set
			{
				this["category"] = value;
			}
		}

		/// <summary>
		/// Gets the ip address filters of the rule.
		/// </summary>
		[ConfigurationProperty("ipFilter")]
		public IPFilterConfigurationElement IPFilter
		{
			get
			{
				// There is no setter; callers change the filters of the returned element in place
				// instead of replacing it.
				return (IPFilterConfigurationElement)this["ipFilter"];
			}
		}

		/// <summary>
		/// Gets or sets the address filters of the rule.
		/// </summary>
		[ConfigurationProperty("addressFilter")]
		public AddressFilterConfigurationElement AddressFilter
		{
			get
			{
				return (AddressFilterConfigurationElement)this["addressFilter"];
			}
			set
			{
				this["addressFilter"] = value;
			}
		}

		/// <summary>
		/// Gets the validation parameters of the rule.
		/// </summary>
		[ConfigurationProperty("validation")]
		public ValidationConfigurationElement Validation
		{
			get
			{
				return (ValidationConfigurationElement)this["validation"];
			}
		}

		/// <summary>
		/// Gets or sets the remarks of the rule.
		/// </summary>
		[ConfigurationProperty("remarks")]
		public string Remarks
		{
			get
			{
				return (string)this["remarks"];
			}
			set
			{
				this["remarks"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the property for content encryption
		/// </summary>
		[ConfigurationProperty("isContentEncryptionRequired")]
		public bool IsContentEncryptionRequired
		{
			get
			{
				return (bool)this["isContentEncryptionRequired"];
			}
			set
			{
				this["isContentEncryptionRequired"] = value;
			}
		}

		public ValidationMode Mode
		{
			// These pass-through members read the nested validation element so the rule can
			// satisfy IEmailRule without copying its values.
			get { return Validation.Mode; }
		}

		public int SclRejectionThreshold
		{
			// The validation element spells the member "Treshold", matching the
			// "sclRejectionTreshold" attribute in the files; renaming either side breaks reading
			// existing configuration.
			get { return Validation.SclRejectionTreshold; }
		}

		public ActionReferenceCollection Actions
		{
			get { return Validation.Actions; }
		}

		public FilterReferenceCollection Filters
		{
			get { return Validation.Filters; }
		}

		/// <summary>
		/// The element name.
		/// </summary>
		public override string ConfigurationElementName
		{
			get
			{
				// Rules are written as "add" items inside their collection, not under an element
				// name of their own.
				return "add";
			}
		}

		/// <summary>
		/// Allows to ignore unknown elements from the config file if they were managed externally.
		/// Used to remove an element that was to far to the right in the element collection.
		/// </summary>
		/// <param name="elementName">The name of the current element.</param>
		/// <param name="reader">The xml reader that is currently read.</param>
		/// <returns>True if the element should be ignore; otherwise false.</returns>
		protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
		{
			// These two child elements are accepted and skipped instead of raising a configuration
			// error, so older files that still contain them keep loading.
			if (elementName == "senderFilter" ||
				elementName == "recipientFilter")
			{
				// Closing a subtree reader leaves the reader on the element's last node, where
				// the caller expects it.
				reader.ReadSubtree().Close();
				return true;
			}

			return base.OnDeserializeUnrecognizedElement(elementName, reader);
		}
	}
}
