using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a <see cref="System.Configuration.ConfigurationSection"/> for a
	/// <see cref="IdentityConfiguration"/> instance.
	/// </summary>
	public class IdentityConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// OpenOrCreate reads and registers the section under this name. Changing it makes
		/// OpenOrCreate miss sections stored under the old name and create a new one instead.
		/// </summary>
		private const string ConfigurationSectionName = "brarebex.evdador.identityconfiguration";

		/// <summary>
		/// Type of identity provider.
		/// </summary>
		[ConfigurationProperty("type")]
		public IdentityProviderType Type
		{
			get { return (IdentityProviderType)this["type"]; }
			set { this["type"] = value; }
		}

		/// <summary>
		/// Gets or sets the URL at which the EvdaDor ID login server is hosted.
		/// </summary>
		/// <remarks>
		/// This property is only meaningful when <see cref="Type"/> is <see cref="IdentityProviderType.Cloud"/>.
		/// </remarks>
		[ConfigurationProperty("loginEndpoint", IsRequired = false)]
		public string LoginEndpoint
		{
			get { return (string)this["loginEndpoint"]; }
			set { this["loginEndpoint"] = value; }
		}

		/// <summary>
		/// Gets or sets the URL at which the EvdaDor ID identity server is hosted.
		/// </summary>
		/// <remarks>
		/// This property is only meaningful when <see cref="Type"/> is <see cref="IdentityProviderType.Cloud"/>.
		/// </remarks>
		[ConfigurationProperty("identityEndpoint", IsRequired = false)]
		public string IdentityEndpoint
		{
			get { return (string)this["identityEndpoint"]; }
			set { this["identityEndpoint"] = value; }
		}

		/// <summary>
		/// Gets or sets the customer's stack Id.
		/// </summary>
		/// <remarks>
		/// Set to a positive, non-zero value if <see cref="Type"/> is <see cref="IdentityProviderType.Cloud"/>;
		/// set to <c>null</c> if <see cref="Type"/> is <see cref="IdentityProviderType.OnPremise"/>.
		/// </remarks>
		[ConfigurationProperty("stackId", IsRequired = false)]
		public int? StackId
		{
			get { return (int?)this["stackId"]; }
			set { this["stackId"] = value; }
		}

		private static void CopyTo(IdentityConfigurationSection source, IdentityConfigurationSection target)
		{
			// Every property declared on the source is read through the source indexer and written
			// through the target indexer. Properties added to this section later are therefore
			// copied without changes here.
			source.Properties.CopyTo(property => source[property], (property, value) => target[property] = value);
		}

		/// <summary>
		/// Creates a copy of the configuration section.
		/// </summary>
		/// <returns>The copy.</returns>
		[SuppressMessage("Microsoft.Usage", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Consistency with base class")]
		public IdentityConfigurationSection Export()
		{
			// The instance is created from the runtime type, so Export on a derived section
			// returns that derived type. That type needs a public parameterless constructor.
			IdentityConfigurationSection result = (IdentityConfigurationSection)Activator.CreateInstance(GetType());

			CopyTo(this, result);
			return result;
		}

		/// <summary>
		/// Gets the <see cref="IdentityConfigurationSection"/> from the <see cref="IConfigurationManager"/>.
		/// If a section with the name <see cref="ConfigurationSectionName"/> but of a different type
		/// exists, null is returned.
		/// If no section exists, a new is created and registered.
		/// </summary>
		/// <param name="configurationManager">The configuration manager to use.</param>
		/// <exception cref="ArgumentNullException">
		/// if <paramref name="configurationManager"/> is <see langword="null"/>.
		/// </exception>
		/// <returns>The <see cref="IdentityConfigurationSection"/> from the <paramref name="configurationManager"/>.</returns>
		public static IdentityConfigurationSection OpenOrCreate(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new System.ArgumentNullException(nameof(configurationManager));
			}

			// When this returns null, a new section is created and registered under
			// ConfigurationSectionName.
			IdentityConfigurationSection section = configurationManager.GetSection<IdentityConfigurationSection>(ConfigurationSectionName);

			if (section == null)
			{
				// A newly created section defaults to OnPremise, so this path never produces a
				// Cloud setup that has no stack id.
				section = new IdentityConfigurationSection
				{
					Type = IdentityProviderType.OnPremise
				};

				configurationManager.CreateSection(ConfigurationSectionName, section);
			}

			return section;
		}
	}
}
