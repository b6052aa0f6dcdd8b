/*
 * Phone number entry whose description, number and type are fixed by the constructor and read-only
 * from outside; the constructor also derives the icon kind from the type.
 */
namespace Brarebex.MailGateway.OutlookAddIn.Pdf
{
	public class PhoneNumber
	{
		public string Description { get; private set; }
		public string Number { get; private set; }
		public PhoneNumberType Type { get; private set; }
		public PhoneType PhoneIcon { get; private set; }


		public PhoneNumber(string description, string number, PhoneNumberType type)
		{
			Description = description;

			Number = number;

			Type = type;

			// Only MobilePhone maps to Mobile; Fax, None, Other, Telephone and any unlisted value
			// all fall to Landline.
			switch (type)
			{
				case PhoneNumberType.Fax:
					PhoneIcon = PhoneType.Landline;
					break;
				case PhoneNumberType.MobilePhone:
					PhoneIcon = PhoneType.Mobile;
					break;
				case PhoneNumberType.None:
					PhoneIcon = PhoneType.Landline;
					break;
				case PhoneNumberType.Other:
					PhoneIcon = PhoneType.Landline;
					break;
				case PhoneNumberType.Telephone:
					PhoneIcon = PhoneType.Landline;
					break;
				default:
					PhoneIcon = PhoneType.Landline;
					break;
			}
		}
	}
}
