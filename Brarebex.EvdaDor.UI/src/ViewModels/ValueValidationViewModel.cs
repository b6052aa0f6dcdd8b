using System;
using System.Linq.Expressions;
using Brarebex.EvdaDor.UI.Common;

namespace Brarebex.EvdaDor.UI.ViewModels
{
	/// <summary>
	/// Viewmodel for a value that has to be validated between minimum and maximum value. 
	/// For converting from a model to a viewmodel, use the <see cref="LoadFromModel"/> method. For converting backwards, use the <see cref="SaveToModel"/> method.
	/// </summary>
	/// <typeparam name="T">The value to check for.</typeparam>
	public abstract class ValueValidationViewModel<T> : MailGatewayViewModelBase
	{
		/// <summary>
		/// The value that is validated.
		/// </summary>
		private T _Value;

		/// <summary>
		/// The string representation of the value this viewmodel is handling.
		/// </summary>
		private string _ValueText;

		/// <summary>
		/// Abstract function, that is called everytime the value is changed to validate the value.
		/// </summary>
		/// <param name="input">The Value that is asked to validate.</param>
		/// <param name="output">The valid conversion of the value from the <see cref="string"/> input.</param>
		/// <returns>True if the value is valid. Otherwise false.</returns>
		protected abstract bool TryParseValue(string input, out T output);

		/// <summary>
		/// Is fired every time the value of the valuevalidationviewmodel changes.
		/// </summary>
		public event EventHandler OnValueChanged;

		/// <summary>
		/// Constructor to use from derived class, to instantiate this.
		/// </summary>
		/// <param name="validationError">The validation error message to be shown when value is invalid.</param>
		protected ValueValidationViewModel(string validationError)
		{
			// Null or empty text is never flagged by this rule, even when TryParseValue rejects
			// it; IsValueValid still reports it as invalid.
			RegisterValidationRule(() => ValueText, () =>
													{
														if (!string.IsNullOrEmpty(ValueText) && !IsValueValid())
														{
															return validationError;
														}

														return string.Empty;
													});
		}

		/// <summary>
		/// Property that contains the string representation of the value this viewmodel is handling. This validates the value.
		/// </summary>
		public string ValueText
		{
			get { return _ValueText; }
			set
			{
				// Unchanged text skips parsing and both notifications.
				if (string.Equals(_ValueText, value))
					return;
				_ValueText = value;
				// The parse result is ignored. On failure _Value takes whatever output the parser
				// wrote, which is null in the shown overrides, not the previous valid value.
				TryParseValue(value, out T parsedValue);
				_Value = parsedValue;
				// The value is updated before notifying, so handlers see the new parsed value.
				OnPropertyChanged(() => ValueText);
				OnValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns the <see cref="ValueValidationViewModel{T}"/> cast into the derivate value for the usage in further code.
		/// </summary>
		/// <remarks>Call <see cref="IsValueValid"/> before using this function to make sure, that the value is valid.</remarks>
		/// <returns>The Viewmodel casted as its derived class.</returns>
		public virtual T SaveToModel()
		{
			// Returns the last parse output, so after invalid text this is not the previous valid
			// value.
			return _Value;
		}

		/// <summary>
		/// Initializes the data in the view-<see cref="ValueValidationViewModel{T}">view model</see> with the values from the data model.
		/// </summary>
		/// <param name="value">The model to copy the data from into the view model.</param>
		public void LoadFromModel(T value)
		{
			// Not validated: the value is taken as it is and the text is derived with ToString.
			_Value = value;
			_ValueText = _Value != null ? _Value.ToString() : string.Empty;

			OnPropertyChanged(() => ValueText);
			OnValueChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns true, if the <see cref="ValueValidationViewModel{T}"/> is valid, that means, that the current value of <see cref="ValueValidationViewModel{T}.ValueText"/> is a valid parseable value of the handled derived value.
		/// </summary>
		/// <returns>true, if the value is valid, otherwise false.</returns>
		public bool IsValueValid()
		{
			// Parses the current text again on every call.
			return TryParseValue(ValueText, out T _);
		}
	}
}
