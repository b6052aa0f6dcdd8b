using System;
using System.Configuration;

using Brarebex.Configuration;
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents the configuration of a archive connection.
	/// </summary>
	[Serializable, JsonTypeInformation]
	public abstract class ArchiveConnectionConfigurationElement : SerializableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the name of the connection.
		/// </summary>
		[ConfigurationProperty("name")]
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
		/// Gets or sets the profile configurations.
		/// </summary>
		[ConfigurationProperty("profiles")]
		public ArchiveProfileConfigurationElementCollection Profiles
		{
			get
			{
				return (ArchiveProfileConfigurationElementCollection)this["profiles"];
			}
		}
	}
}
