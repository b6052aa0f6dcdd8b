using System;

namespace Brarebex.EvdaDor.UI.Common
{
    public static class TimeSpanExtension
    {
        /// <summary>
        /// Gets a corresponding text for a timespan
        /// </summary>
        /// <param name="timeSpan">The timespan</param>
        /// <param name="showAlwaysAtLeastOneSecond">Sets in case the timespan is less then one second minimal one second is returned</param>
        /// <returns>A text comparable to the timespan</returns>
        public static string ConvertToDurationText(this TimeSpan timeSpan, bool showAlwaysAtLeastOneSecond = false)
        {
            // TimeSpan.MaxValue stands for an unlimited span and is shown as the infinite text.
            if (timeSpan == TimeSpan.MaxValue)
            {
                return Properties.Resources.TimeSpanConverter_Infinite;
            }

            // Calendar units are approximated, with a year as 365 days and a month as 30 days. For
            // example, 400 days shows as 1 year and 1 month, and the remaining 5 days are dropped.
            if (timeSpan.TotalDays >= 365)
            {
                int years = timeSpan.Days / 365;
                int months = (timeSpan.Days - (years * 365)) / 30;
                return BuildText(
                    years,
                    Properties.Resources.TimeSpanConverter_Year,
                    Properties.Resources.TimeSpanConverter_Years,
                    months,
                    Properties.Resources.TimeSpanConverter_Month,
                    Properties.Resources.TimeSpanConverter_Months);
            }

            // Covers 30 to 364 days; 45 days gives 1 month and 15 days.
            if (timeSpan.TotalDays >= 30)
            {
                int months = timeSpan.Days / 30;
                return BuildText(
                    months,
                    Properties.Resources.TimeSpanConverter_Month,
                    Properties.Resources.TimeSpanConverter_Months,
                    timeSpan.Days - (months * 30),
                    Properties.Resources.TimeSpanConverter_Day,
                    Properties.Resources.TimeSpanConverter_Days);
            }

            // From here on only the two largest units are shown and smaller ones are dropped. For
            // example, 1 day, 5 hours and 30 minutes shows as 1 day and 5 hours.
            if (timeSpan.TotalDays >= 1)
            {
                return BuildText(
                    timeSpan.Days,
                    Properties.Resources.TimeSpanConverter_Day,
                    Properties.Resources.TimeSpanConverter_Days,
                    timeSpan.Hours,
                    Properties.Resources.TimeSpanConverter_Hour,
                    Properties.Resources.TimeSpanConverter_Hours);
            }

            if (timeSpan.TotalHours >= 1)
            {
                return BuildText(
                    timeSpan.Hours,
                    Properties.Resources.TimeSpanConverter_Hour,
                    Properties.Resources.TimeSpanConverter_Hours,
                    timeSpan.Minutes,
                    Properties.Resources.TimeSpanConverter_Minute,
                    Properties.Resources.TimeSpanConverter_Minutes);
            }

            if (timeSpan.TotalMinutes >= 1)
            {
                return BuildText(
                    timeSpan.Minutes,
                    Properties.Resources.TimeSpanConverter_Minute,
                    Properties.Resources.TimeSpanConverter_Minutes,
                    timeSpan.Seconds,
                    Properties.Resources.TimeSpanConverter_Second,
                    Properties.Resources.TimeSpanConverter_Seconds);
            }

            // Reaching this point means less than one minute, so Seconds is the whole number of
            // seconds.
            if (timeSpan.Seconds >= 1)
            {
                return FormatUnit(
                    timeSpan.Seconds,
                    Properties.Resources.TimeSpanConverter_Second,
                    Properties.Resources.TimeSpanConverter_Seconds);
            }

            // If we have less than one second we build a number that shows one second to the front end if needed
            if (showAlwaysAtLeastOneSecond)
            {
                return FormatUnit(
                    1,
                    Properties.Resources.TimeSpanConverter_Second,
                    Properties.Resources.TimeSpanConverter_Seconds);
            }

            // This is reached for spans under one second and for negative spans, which fail every
            // check above.
            return FormatUnit(
                0,
                Properties.Resources.TimeSpanConverter_Second,
                Properties.Resources.TimeSpanConverter_Seconds);
        }

        /// <summary>
        /// Builds two number / unit - pairs, that represents a timespan
        /// </summary>
        /// <param name="biggerValue">The bigger value of the previous calculation</param>
        /// <param name="biggerValueIsOneText">The unit text if the bigger value is one</param>
        /// <param name="biggerValueIsNotOneText">The unit text if the bigger value is more than one</param>
        /// <param name="smallerValue">The smaller value of the previous calculation</param>
        /// <param name="smallerValueIsOneText">The unit text if the smaller value is one</param>
        /// <param name="smallerValueIsNotOneText">The unit text if the smaller value is more than one</param>
        /// <returns></returns>
        public static string BuildText(int biggerValue, string biggerValueIsOneText, string biggerValueIsNotOneText, int smallerValue, string smallerValueIsOneText, string smallerValueIsNotOneText)
        {
            // A zero leading unit is left out, so only the smaller pair is shown.
            if (biggerValue == 0)
            {
                return FormatUnit(smallerValue, smallerValueIsOneText, smallerValueIsNotOneText);
            }

            // A zero trailing unit is left out, so 2 hours and 0 minutes shows only the hours.
            if (smallerValue == 0)
            {
                return FormatUnit(biggerValue, biggerValueIsOneText, biggerValueIsNotOneText);
            }

            return $"{FormatUnit(biggerValue, biggerValueIsOneText, biggerValueIsNotOneText)}, {FormatUnit(smallerValue, smallerValueIsOneText, smallerValueIsNotOneText)}";
        }

        /// <summary>
        /// Formats a number unit pair to a string
        /// </summary>
        /// <param name="value">The value of the number</param>
        /// <param name="singularUnit">The unit if the value is one</param>
        /// <param name="pluralUnit">The unit if the value is not one</param>
        /// <returns>A string with a value and a according unit</returns>
        public static string FormatUnit(this int value, string singularUnit, string pluralUnit)
        {
            return $"{value} {value.UnitText(singularUnit, pluralUnit)}";
        }

        public static string UnitText(this int value, string singularUnit, string pluralUnit)
        {
            // Only exactly 1 takes the singular; 0 and every other number take the plural, and a
            // null unit becomes empty text.
            return value == 1 ? singularUnit ?? "" : pluralUnit ?? "";
        }
    }
}
