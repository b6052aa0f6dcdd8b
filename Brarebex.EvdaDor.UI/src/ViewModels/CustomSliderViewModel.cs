/*
 * Maps a sorted list of values onto a slider whose positions run from 1 to the item count,
 * exposing the chosen item and its formatted text. Both Value's setter and LoadFromModel raise
 * change notifications for Value and DisplayText and then ValueChanged, which other view models
 * subscribe to. CustomTimeSpanViewModel fixes the item type to TimeSpan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarebex.EvdaDor.UI.Common;

namespace Brarebex.EvdaDor.UI.ViewModels
{
    public class CustomSliderViewModel<T> : MailGatewayViewModelBase
    {
        private readonly List<T> _Items;

        protected T SelectedItem;
        private readonly Func<T, string> _DisplayTextFormatter;

        public CustomSliderViewModel(IEnumerable<T> items, Func<T, string> displayTextFormatter)
        {
            _DisplayTextFormatter = displayTextFormatter;

            // The items are copied and sorted with the default comparer; the list must not be
            // empty, or reading the first item throws.
            _Items = items.ToList();
            _Items.Sort();

            SelectedItem = _Items[0];
        }

        public CustomSliderViewModel(T defaultValue, IEnumerable<T> items, Func<T, string> displayTextFormatter)
            : this(items, displayTextFormatter)
        {
            LoadFromModel(defaultValue);
        }

        public int Minimum
        {
            get { return 1; }
        }

        public int Maximum
        {
            get { return _Items.Count; }
        }

        public int Value
        {
            // Returns the 1-based position of the first item not smaller than SelectedItem, so a
            // loaded value between items rounds up: with items 1h, 4h, 8h and 5h selected, Value
            // is 3, and any value above 8h also gives 3.
            get
            {
                for (int index = 0; index < _Items.Count; index++)
                {
                    T item = _Items[index];
                    if (Comparer<T>.Default.Compare(SelectedItem, item) <= 0)
                    {
                        return index + 1;
                    }
                }

                return Maximum;
            }
            set
            {
                // Because the getter rounds, setting the position a non-listed value already maps
                // to leaves SelectedItem unchanged.
                if (Value == value)
                {
                    return;
                }

                // Value must lie between Minimum and Maximum, or the list index throws.
                SelectedItem = _Items[value - 1];

                OnPropertyChanged(() => Value);
                OnPropertyChanged(() => DisplayText);

                OnValueChanged();
            }
        }

        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public string DisplayText
        {
            get { return _DisplayTextFormatter(SelectedItem); }
        }

        public void LoadFromModel(T value)
        {
            // The value is stored as given even if it is not in the list, and notifications fire
            // even when it is unchanged.
            SelectedItem = value;

            OnPropertyChanged(() => Value);
            OnPropertyChanged(() => DisplayText);

            OnValueChanged();
        }

        public T SaveToModel()
        {
            return SelectedItem;
        }

    }

    public class CustomTimeSpanViewModel : CustomSliderViewModel<TimeSpan>
    {
        public CustomTimeSpanViewModel(IEnumerable<TimeSpan> timeSpans)
            : base(timeSpans, timeSpan => timeSpan.ConvertToDurationText())
        {
        }

        public CustomTimeSpanViewModel(TimeSpan defaultValue, IEnumerable<TimeSpan> timeSpans)
            : base(defaultValue, timeSpans, timeSpan => timeSpan.ConvertToDurationText())
        {
        }
    }
}
