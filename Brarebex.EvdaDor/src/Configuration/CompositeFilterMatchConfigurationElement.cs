using System;
using System.Configuration;

using Brarebex.Configuration;
using Brarebex.Net;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///     Defines a match pattern.
	/// </summary>
	public sealed class CompositeFilterMatchConfigurationElement : ExportableConfigurationElement
	{
		/// <inheritdoc />
		[ConfigurationProperty("id", IsRequired = true)]
		public Guid Id
		{
			// IsRequired is satisfied by OnRequiredPropertyNotFound, which supplies a fresh Guid.
			get { return (Guid)this["id"]; }
			set { this["id"] = value; }
		}

		/// <summary>
		///     Gets or sets the matching expression for the sender.
		/// </summary>
		[ConfigurationProperty("sender")]
		public AddressFilterMatchConfigurationElement Sender
		{
			get { return (AddressFilterMatchConfigurationElement)this["sender"]; }
			set { this["sender"] = value; }
		}

		/// <summary>
		///     Gets or sets the matching expression for the recipient.
		/// </summary>
		[ConfigurationProperty("recipient")]
		public AddressFilterMatchConfigurationElement Recipient
		{
			get { return (AddressFilterMatchConfigurationElement)this["recipient"]; }
			set { this["recipient"] = value; }
		}

		/// <summary>
		///		Checks if the passed addresses are a match.
		/// </summary>
		/// <param name="tenantId">
		///		The ID of the current tenant.
		/// </param>
		/// <param name="sender">
		///		The sender which should be checked.
		/// </param>
		/// <param name="recipient">
		///		The recipient which should be checked.
		/// </param>
		/// <param name="isUserInGroup">
		///		Used to check if passed user is in the passed group.
		/// </param>
		/// <returns>
		///		<code>true</code> if <paramref name="sender"/> and <paramref name="recipient"/> are a match; otherwise <code>false</code>.
		/// </returns>
		public bool IsMatch(int tenantId, EmailAddress sender, EmailAddress recipient, Func<int, EmailAddress, string, bool> isUserInGroup)
		{
			if (sender == null)
			{
				throw new ArgumentNullException("sender");
			}

			if (isUserInGroup == null)
			{
				throw new ArgumentNullException("isUserInGroup");
			}

			// A null recipient skips the recipient pattern, so only the sender is tested. The
			// sender is always tested.
			return Sender.IsMatch(tenantId, sender, isUserInGroup) && (recipient == null || Recipient.IsMatch(tenantId, recipient, isUserInGroup));
		}

		/// <inheritdoc />
		protected override object OnRequiredPropertyNotFound(string name)
		{
			if (name == "id")
			{
				// Entries saved without an id get a new random Guid on every load, so their Id is
				// not stable across reads.
				return Guid.NewGuid();
			}

			return base.OnRequiredPropertyNotFound(name);
		}
	}
}
