/*
 * Holds an absolute URI that is typed as text and limited to a set of schemes supplied by the
 * caller. Setting UriText runs ValidateUri without error windows, stores the resulting state in
 * Status, caches a parsed Uri only when that state is Valid, and then raises change notifications
 * for Port and OnUriChanged. Port and SaveToModel both read that cache. The registered rule flags
 * non-empty text whose Status is not Valid. ValidateUri with true shows one error window, for the
 * first check that fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using InfiniTec;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.ViewModels
{
	public class AbsoluteUriViewModel : MailGatewayViewModelBase
	{
		private readonly IList<string> _AllowedSchemas;
		private const UriKind Absolute = UriKind.Absolute;
		private Uri _Uri;

		public event EventHandler OnUriChanged;

		public AbsoluteUriViewModel(IEnumerable<string> allowedSchemas)
		{
			// Copied to a list once, so each scheme check reads the same snapshot; a null argument
			// throws here.
			_AllowedSchemas = allowedSchemas.ToList();
			RegisterValidationRule(() => UriText, () =>
				(UriText.IsNotNullOrEmpty() && Status != UriState.Valid) ? "Uri is invalid" : string.Empty);
		}

		public void LoadFromModel(Uri uri)
		{
			UriText = uri?.ToString() ?? string.Empty;
		}

		public UriState ValidateUri(bool displayDefaultErrorWindow)
		{
			if (UriText.IsNullOrEmpty())
			{
				if (displayDefaultErrorWindow)
				{
					ShowErrorWindow(
						Resources.AbsoluteUriViewModel_IsUriValid_EmptyAddressHeadline,
						Resources.AbsoluteUriViewModel_IsUriValid_EmptyAddressMessage,
						true);
				}

				return UriState.Empty;
			}

			Uri parsedUri;
			if (!Uri.TryCreate(UriText, UriKind.Absolute, out parsedUri))
			{
				if (displayDefaultErrorWindow)
				{
					ShowErrorWindow(
						Resources.AbsoluteUriViewModel_IsUriValid_InvalidAddressHeadline,
						Resources.AbsoluteUriViewModel_IsUriValid_InvalidAddressMessage,
						true);
				}
				return UriState.NotParsable;
			}

			if (!_AllowedSchemas.Contains(parsedUri.Scheme, StringComparer.OrdinalIgnoreCase))
			{
				if (displayDefaultErrorWindow)
				{
					ShowErrorWindow(
						Resources.AbsoluteUriViewModel_IsUriValid_InvalidAddressHeadline,
						string.Format(CultureInfo.CurrentCulture,
							Resources.AbsoluteUriViewModel_IsUriValid_InvalidSchemeMessageText,
							_AllowedSchemas
								.Join(Resources.AbsoluteUriViewModel_IsUriValid_InvalidSchemeMessageConcatText, null)),
						true);
				}

				return UriState.InvalidSchema;
			}

			return UriState.Valid;
		}

		public Uri SaveToModel()
		{
			return _Uri;
		}

		public UriState Status
		{
			get => GetValue(UriState.None);
			private set => SetValue(value);
		}

		public string UriText
		{
			get => GetValue<string>();
			set
			{
				if (SetValue(value))
				{
					// This only runs when the text actually changed, and passing false keeps
					// typing from opening error windows.
					Status = ValidateUri(false);

					switch (Status)
					{
						case UriState.Empty:
							_Uri = null;
							break;
						case UriState.Valid:
							_Uri = new Uri(UriText, UriKind.Absolute);
							break;
						default:
							_Uri = null;
							break;
					}

					OnPropertyChanged(() => Port);
					OnUriChanged.Raise(this);
				}
			}
		}

		public int? Port
		{
			get
			{
				switch (Status)
				{
					case UriState.Empty:
						return null;
					case UriState.Valid:
						return _Uri.Port;
					default:
						return null;
				}
			}
		}
	}
}
