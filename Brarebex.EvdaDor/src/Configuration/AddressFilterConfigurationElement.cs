using System;
using System.Configuration;
using System.Linq;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///     Defines a sender address filter.
	/// </summary>
	public class AddressFilterConfigurationElement : ConfigurationElement
	{
		/// <summary>
		///     Gets or sets the sender type.
		/// </summary>
		[ConfigurationProperty("senderType")]
		public AddressFilterType SenderType
		{
			get { return (AddressFilterType)this["senderType"]; }
			set { this["senderType"] = value; }
		}

		/// <summary>
		///     Gets or sets the recipient type.
		/// </summary>
		[ConfigurationProperty("recipientType")]
		public AddressFilterType RecipientType
		{
			get { return (AddressFilterType)this["recipientType"]; }
			set { this["recipientType"] = value; }
		}

		/// <summary>
		///     Gets or sets the addresses.
		/// </summary>
		[ConfigurationProperty("addresses")]
		public AdressFilterMatchCollection Addresses
		{
			get { return (AdressFilterMatchCollection)this["addresses"]; }
		}

		/// <summary>
		///		Checks if the given address is a match for from and to.
		/// </summary>
		/// <param name="tenantId">
		///		The ID of the current tenant.
		/// </param>
		/// <param name="senderType">
		///		The type of the sender to use for matching against <see cref="SenderType"/>.
		/// </param>
		/// <param name="sender">
		///		The sender to use for matching against <see cref="Addresses"/>.
		/// </param>
		/// <param name="recipientType">
		///		The type of the recipient to use for matching against <see cref="RecipientType"/>.
		/// </param>
		/// <param name="recipient">
		///		The recipient to use for matching against <see cref="Addresses"/>.
		/// </param>
		/// <param name="isUserInGroup">
		///		Used to check if the passed user is in the passed group.
		/// </param>
		/// <returns>
		///		<code>true</code> if <paramref name="sender"/> is a match; otherwise <code>false</code>.
		/// </returns>
		public bool IsMatch(int tenantId, AddressFilterType senderType, EmailAddress sender, AddressFilterType recipientType, EmailAddress recipient, Func<int, EmailAddress, string, bool> isUserInGroup)
		{
			// The sender path checks the address entries, passing the recipient along, and the
			// sender type. The recipient type is then checked against RecipientType, which the
			// sender-only overload never consults.
			return IsMatch(tenantId, senderType, sender, recipient, isUserInGroup) && IsMatch(recipientType, RecipientType);
		}

		/// <summary>
		///		Checks if the given address is a match.
		/// </summary>
		/// <param name="tenantId">
		///		The ID of the current tenant.
		/// </param>
		/// <param name="senderType">
		///		The type of the sender to use for matching against <see cref="SenderType"/>.
		/// </param>
		/// <param name="sender">
		///		The sender to use for matching against <see cref="Addresses"/>.
		/// </param>
		/// <param name="isUserInGroup">
		///		Used to check if the passed user is in the passed group.
		/// </param>
		/// <returns>
		///		<code>true</code> if <paramref name="sender"/> is a match; otherwise <code>false</code>.
		/// </returns>
		public bool IsMatch(int tenantId, AddressFilterType senderType, EmailAddress sender, Func<int, EmailAddress, string, bool> isUserInGroup)
		{
			// A null recipient makes each composite entry skip its recipient pattern, so only the
			// sender side of every entry is tested.
			return IsMatch(tenantId, senderType, sender, null, isUserInGroup);
		}

		private bool IsMatch(int tenantId, AddressFilterType senderType, EmailAddress sender, EmailAddress recipient, Func<int, EmailAddress, string, bool> isUserInGroup)
		{
			if (sender == null)
			{
				throw new ArgumentNullException("sender");
			}

			if (isUserInGroup == null)
			{
				throw new ArgumentNullException("isUserInGroup");
			}

			// An empty address list matches every address. Otherwise at least one entry has to
			// match the sender and, when given, the recipient.
			if (Addresses.Count > 0 && !Addresses.Any(entry => entry.IsMatch(tenantId, sender, recipient, isUserInGroup)))
			{
				return false;
			}

			// The default filter type acts as "unknown", so the configured SenderType is not
			// checked at all and only the address entries decide.
			if (senderType != default(AddressFilterType))
			{
				if (!IsMatch(senderType, SenderType))
				{
					return false;
				}
			}

			return true;
		}

		private static bool IsMatch(AddressFilterType actual, AddressFilterType configured)
		{
			// A configured value with no case here, such as the default, accepts any actual type.
			switch (configured)
			{
				case AddressFilterType.LocalAddress:
					if (actual != AddressFilterType.LocalAddress)
					{
						return false;
					}
					break;

				case AddressFilterType.LocalDomain:
					// A local address also lies in a local domain, so LocalDomain accepts both
					// LocalDomain and LocalAddress. LocalAddress accepts only itself.
					if (actual != AddressFilterType.LocalDomain && actual != AddressFilterType.LocalAddress)
					{
						return false;
					}
					break;

				case AddressFilterType.External:
					if (actual != AddressFilterType.External)
					{
						return false;
					}
					break;
			}

			return true;
		}
	}
}
