using System;
using System.Collections.Generic;
using System.Linq;

using Brarebex.EvdaDor.Legal;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a local user.
	/// </summary>
	[Serializable]
	public sealed class LocalUser
	{
		/// <summary>
		/// Gets or sets the local id for the user.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the username (with wild card) of the user.
		/// </summary>
		public string Username { get; set; }

		/// <summary>
		/// Gets or sets the display name of the user.
		/// </summary>
		public string Displayname { get; set; }

		/// <summary>
		/// Gets or sets a value indicating if the user is enabled. Delivering mail to her
		/// is possible only if the user is enabled.
		/// </summary>
		public bool IsEnabled { get; set; }

		/// <summary>
		/// Gets or sets the title of the user. Example is Mr.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the given name of the user.
		/// </summary>
		public string Givenname { get; set; }

		/// <summary>
		/// Gets or sets the surname/last name of the user.
		/// </summary>
		public string Surname { get; set; }

		/// <summary>
		/// Gets or sets the state/province of the user.
		/// </summary>
		public string StateOrProvince { get; set; }

		/// <summary>
		/// Gets or sets the locality of the user.
		/// </summary>
		public string Locality { get; set; }

		/// <summary>
		/// Gets or sets the organization of the user.
		/// </summary>
		public string Organization { get; set; }

		/// <summary>
		/// Gets or sets the department/organization unit of the user. Example is Development
		/// </summary>
		public string Department { get; set; }

		/// <summary>
		/// Gets or sets a value indicating if the user is editable in the UI.
		/// </summary>
		public bool IsEditable { get; set; }

		/// <summary>
		/// Gets or sets a <see cref="IList{LocalAddress}"/> containing all mail addresses of the <see cref="LocalUser"/>.
		/// </summary>
		public IList<LocalAddress> MailAddresses { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="DeMailPermissions"/>.
		/// </summary>
		public DeMailPermissions DeMailPermissions { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="ContentFilterSetReference"/> that should be used when processing inbound emails for this <see cref="LocalUser"/>.
		/// If the <see cref="LocalUser"/> is not subject to any inbound content filter or uses the regular settings from <see cref="GlobalPartnerSettings"/>,
		/// this property is <c>null</c>.
		/// </summary>
		public ContentFilterSetReference InboundContentFilterSet { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="ContentFilterSetReference"/> that should be used when processing outbound emails for this <see cref="LocalUser"/>.
		/// If the <see cref="LocalUser"/> is not subject to any outbound content filter or uses the regular settings from <see cref="GlobalPartnerSettings"/>,
		/// this property is <c>null</c>.
		/// </summary>
		public ContentFilterSetReference OutboundContentFilterSet { get; set; }

		/// <summary>
		/// Gets or sets the <c>2 character</c> language code that will be used 
		/// in the email hint if the language of message cannot be determined
		/// automatically.
		/// </summary>
		public string EmailHintLanguage { get; set; }
		
		/// <summary>
		/// Gets or sets the list of <c>2 character</c> language code that will be 
		/// used for notifications.
		/// </summary>
		public string[] NotificationLanguages { get; set; }

		/// <summary>
		/// Gets or sets the maximum mails allowed within one hour.
		/// </summary>
		public int? RecipientLimitHourly { get; set; }

		/// <summary>
		/// Gets or sets the maximum mails allowed within 24 hours.
		/// </summary>
		public int? RecipientLimit24Hours { get; set; }

		/// <summary>
		/// Gets a list of custom Fields.
		/// </summary>
		public IEnumerable<CustomField> CustomFields { get; set; }
		
		/// <summary>
		/// Indicates whether this user is a VIP user.
		/// </summary>
		public bool IsVipUser { get; set; }
	}
}
