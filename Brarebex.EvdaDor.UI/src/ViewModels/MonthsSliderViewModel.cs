/*
 * Slider view model over a given set of month counts, labelling each one as years and months
 * through TimeSpanExtension.BuildText.
 */
using System.Collections.Generic;
using Brarebex.EvdaDor.UI.Common;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.ViewModels
{
    /// <summary>
    /// Wrapper class that handles months slider. Use <see cref="ValueValidationViewModel{T}.SaveToModel"/> to retrieve month value.
    /// </summary>
    public class MonthsSliderViewModel : CustomSliderViewModel<int>
    {
        public MonthsSliderViewModel(IEnumerable<int> months)
            : base(months, GetDisplayText)
        {
        }

        public MonthsSliderViewModel(int defaultValue, IEnumerable<int> months)
            : base(defaultValue, months, GetDisplayText)
        {
        }

        private static string GetDisplayText(int value)
        {
            // Integer division splits the count: 30 gives 2 years and 6 months, and 12 gives 1
            // year and 0 months.
            int years = value / 12;
            int months = value - years * 12;
            // int.MaxValue is the infinite entry and gets its own label instead of a
            // years-and-months text.
            if (value == int.MaxValue)
                return Resources.TimeSpanConverter_Infinite;
            return TimeSpanExtension.BuildText(years,
                                               Resources.TimeSpanConverter_Year,
                                               Resources.TimeSpanConverter_Years,
                                               months,
                                               Resources.TimeSpanConverter_Month,
                                               Resources.TimeSpanConverter_Months);
        }
    }
}
