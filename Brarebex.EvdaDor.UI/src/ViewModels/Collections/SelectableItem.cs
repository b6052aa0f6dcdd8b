/*
 * Wraps a value with a selection flag that raises PropertyChanged and then IsSelectedChanged, only
 * when the flag actually changes. Equality and hash code depend only on Value, never on
 * IsSelected, so two wrappers of equal values match in list lookups such as IndexOf.
 */
using System;
using System.ComponentModel;

namespace Brarebex.EvdaDor.UI.ViewModels.Collections
{
    public class SelectableItem<T> : ISelectable, INotifyPropertyChanged
    {
        public event EventHandler IsSelectedChanged;

        private bool _IsSelected;

        public bool IsSelected
        {
            get => _IsSelected;
            set
            {
                // Setting the same value raises no events.
                if (_IsSelected == value)
                {
                    return;
                }

                _IsSelected = value;

                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsSelected)));
                OnIsSelectedChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnIsSelectedChanged(EventArgs e)
        {
            IsSelectedChanged?.Invoke(this, e);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public T Value { get; }

        public SelectableItem(T value)
        {
            Value = value;
        }

        public bool Equals(SelectableItem<T> obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Two null values count as equal.
            if (ReferenceEquals(Value, null) && ReferenceEquals(obj.Value, null))
            {
                return true;
            }

            return object.Equals(Value, obj.Value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact type, so an instance of a subclass never equals this one.
            if (obj.GetType() != typeof(SelectableItem<T>))
            {
                return false;
            }

            return Equals((SelectableItem<T>)obj);
        }

        public override int GetHashCode()
        {
            // A null value hashes to 0, matching the rule that two null values are equal.
            return Value != null ? Value.GetHashCode() : 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
