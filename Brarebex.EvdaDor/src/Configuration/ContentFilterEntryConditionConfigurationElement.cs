using System;
using System.Configuration;
using System.Linq;

using Brarebex.Configuration;
using Brarebex.EvdaDor.Replication.ContentFilter;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines a file condition that is used to check attachment.
	/// </summary>
	[Obsolete("Obsoleted in 14.0", false)]
	public class ContentFilterEntryConditionConfigurationElement : ExportableConfigurationElement
	{
		/// <summary>
		///    Gets or sets a file name match that is used to check the filename of an attachment.
		/// </summary>
		[ConfigurationProperty("fileName")]
		public string FileName
		{
			get { return (string)this["fileName"]; }
			set { this["fileName"] = value; }
		}

		/// <summary>
		///    Gets or sets the minimum size.
		/// </summary>
		[ConfigurationProperty("minimumSize")]
		public long? MinimumSize
		{
			get { return (long?)this["minimumSize"]; }
			set { this["minimumSize"] = value; }
		}

		/// <summary>
		///    Gets or sets the maximum size.
		/// </summary>
		[ConfigurationProperty("maximumSize")]
		public long? MaximumSize
		{
			get { return (long?)this["maximumSize"]; }
			set { this["maximumSize"] = value; }
		}

		/// <summary>
		/// Gets or sets the restiction for the content type.
		/// </summary>
		[ConfigurationProperty("contentTypes")]
		public ContentFilterEntryConditionContentTypeConfigurationElementCollection ContentTypes
		{
			get { return (ContentFilterEntryConditionContentTypeConfigurationElementCollection)this["contentTypes"]; }
			set { this["contentTypes"] = value; }
		}

		/// <summary>
		///     Defines the part where to search for content.
		/// </summary>
		[ConfigurationProperty("scope", DefaultValue = ContentFilterEntryConditionScope.Everywhere)]
		public ContentFilterEntryConditionScope Scope
		{
			get { return (ContentFilterEntryConditionScope)this["scope"]; }
			set { this["scope"] = value; }
		}

		/// <summary>
		///    Gets the key of the element.
		/// </summary>
		/// <returns></returns>
		public string GetKey()
		{
			// The key concatenates every field without separators, so different values can give
			// the same key. For example MinimumSize 12 with MaximumSize 3 and MinimumSize 1 with
			// MaximumSize 23 both yield "123". Null sizes add nothing.
			return FileName
				   + MinimumSize
				   + MaximumSize
				   + Scope
				   + (ContentTypes != null ? string.Join(";", ContentTypes.Select(x => x.Value)) : string.Empty);
		}

		/// <summary>
		///    Handles the deserialization of unknown attributes.
		/// </summary>
		/// <param name="name">The name of the unrecognized attribute.</param>
		/// <param name="value">The value.</param>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// The index attribute is accepted in any letter case and then ignored.
			if (String.Equals(name, "index", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
