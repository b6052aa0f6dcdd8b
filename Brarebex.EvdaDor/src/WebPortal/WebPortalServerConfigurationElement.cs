using System;
using System.ComponentModel;
using System.Configuration;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Configuration element for the Web Portal connection settings.
	/// </summary>
	public sealed class WebPortalServerConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Gets and sets the External service URl used for upload and download.
		/// </summary>
		/// <value>
		/// The external URl.
		/// </value>
		[ConfigurationProperty("externalUrl")]
		[TypeConverter(typeof(UriTypeConverter))]
		public Uri ExternalUrl
		{
			get { return (Uri)this["externalUrl"]; }
			set { this["externalUrl"] = value; }
		}
		/// <summary>
		/// Gets and sets the internal service URl used for upload and download.
		/// </summary>
		/// <value>
		/// The internal URl.
		/// </value>
		[ConfigurationProperty("internalUrl")]
		[TypeConverter(typeof(UriTypeConverter))]
		public Uri InternalUrl
		{
			get { return (Uri)this["internalUrl"]; }
			set { this["internalUrl"] = value; }
		}

		/// <summary>
		/// Gets or sets the ignore missing tenant name placeholder in URL.
		/// </summary>
		/// <value>
		/// The ignore missing tenant name placeholder in URL.
		/// </value>
		[ConfigurationProperty("ignoreMissingTenantNamePlaceholderInUrl", DefaultValue = false)]
		public bool IgnoreMissingTenantNamePlaceholderInUrl
		{
			get { return (bool)this["ignoreMissingTenantNamePlaceholderInUrl"]; }
			set { this["ignoreMissingTenantNamePlaceholderInUrl"] = value; }
		}

		/// <summary>
		/// Gets and sets the type of the upload URl.
		/// </summary>
		/// <value>
		/// The type of the upload URl.
		/// </value>
		[ConfigurationProperty("uploadUrlType", DefaultValue = WebPortalUploadUrl.External)]
		public WebPortalUploadUrl UploadUrlType
		{
			get
			{
				return (WebPortalUploadUrl)this["uploadUrlType"];
			}
			set
			{
				this["uploadUrlType"] = value;
			}
		}

		/// <summary>
		/// Gets and sets the shared secret.
		/// </summary>
		/// <value>
		/// The shared secret.
		/// </value>
		[ConfigurationProperty("sharedSecret")]
		public string SharedSecret
		{
			get { return (string)this["sharedSecret"]; }
			set { this["sharedSecret"] = value; }
		}

		/// <summary>
		/// Gets a value indicating whether an unknown attribute is
		/// encountered during deserialization.
		/// </summary>
		/// <param name="name">
		/// The name of the unrecognized attribute.
		/// </param>
		/// <param name="value">
		/// The value of the unrecognized attribute.
		/// </param>
		/// <returns>
		/// true when an unknown attribute is encountered while deserializing; otherwise, false.
		/// </returns>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// These obsolete storage attributes are accepted and ignored so older configuration
			// files still load instead of failing with an unrecognized attribute error.
			if (name == "clearTextStorageLocationPassword" ||
				name == "storageLocationUserName" ||
				name == "storageLocationPassword" ||
				name == "storageLocation")
				return true;

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
