using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines a collection of <see cref="AssociatedOwnedDomainConfigurationElement"/>.
	/// </summary>
	[ConfigurationCollection(typeof(AssociatedOwnedDomainConfigurationElement), AddItemName = "domain")]
	public sealed class AssociatedOwnedDomainConfigurationElementCollection : ConfigurationElementCollection<AssociatedOwnedDomainConfigurationElement, string>
	{
		#region Methods

		/// <summary>
		///    Returns the key for the configured element.
		/// </summary>
		/// <param name="element"></param>
		protected override object GetElementKey(AssociatedOwnedDomainConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Domains are keyed by name, so a repeated name counts as a duplicate.
			return element.Name;
		}
		#endregion

		/// <summary>
		///    Gets or sets a flag deciding if the recipients are restricted.
		/// </summary>
		[ConfigurationProperty("isRestricted")]
		public bool IsRestricted
		{
			get { return (bool)this["isRestricted"]; }
			set { this["isRestricted"] = value; }
		}
	}
}
