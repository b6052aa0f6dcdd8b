using System;
using System.Collections.Generic;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines a collection of mach definitions.
	/// </summary>
	[ConfigurationCollection(typeof(AddressFilterMatchConfigurationElement))]
	public class AdressFilterMatchCollection : ConfigurationElementCollection<CompositeFilterMatchConfigurationElement, string>
	{
		/// <summary>
		///    Initializes a new instance of the <see cref="AdressFilterMatchCollection"/> class.
		/// </summary>
		public AdressFilterMatchCollection()
		{
		}

		/// <summary>
		///    Initializes a new instance of the <see cref="AdressFilterMatchCollection"/> class.
		/// </summary>
		public AdressFilterMatchCollection(IEnumerable<CompositeFilterMatchConfigurationElement> items)
		{
			if (items == null)
			{
				throw new ArgumentNullException("items");
			}

			foreach (var item in items)
			{
				Add(item);
			}
		}

		/// <summary>
		///    Returns the key for the configured element.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		protected override object GetElementKey(CompositeFilterMatchConfigurationElement element)
		{
			// The key joins the sender and recipient type and match text. Two entries with the
			// same four values count as duplicates, whatever their Id is.
			return element.Sender.Type + element.Sender.Match + element.Recipient.Type + element.Recipient.Match;
		}
	}
}
