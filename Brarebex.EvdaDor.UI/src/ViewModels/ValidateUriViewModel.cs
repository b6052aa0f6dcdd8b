using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Brarebex.EvdaDor.UI.Common;
using Brarebex.EvdaDor.UI.Properties;
namespace Brarebex.EvdaDor.UI.ViewModels
{
	public class ValidateUriViewModel : ValueValidationViewModel<Uri>
	{
		private readonly IList<String> _AllowedSchemas;
		const UriKind Absolute = UriKind.Absolute;

		public ValidateUriViewModel(IEnumerable<String> allowedSchemas) : base(Resources.AbsoluteUriViewModel_AbsoluteUriViewModel_UriIsInvalidMessage)
		{
			// Copied into a new list, so later changes to the argument do not affect this
			// instance.
			_AllowedSchemas = allowedSchemas.ToList();
		}

		/// <summary>
		/// Accepts only absolute URIs whose scheme is in the allowed list. Schemes compare ignoring
		/// case, so "HTTPS" matches "https".
		/// </summary>
		protected override Boolean TryParseValue(String input, out Uri output)
		{
			if (String.IsNullOrEmpty(ValueText))
			{
				output = null;
				return false;
			}

			if (!Uri.TryCreate(ValueText, Absolute, out Uri uri))
			{
				output = null;
				return false;
			}

			if (!_AllowedSchemas.Contains(uri.Scheme, StringComparer.OrdinalIgnoreCase))
			{
				output = null;
				return false;
			}

			output = uri;
			return true;
		}

		/// <summary>
		/// Set the value of the <see cref="ValueValidationViewModel{T}.ValueText"/> to the passed string.
		/// </summary>
		/// <param name="uri">The value to set the <see cref="ValueValidationViewModel{T}.ValueText"/> property to. Can also be null.</param>
		public void LoadFromModel(String uri)
		{
			ValueText = uri;
		}


		/// <summary>
		/// Checks if the entered data is valid for an uri and displays an error message if it isn't.
		/// </summary>
		/// <returns>True if the text is valid and false if it is invalid.</returns>
		public bool ValidateAndShowErrorsIfApplicable()
		{
			if (String.IsNullOrEmpty(ValueText))
			{
				MailGatewayViewModelBase.ShowErrorWindow(Resources.AbsoluteUriViewModel_IsUriValid_EmptyAddressHeadline, Resources.AbsoluteUriViewModel_IsUriValid_EmptyAddressMessage);
				return false;
			}
			
			if (!Uri.TryCreate(ValueText, Absolute, out Uri uri))
			{
				MailGatewayViewModelBase.ShowErrorWindow(Resources.AbsoluteUriViewModel_IsUriValid_InvalidAddressHeadline, Resources.AbsoluteUriViewModel_IsUriValid_InvalidAddressMessage);
				return false;
			}

			if (!_AllowedSchemas.Contains(uri.Scheme, StringComparer.OrdinalIgnoreCase))
			{
				MailGatewayViewModelBase.ShowErrorWindow(Resources.AbsoluteUriViewModel_IsUriValid_InvalidAddressHeadline, string.Format(CultureInfo.CurrentCulture, Resources.AbsoluteUriViewModel_IsUriValid_InvalidSchemeMessageText, (_AllowedSchemas.Join(Resources.AbsoluteUriViewModel_IsUriValid_InvalidSchemeMessageConcatText))));
				return false;
			}

			return true;
		}
	}
}
