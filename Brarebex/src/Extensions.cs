/*
 * Turns a TimeSpan into localized duration text built from its two largest units, and supplies the
 * formatting and plural helpers that this uses. It also offers string cleanup and copying of
 * arrays and objects. CloneObject makes a deep copy by writing the object to memory with
 * DataContractSerializer and reading it back.
 */
namespace Brarebex;

using Brarebex.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;

public static class Extensions
{
    public static string ConvertToDurationText(this TimeSpan timeSpan, bool showAlwaysAtLeastOneSecond = false)
    {
        // TimeSpan.MaxValue stands for an unlimited duration and gets its own text.
        if (timeSpan == TimeSpan.MaxValue)
        {
            return Resources.TimeSpanConverter_Infinite;
        }

        if (timeSpan.TotalDays >= 365)
        {
            // A year counts as 365 days and a month as 30, so 400 days gives 1 year and 35 / 30 =
            // 1 month. The leftover days are dropped.
            var years = timeSpan.Days / 365;
            var months = (timeSpan.Days - years * 365) / 30;

            return BuildText(
                years, Resources.TimeSpanConverter_Year, Resources.TimeSpanConverter_Years,
                months, Resources.TimeSpanConverter_Month, Resources.TimeSpanConverter_Months);
        }

        if (timeSpan.TotalDays >= 30)
        {
            // For 45 days this gives 1 month and 15 days.
            var months = timeSpan.Days / 30;

            return BuildText(
                months, Resources.TimeSpanConverter_Month, Resources.TimeSpanConverter_Months,
                timeSpan.Days - months * 30, Resources.TimeSpanConverter_Day, Resources.TimeSpanConverter_Days);
        }

        if (timeSpan.TotalDays >= 1)
        {
            return BuildText(
                timeSpan.Days, Resources.TimeSpanConverter_Day, Resources.TimeSpanConverter_Days,
                timeSpan.Hours, Resources.TimeSpanConverter_Hour, Resources.TimeSpanConverter_Hours);
        }

        if (timeSpan.TotalHours >= 1)
        {
            return BuildText(
                timeSpan.Hours, Resources.TimeSpanConverter_Hour, Resources.TimeSpanConverter_Hours,
                timeSpan.Minutes, Resources.TimeSpanConverter_Minute, Resources.TimeSpanConverter_Minutes);
        }

        if (timeSpan.TotalMinutes >= 1)
        {
            return BuildText(
                timeSpan.Minutes, Resources.TimeSpanConverter_Minute, Resources.TimeSpanConverter_Minutes,
                timeSpan.Seconds, Resources.TimeSpanConverter_Second, Resources.TimeSpanConverter_Seconds);
        }

        // Negative spans fail every test above and fall through to the final branch, as do spans
        // shorter than one second.
        if (timeSpan.Seconds >= 1)
        {
            return FormatUnit(
                timeSpan.Seconds, Resources.TimeSpanConverter_Second, Resources.TimeSpanConverter_Seconds);
        }

        // Spans under one second read as zero seconds unless the caller asks for at least one.
        return FormatUnit(
            showAlwaysAtLeastOneSecond ? 1 : 0, Resources.TimeSpanConverter_Second, Resources.TimeSpanConverter_Seconds);
    }

    public static string BuildText(
        int biggerValue,
        string biggerValueIsOneText,
        string biggerValueIsNotOneText,
        int smallerValue,
        string smallerValueIsOneText,
        string smallerValueIsNotOneText)
    {
        // A part that is zero is left out, so 2 hours and 0 minutes shows only the hour part.
        if (biggerValue == 0)
        {
            return FormatUnit(
                smallerValue, smallerValueIsOneText, smallerValueIsNotOneText);
        }

        if (smallerValue == 0)
        {
            return FormatUnit(
                biggerValue, biggerValueIsOneText, biggerValueIsNotOneText);
        }

        return FormatUnit(
                   biggerValue, biggerValueIsOneText, biggerValueIsNotOneText) +
               ", " +
               FormatUnit(
                   smallerValue, smallerValueIsOneText, smallerValueIsNotOneText);
    }

    public static string FormatUnit(this int value, string singularUnit, string pluralUnit)
    {
        // Formats the number using the current culture.
        return string.Format("{0} {1}", value, value.UnitText(singularUnit, pluralUnit));
    }

    public static string UnitText(this int value, string singularUnit, string pluralUnit)
    {
        // Only exactly 1 takes the singular; 0 and every other value take the plural. A null unit
        // text becomes empty.
        return value == 1 ? singularUnit ?? "" : pluralUnit ?? "";
    }

    public static string Format(this string text, params object[] args)
    {
        if (text == null) { throw new ArgumentNullException(nameof(text)); }
        return string.Format(text, args);
    }

    public static string RemoveAllSpaces(this string text)
    {
        return text.IsNotNullOrEmpty() ? text.Replace(" ", "") : string.Empty;
    }

	public static T CloneObject<T>(this T instance)
		where T : class
	{
		// Passes an empty list of known types. Use the other overload when the object graph holds
		// derived types that the serializer must be told about.
		return CloneObject(instance, new List<Type>());
	}

	public static T[] GetCopiedArray<T>(this T[] instance)
		where T : struct
	{
		if (instance == null) return null;

		var result = new T[instance.Length];
		// Struct elements are copied by value into a new array of the same length. A null input
		// returns null.
		Array.Copy(instance, result, result.Length);

		return result;
    }

	public static T CloneObject<T>(this T instance, IEnumerable<Type> knownTypes)
		where T : class
	{
		if (instance == null) { throw new ArgumentNullException(nameof(instance)); }
		if (knownTypes == null) { throw new ArgumentNullException(nameof(knownTypes)); }

		var serializer = new DataContractSerializer(typeof(T), knownTypes);
		using var stream = new MemoryStream();

		serializer.WriteObject(stream, instance);
		// The stream must be rewound before ReadObject, or reading would start at the end of the
		// written data.
		stream.Seek(0, SeekOrigin.Begin);

		return (T)serializer.ReadObject(stream);
	}
}
