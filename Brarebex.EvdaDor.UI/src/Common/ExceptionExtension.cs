/*
 * Turns exceptions into text. CreateAdditionalData lists, as name and formatted value, the public
 * properties a derived exception adds beyond those of Exception. FormatException writes the
 * message, type name, the HResult read by reflection, the stack trace and the inner exception's
 * message into one StringBuilder, with labels taken from the resources. An AggregateException is
 * expanded into its inner exceptions, each followed by a dashed line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.Common
{
    public static class ExceptionExtension
    {
        /// <summary>
        /// Looked up once by name through reflection, so GetHResult depends on Exception having a
        /// non-public instance field with this name.
        /// </summary>
        private static readonly FieldInfo _HResultAccessor = typeof(Exception).GetField("_HResult", BindingFlags.Instance | BindingFlags.NonPublic);

        public static IEnumerable<(string key, string value)> CreateAdditionalData(this Exception exception, Func<object, string> propertyFormatter)
        {
            // Properties every Exception has, such as Message and StackTrace, are skipped so only
            // the subtype's own data is reported.
            var defaultProperties = typeof(Exception).GetProperties().Select(info => info.Name).ToArray();

            foreach (PropertyInfo property in exception.GetType().GetProperties())
            {
                // "Item" is excluded case-insensitively because an indexer getter needs an index
                // argument.
                if (!defaultProperties.Contains(property.Name) && !property.Name.Equals("Item", StringComparison.OrdinalIgnoreCase))
                {
                    string key = property.Name;
                    string value;
                    try
                    {
                        object propertyValue = property.GetValue(exception, null);
                        value = propertyFormatter(propertyValue);
                    }
                    catch (TargetParameterCountException ex)
                    {
                        // The message becomes the value instead of ending the enumeration; other
                        // exceptions from a getter or the formatter reach the caller.
                        value = ex.Message;
                    }

                    // Lazy: properties are read only while the caller enumerates.
                    yield return (key, value);
                }
            }
        }

        public static string FormatException(this Exception exception)
        {
            var stringBuilder = new StringBuilder();
            FormatException(exception, stringBuilder);

            return stringBuilder.ToString();
        }

        private static void FormatException(this Exception exception, StringBuilder stringBuilder)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (stringBuilder == null)
            {
                throw new ArgumentNullException(nameof(stringBuilder));
            }

            // Only the inner exceptions are written, not the aggregate's own message; nested
            // aggregates are flattened by recursion.
            if (exception is AggregateException aggregateException)
            {
                foreach (Exception aggregateExceptionInnerException in aggregateException.InnerExceptions)
                {
                    FormatException(aggregateExceptionInnerException, stringBuilder);
                    // Forty hyphens follow each inner exception, the last included.
                    stringBuilder.AppendLine(new string('-', 40));
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(exception.Message))
                {
                    stringBuilder.AppendLine($"{Resources.Exception_FormatException_Message_Text}: {exception.Message}");
                }

                if (!string.IsNullOrWhiteSpace(exception.GetType().FullName))
                {
                    stringBuilder.AppendLine($"{Resources.Exception_FormatException_ErrorType_Text}: {exception.GetType().FullName}");
                }

                // Always written, even when the code is zero.
                stringBuilder.AppendLine($"{Resources.Exception_FormatException_ErrorCode_Text}: {GetHResult(exception)}");

                if (!string.IsNullOrWhiteSpace(exception.StackTrace))
                {
                    stringBuilder.AppendLine($"{Resources.Exception_FormatException_ProgramLocation_Text}: {exception.StackTrace}");
                }

                if (exception.InnerException != null)
                {
                    // Only the direct inner exception's message is added; deeper levels are not.
                    stringBuilder.AppendLine($"{Resources.Exception_FormatException_InnerException_Text}: {exception.InnerException.Message}");
                }
            }
        }

        [CLSCompliant(false)]
        private static uint GetHResult(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            // Reinterprets the signed HResult bits as unsigned, e.g. -2147024809 becomes
            // 2147942487 (0x80070057).
            return (uint)(int)_HResultAccessor.GetValue(exception);
        }
    }
}
