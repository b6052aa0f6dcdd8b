using System;
using System.Configuration;
using System.Text.RegularExpressions;

using Brarebex.Configuration;
using Brarebex.Net;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///     Defines a match pattern.
	/// </summary>
	public sealed class AddressFilterMatchConfigurationElement : ExportableConfigurationElement
	{
		/// <summary>
		///     Gets or sets the matching expression.
		/// </summary>
		[ConfigurationProperty("match")]
		public string Match
		{
			get { return (string)this["match"]; }
			set { this["match"] = value; }
		}

		/// <summary>
		///     Gets or sets the type of the match.
		/// </summary>
		[ConfigurationProperty("type", DefaultValue = AddressMatchType.Pattern)]
		public AddressMatchType Type
		{
			get { return (AddressMatchType)this["type"]; }
			set { this["type"] = value; }
		}

		/// <summary>
		///		Checks if the passed address is a match.
		/// </summary>
		/// <param name="tenantId">
		///		The ID of the current tenant.
		/// </param>
		/// <param name="address">
		///		The address which should be checked.
		/// </param>
		/// <param name="isUserInGroup">
		///		Used to check if passed user is in the passed group.
		/// </param>
		/// <returns>
		///		<code>true</code> if <paramref name="address"/> is a match; otherwise <code>false</code>.
		/// </returns>
		public bool IsMatch(int tenantId, EmailAddress address, Func<int, EmailAddress, string, bool> isUserInGroup)
		{
			if (address == null)
			{
				throw new ArgumentNullException("address");
			}

			if (isUserInGroup == null)
			{
				throw new ArgumentNullException("isUserInGroup");
			}

			switch (Type)
			{
				case AddressMatchType.Pattern:
					// The wildcard is escaped first so that regex metacharacters in it, such as
					// "." or "+", are taken literally. Only the escaped "*" and "?" are then
					// turned back into ".*" and ".".
					string regexMatchValue = Regex.Escape(Match);
					regexMatchValue = regexMatchValue.Replace("\\*", ".*");
					regexMatchValue = regexMatchValue.Replace("\\?", ".");
					regexMatchValue = "^" + regexMatchValue + "$";
					Regex regex = new Regex(regexMatchValue, RegexOptions.IgnoreCase);

					// A null address string is tested as empty, so only a pattern such as "*"
					// matches it.
					if (regex.IsMatch(address.Address ?? string.Empty))
					{
						return true;
					}

					break;

				case AddressMatchType.Group:
					// For groups, Match holds the group name, and membership is left entirely to
					// the caller's delegate.
					return isUserInGroup(tenantId, address, Match);

				case AddressMatchType.None:
					return true;

				default:
					// An enum value not handled above fails loudly instead of silently not
					// matching.
					throw new InvalidOperationException(string.Format("The type {0} is not supported.", Type));
			}

			return false;
		}
	}
}
