using System.Configuration;

using Brarebex.EvdaDor.Security.Storage;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Describes an Azure Blob Storage.
	/// </summary>
	public sealed class AzureBlobStorageConfigurationElement : LargeFileStorageConfigurationElement
	{
		/// <summary>
		/// The name of the element in the configuration file.
		/// </summary>
		public const string ElementName = "azureBlobStorage";

		/// <summary>
		/// The name of the storage account. See: https://docs.microsoft.com/en-us/rest/api/storageservices/authentication-for-the-azure-storage-services
		/// </summary>
		[ConfigurationProperty("accountName")]
		public string AccountName
		{
			// The indexer returns null when the attribute is missing.
			get => (string)this["accountName"];
			set => this["accountName"] = value;
		}

		/// <summary>
		/// The shared access key for the storage account. Also known as the Primary or Secondary access key. See: https://docs.microsoft.com/en-us/rest/api/storageservices/authentication-for-the-azure-storage-services
		/// </summary>
		[ConfigurationProperty("accountKey")]
		public string AccountKey
		{
			get => (string)this["accountKey"];
			set => this["accountKey"] = value;
		}

		/// <inheritdoc />
		public override string ConfigurationElementName => ElementName;
	}
}
