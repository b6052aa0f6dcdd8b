using System;
using System.Collections.Generic;
using System.Configuration;
using Brarebex.Configuration;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Contains the e-mail domains a public LDAP directory is responsible for.
	/// </summary>
	[ConfigurationCollection(typeof(ApplicableDomainConfigurationElement), AddItemName = "domain")]
	public class ApplicableDomainConfigurationElementCollection : ConfigurationElementCollection<ApplicableDomainConfigurationElement, string>
	{
		/// <summary>
		/// Creates a new <see cref="ApplicableDomainConfigurationElementCollection"/> instance.
		/// </summary>
		public ApplicableDomainConfigurationElementCollection()
		{ 
		}

		/// <summary>
		/// Creates a new <see cref="ApplicableDomainConfigurationElementCollection"/> instance.
		/// </summary>
		/// <param name="items">
		/// The initial items this collection should contain.
		/// </param>
		public ApplicableDomainConfigurationElementCollection([NotNull] IEnumerable<ApplicableDomainConfigurationElement> items) : base(items)
		{ }

		/// <summary>
		/// Gets a key value for the specified element.
		/// </summary>
		/// <returns>
		/// The configuration element key for the specified element. 
		/// </returns>
		/// <param name="element">The <see cref="ApplicableDomainConfigurationElement" /> used to retrieve the configuration element key.</param>
		protected override object GetElementKey([NotNull] ApplicableDomainConfigurationElement element)
		{
			// Configuration keys come from Match, so domains in one collection must be unique and
			// set; the attribute is marked required.
			if (element == null)
				throw new ArgumentNullException(nameof(element));

			// Match is used as the key exactly as configured, with no case folding.
			return element.Match;
		}
	}
}
