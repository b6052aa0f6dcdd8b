/*
 * Couples two sliders so the minor value never exceeds the major one, and tracks whether each
 * value is in use. Each slider's ValueChanged leads to CheckValues, which pushes the other slider
 * to the moved value when the order would break and then raises ValuesChanged. The flag setters
 * raise ValuesChanged only when SetValue reports a change.
 */
using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.UI.ViewModels
{
    public abstract class DependentCustomSlidersViewModel<T> : MailGatewayViewModelBase
        where T : struct
    {
        /// <summary>
        /// These defaults are set only by the seven-parameter constructor; the other constructor
        /// leaves them at default(T), which ResetValues then loads.
        /// </summary>
        private readonly T _MinorDefaultValue;
        private readonly bool _UseMinorValue;
        private readonly T _MajorDefaultValue;
        private readonly bool _UseMajorValue;
        private readonly Comparer<T> _Comparer;

        public event EventHandler ValuesChanged;

        public bool UseMinorValue
        {
            get { return GetValue<bool>(); }
            set
            {
                if (SetValue(value))
                {
                    OnValuesChanged();
                }
            }
        }

        protected virtual void OnValuesChanged()
        {
            ValuesChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool UseMajorValue
        {
            get { return GetValue<bool>(); }
            set
            {
                if (SetValue(value))
                {
                    OnValuesChanged();
                }
            }
        }

        public CustomSliderViewModel<T> MinorSlider
        {
            get;
        }

        public CustomSliderViewModel<T> MajorSlider
        {
            get;
        }

        protected DependentCustomSlidersViewModel(T minorDefaultValue, bool useMinorValue, IEnumerable<T> minorItems, T majorDefaultValue, bool useMajorValue, IEnumerable<T> majorItems, Func<T, string> displayTextFormatter)
            : this(useMinorValue, minorItems, useMajorValue, majorItems, displayTextFormatter)
        {
            _MinorDefaultValue = minorDefaultValue;
            _MajorDefaultValue = majorDefaultValue;

            MinorSlider.LoadFromModel(minorDefaultValue);
            MajorSlider.LoadFromModel(majorDefaultValue);
        }

        protected DependentCustomSlidersViewModel(bool useMinorValue, IEnumerable<T> minorItems, bool useMajorValue, IEnumerable<T> majorItems, Func<T, string> displayTextFormatter)
        {
            _UseMinorValue = useMinorValue;
            _UseMajorValue = useMajorValue;

            _Comparer = Comparer<T>.Default;

            // Both sliders start on their first sorted item; the handlers are wired before any
            // default is loaded, so loading defaults already applies the coupling.
            MinorSlider = new CustomSliderViewModel<T>(minorItems, displayTextFormatter);
            MajorSlider = new CustomSliderViewModel<T>(majorItems, displayTextFormatter);

            MinorSlider.ValueChanged += (_, _) => OnMinorSliderChanged();
            MajorSlider.ValueChanged += (_, _) => OnMajorSliderChanged();

            UseMinorValue = _UseMinorValue;
            UseMajorValue = _UseMajorValue;
        }

        private void OnMinorSliderChanged()
        {
            CheckValues(MinorSlider, MajorSlider, result => result > 0);
        }

        private void OnMajorSliderChanged()
        {
            CheckValues(MajorSlider, MinorSlider, result => result < 0);
        }

        public void ResetValues()
        {
            UseMinorValue = _UseMinorValue;
            MinorSlider.LoadFromModel(_MinorDefaultValue);

            UseMajorValue = _UseMajorValue;
            MajorSlider.LoadFromModel(_MajorDefaultValue);
        }

        public void LoadFromModel(T? minorValue, T? majorValue)
        {
            // A null value turns its flag off and leaves that slider on its current value.
            UseMinorValue = minorValue.HasValue;
            if (minorValue.HasValue)
            {
                MinorSlider.LoadFromModel(minorValue.Value);
            }

            UseMajorValue = majorValue.HasValue;
            if (majorValue.HasValue)
            {
                MajorSlider.LoadFromModel(majorValue.Value);
            }
        }

        public void LoadFromModel(T minorValue, T majorValue)
        {
            // Loading minor first can push major up, and loading major afterwards can pull minor
            // down: loading minor 8 and major 4 ends with both at 4.
            MinorSlider.LoadFromModel(minorValue);
            MajorSlider.LoadFromModel(majorValue);
        }

        /// <summary>
        /// Loading the other slider raises its ValueChanged, which re-enters CheckValues with the
        /// roles swapped; the values are then equal, the comparison is 0, and the chain stops, so
        /// ValuesChanged is raised twice for one adjustment.
        /// </summary>
        protected void CheckValues(CustomSliderViewModel<T> changingSlider, CustomSliderViewModel<T> sliderToChange, Func<int, bool> predicate)
        {
            // For the minor slider moving to 8h while major is 4h the comparison is positive, so
            // major is loaded with 8h.
            int result = _Comparer.Compare(changingSlider.SaveToModel(), sliderToChange.SaveToModel());
            if (predicate(result))
            {
                sliderToChange.LoadFromModel(changingSlider.SaveToModel());
            }

            OnValuesChanged();
        }
    }
}
