using System.Globalization;
using Brarebex.EvdaDor.UI.Common;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.ViewModels
{
	/// <summary>
	/// Viewmodel for a textbox that checks for a number between minimum and maximum value.
	/// For converting from a model to a viewmodel, use the <see cref="ValueValidationViewModel{T}.LoadFromModel"/> method. For converting backwards, use the <see cref="ValueValidationViewModel{T}.SaveToModel"/> method.
	/// </summary>
	public sealed class NumberValidationViewModel : ValueValidationViewModel<int?>
	{
		private readonly int _SmallestAllowedValue;
		private readonly int _BiggestAllowedValue;

		/// <summary>
		/// Constructor for the type <see cref="NumberValidationViewModel"/>
		/// </summary>
		/// <param name="smallestAllowedValue">The smallest value to check for in the ValueValidation.</param>
		/// <param name="biggestAllowedValue">The biggest value to check for in the ValueValidation.</param>
		public NumberValidationViewModel(int smallestAllowedValue, int biggestAllowedValue)
			: base(Resources.NumberViewModel_NumberViewModel_PleaseEnterAValidNumberMessage)
		{
			// Equal bounds are allowed and give a range with one value.
			if (biggestAllowedValue < smallestAllowedValue)
			{
				throw new System.ArgumentOutOfRangeException(nameof(biggestAllowedValue), "Must be bigger than '" + nameof(smallestAllowedValue) + "'.");
			}

			_SmallestAllowedValue = smallestAllowedValue;
			_BiggestAllowedValue = biggestAllowedValue;
		}

		protected override bool TryParseValue(string input, out int? output)
		{
			// Parsed with the current culture. Surrounding whitespace, a sign and group separators
			// are accepted; decimals are not, and values outside int fail. Bounds are inclusive:
			// with 1 to 10, " 10 " passes and "11" fails. Any failure outputs null.
			if (int.TryParse(input, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out int number) &&
				number >= _SmallestAllowedValue && number <= _BiggestAllowedValue)
			{
				 output = number;
				return true;
			}
			output = null;
			return false;
		}
	}
}
