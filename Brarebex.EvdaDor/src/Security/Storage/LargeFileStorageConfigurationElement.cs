using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Storage
{
	/// <summary>
	/// Base of the configuration of a store that holds the web portal's large files; each store type
	/// writes itself under its own element name.
	/// </summary>
	public abstract class LargeFileStorageConfigurationElement : SerializableConfigurationElement
	{
	}
}
