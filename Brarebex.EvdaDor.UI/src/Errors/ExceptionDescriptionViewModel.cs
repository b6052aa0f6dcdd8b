using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using Brarebex.EvdaDor.UI.Collections;
using Brarebex.EvdaDor.UI.Common;
using Brarebex.EvdaDor.UI.Properties;
using Brarebex.EvdaDor.UI.ViewModels;

#nullable enable

namespace Brarebex.EvdaDor.UI.Errors
{
    /// <summary>
    /// Presentation of a single exception: message, stack trace, detail pairs and full formatted
    /// text.
    /// </summary>
    public sealed class ExceptionDescriptionViewModel : MailGatewayViewModelBase
    {
        public string FriendlyErrorMessage
        {
            get;
        }

        /// <summary>
        /// Project location of the exception.
        /// </summary>
        public string ProgramLocation { get; }

        public ObservableCollection<KeyValuePair<string, string>> DetailList { get; } = new ObservableCollection<KeyValuePair<string, string>>();

        /// <summary>
        /// Static and shared by all instances, with no locking, so registration should finish
        /// before exceptions are formatted from other threads.
        /// </summary>
        private static readonly Dictionary<Type, Func<Exception, ExceptionFormatResult>> _ExceptionFormatters = new Dictionary<Type, Func<Exception, ExceptionFormatResult>>();

        /// <summary>
        /// Formatted exception text.
        /// This includes inner exceptions, stack traces and basic info about the error cause
        /// </summary>
        public string FormattedException { get; }

        /// <summary>
        /// Registers a formatter for exceptions of the type T.
        /// When an exception of exactly the registered type is formatted, 
        /// the formatter will be used instead of the default formatting logic.
        /// If a formatter for the type T exists already, it will be replaced with the new instance. 
        /// </summary>
        /// <typeparam name="T">The type of exceptions to format.</typeparam>
        /// <param name="formatter">The formatter. The delegate will be invoked with an exception of the registered type as its parameter.</param>
        public static void RegisterExceptionFormatter<T>(Func<Exception, ExceptionFormatResult> formatter) where T : Exception
        {
            if (formatter is null)
            {
                throw new ArgumentNullException(nameof(formatter));
            }
            // The indexer replaces an existing entry, so registering a second formatter for the
            // same type keeps only the newest one.
            _ExceptionFormatters[typeof(T)] = formatter;
        }

        public static void ClearExceptionFormatters()
        {
            _ExceptionFormatters.Clear();
        }


        /// <summary>
        /// This path sets no FormattedException, so ToString leaves out that section; DetailList
        /// holds only the type entry.
        /// </summary>
        public ExceptionDescriptionViewModel(string friendlyErrorMessage, string programLocation, string type)
        {
            FriendlyErrorMessage = friendlyErrorMessage;
            ProgramLocation = programLocation;
            DetailList.Add(new KeyValuePair<string, string>(Resources.ExceptionDescriptionViewModel_ExceptionDescriptionViewModel_Type, type));
        }

        public ExceptionDescriptionViewModel(Exception exception)
        {
            if (exception is null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            // Looked up by exact runtime type, so a formatter registered for a base class is not
            // used for derived exceptions.
            if (_ExceptionFormatters.TryGetValue(exception.GetType(), out Func<Exception, ExceptionFormatResult> formatter))
            {
                ExceptionFormatResult formatResult = formatter.Invoke(exception);
                FriendlyErrorMessage = formatResult.FriendlyErrorMessage;
                FormattedException = formatResult.FormattedException;
                DetailList.AddRange(formatResult.Details.Select(entry => new KeyValuePair<string, string>(entry.Item1, entry.Item2)));
            }
            else
            {
                FriendlyErrorMessage = exception.Message.Trim();
                FormattedException = exception.FormatException();
                DetailList.AddRange(exception.CreateAdditionalData(FormatPropertyValue).Select(entry => new KeyValuePair<string, string>(entry.Item1, entry.Item2)));
            }

            // An exception that was never thrown has no stack trace; the location is then empty
            // and ToString omits it.
            ProgramLocation = exception.StackTrace?.Trim() ?? string.Empty;
        }

        private static string FormatPropertyValue(object value)
        {
            // The "(Null)" text keeps a missing value visible in the detail list instead of
            // leaving a blank entry.
            return value?.ToString() ?? "(Null)";
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            // Sections are written in a fixed order, and empty or whitespace-only ones are skipped
            // so the clipboard text has no bare headings.
            if (!string.IsNullOrWhiteSpace(FriendlyErrorMessage))
            {
                builder.AppendLine(Resources.Exception_FormatException_ErrorMessage_Text + ": " + FriendlyErrorMessage);
            }

            if (!string.IsNullOrWhiteSpace(ProgramLocation))
            {
                builder.AppendLine(Resources.Exception_FormatException_ProgramLocation_Text + ": " + ProgramLocation);
            }

            if (DetailList.Count > 0)
            {
                builder.AppendLine(Resources.Exception_FormatException_AdditionalData_Text + ":");
                foreach (KeyValuePair<string, string> detail in DetailList)
                {
                    builder.AppendLine("\t" + detail.Key + ": " + detail.Value);
                }
            }

            if (!string.IsNullOrWhiteSpace(FormattedException))
            {
                builder.AppendLine(Resources.Exception_FormatException_FormattedException_Text + ":");
                // Only the first line is indented; any later lines of the formatted text keep
                // their own indentation.
                builder.AppendLine("\t" + FormattedException);
            }

            return builder.ToString();
        }
    }
}
