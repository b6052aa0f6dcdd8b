using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents a collection of parameters.
	/// </summary>
	public class ParameterCollection : KeyedCollection<string, Parameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterCollection"/> class.
		/// </summary>
		public ParameterCollection()
		{
		}

		/// <summary>
		/// Gets the value of the specified parameter.
		/// </summary>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="parameter">The value of the parameter.</param>
		/// <returns>Returns <c>false</c> in case the parameter not exists, <c>true</c> otherwise.</returns>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="name"/> is <c>null</c> or has zero length.</exception>
		public bool TryGetValue(string name, out Parameter parameter)
		{
			// An empty name is rejected with ArgumentNullException too, not ArgumentException.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			// Contains does a key lookup, so this costs two lookups on a hit.
			if (!Contains(name))
			{
				// The out value on a miss is Parameter.Zero rather than a default, so callers must
				// check the return value before using it.
				parameter = Parameter.Zero;
				return false;
			}

			parameter = this[name];
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterCollection" /> class.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		public ParameterCollection(IEnumerable<Parameter> parameters)
		{
			// A null sequence throws here, and a duplicate name throws when Add reaches it, so the
			// collection holds at most one parameter for each name.
			foreach (Parameter parameter in parameters)
			{
				Add(parameter);
			}
		}

		/// <summary>
		/// When implemented in a derived class, extracts the key from the specified element.
		/// </summary>
		/// <param name="item">The element from which to extract the key.</param>
		/// <returns>The key for the specified element.</returns>
		protected override string GetKeyForItem(Parameter item)
		{
			// Lookups by name go through this key, so a renamed parameter is found only under its
			// new name.
			return item.Name;
		}
	}
}
