using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Brarebex.EvdaDor.UI.Common;

namespace Brarebex.EvdaDor.UI.ViewModels
{
	// ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
	public class ViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Backing store for GetValue and SetValue, keyed by the caller's member name.
		/// </summary>
		private readonly Dictionary<string, object> _PropertyValues = new Dictionary<string, object>();

		/// <summary>
		/// Is fired when properties in the inherited viewmodel changes.
		/// </summary>
		[field: NonSerialized]
		public virtual event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Call this function to notify the UI that the property <paramref name="propertySelector"/> has changed.
		/// </summary>
		/// <typeparam name="T">The Type of the property.</typeparam>
		/// <param name="propertySelector">An expression that identifies the property that has changed.</param>
		protected void OnPropertyChanged<T>(Expression<Func<T>> propertySelector)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(ExpressionExtension.GetPropertyName(propertySelector)));
		}

		protected T GetValue<T>(T defaultValue = default, [CallerMemberName] string propertyName = "")
		{
			// The default value is returned until SetValue stores one for that name; it is never
			// stored itself.
			return (T)(_PropertyValues.TryGetValue(propertyName, out object value) ? value : defaultValue);
		}

		protected bool SetValue<T>(T value, [CallerMemberName] string propertyName = "")
		{
			// An equal value skips both store and event. The first set always stores and raises,
			// even when it equals the default.
			if (_PropertyValues.TryGetValue(propertyName, out object currentValue) &&
				EqualityComparer<T>.Default.Equals((T)currentValue, value))
			{
				return false;
			}

			_PropertyValues[propertyName] = value;

			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

			return true;
		}

		protected T GetValue<T>(Expression<Func<T>> propertySelector)
		{
			return GetValue<T>(default, propertySelector.GetPropertyName());
		}

		protected bool SetValue<T>(T value, Expression<Func<T>> propertySelector)
		{
			return SetValue(value, propertySelector.GetPropertyName());
		}

		/// <summary>
		/// Works on the 64-bit value of the enum. Example: value 0b0101, flag 0b0100, removing
		/// gives 0b0001 and adding gives 0b0101 again.
		/// </summary>
		protected static TEnum SetFlag<TEnum>(bool addFlag, TEnum value, TEnum flag)
		{
			var numValue = Convert.ToInt64(value);
			var numFlag = Convert.ToInt64(flag);

			// Add flag to current value
			if (addFlag)
			{
				numValue = numValue | numFlag;
			}
			// Remove flag from current value
			else
			{
				numValue = numValue & ~numFlag;
			}

			return (TEnum)Enum.ToObject(typeof(TEnum), numValue);
		}

		/// <summary>
		/// Sets a property to a new value.
		/// </summary>
		/// <typeparam name="T">The type of the property.</typeparam>
		/// <param name="propertySelector">An expression that identifies the property to change.</param>
		/// <param name="value">The new value of the property.</param>
		/// <param name="field">A reference to the field to change.</param>
		/// <returns><c>true</c> if the property value changed, otherwise <c>false</c>.</returns>
		protected bool SetPropertyValue<T>(Expression<Func<T>> propertySelector, T value, ref T field)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;

			field = value;

			// The event uses the name from the selector, not the caller's member name.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(ExpressionExtension.GetPropertyName(propertySelector)));

			return true;
		}
	}
}
