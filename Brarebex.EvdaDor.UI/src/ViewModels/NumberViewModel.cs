/*
 * Binds an integer to editable text within an inclusive range fixed at construction. Number and
 * NumberText write each other's backing field directly, so changing one updates the other without
 * re-entering its setter, and only the Number setter announces the text change. Text that fails to
 * parse or lies outside the range leaves Number null, which the validation rule reports as an
 * error.
 */
using System.Globalization;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.ViewModels
{
	public class NumberViewModel : MailGatewayViewModelBase
	{
		private readonly int _BiggestAllowedValue;
		private readonly int _SmallestAllowedValue;
		private int? _Number;
		private string _NumberText;

		public NumberViewModel(int smallestAllowedValue, int biggestAllowedValue)
		{
			_SmallestAllowedValue = smallestAllowedValue;
			_BiggestAllowedValue = biggestAllowedValue;
			RegisterValidationRule(() => NumberText,
				() => NumberText.IsNotNullOrEmpty() && _Number == null
					? Resources.NumberViewModel_NumberViewModel_PleaseEnterAValidNumberMessage
					: string.Empty);
		}

		public int? Number
		{
			get => _Number;
			set
			{
				if (SetPropertyValue(() => Number, value, ref _Number))
				{
					if (Number != null)
					{
						_NumberText = Number.Value.ToString(CultureInfo.CurrentCulture);
					}
					else
					{
						_NumberText = string.Empty;
					}

					OnPropertyChanged(() => NumberText);
				}
			}
		}
		public string NumberText
		{
			get => _NumberText;
			set
			{
				if (SetPropertyValue(() => NumberText, value, ref _NumberText))
				{
					// AllowThousands with the current culture accepts "1,000" under en-US, but
					// with a range of 1 to 999 it parses and still yields null.
					if (int.TryParse(value, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out int parsedValue) &&
						parsedValue >= _SmallestAllowedValue &&
						parsedValue <= _BiggestAllowedValue)
					{
						_Number = parsedValue;
					}
					else
					{
						_Number = null;
					}
				}
			}
		}

		public bool IsNumberValid()
		{
			if (Number == null)
			{
				return false;
			}

			if (Number.Value < _SmallestAllowedValue ||
				Number.Value > _BiggestAllowedValue)
			{
				return false;
			}

			return true;
		}
	}
}
