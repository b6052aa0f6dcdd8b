using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents an entry in a log.
	/// </summary>
	public class LogEntry
	{
		/// <summary>
		/// Built lazily on first use and never reset; two threads may race to create it, which only
		/// costs an extra Regex because both instances behave the same.
		/// </summary>
		private static Regex _ParameterChecker;

		private readonly ParameterCollection _Parameters;
		private string _FormattedMessage;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntry" /> class.
		/// </summary>
		/// <param name="template">The template.</param>
		/// <param name="args">The arguments.</param>
		public LogEntry(LogEntryTemplate template, params Parameter[] args)
		{
			// Template is settable later, but FormattedMessage is cached, so changing the template
			// after the message was read has no effect on it.
			Template = template;
			// The collection is keyed by name, so two arguments with the same name make this
			// constructor throw.
			_Parameters = new ParameterCollection(args);
		}

		/// <summary>
		/// Gets or sets a value indicating whether detailed exceptions are enabled.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if detailed exceptions are enabled; otherwise, <c>false</c>.
		/// </value>
		public static bool EnableDetailedExceptions { get; set; }

		/// <summary>
		/// Gets or sets the template.
		/// </summary>
		/// <value>The template.</value>
		public LogEntryTemplate Template { get; set; }

		/// <summary>
		/// Gets the parameters.
		/// </summary>
		/// <value>The parameters.</value>
		public ParameterCollection Parameters => _Parameters;
		
		/// <summary>
		/// Matches "{name}" or "{name:format}"; for "{count:N0}" the param group is "count" and the
		/// formatting group is "N0". Names must be word characters only, so "{a-b}" is left as
		/// literal text.
		/// </summary>
		private static Regex ParameterChecker => _ParameterChecker ?? (_ParameterChecker = new Regex(@"(?<expression>\{
						(?<param>\w+)			#Capture the name of the parameter
						(:(?<formatting>[^}]+))?	#if present, capture the formatting string
						\})
					", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace));

		/// <summary>
		/// Gets the formatted message.
		/// </summary>
		public string FormattedMessage
		{
			// Synchronized locks on the instance, so concurrent readers format the message once
			// and all see the same cached string.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				if (_FormattedMessage == null)
				{
					// Formatting uses the current culture of whichever thread reads first; later
					// reads return that first result.
					_FormattedMessage = ParameterChecker.Replace(Template.MessageTemplate, ParameterReplacer);
				}

				return _FormattedMessage;
			}
		}

		private string ParameterReplacer(Match match)
		{
			// Unknown names are rendered inline rather than thrown, so a template and argument
			// mismatch never stops logging.
			string key = match.Groups["param"].Value;

			if (!_Parameters.TryGetValue(key, out _))
			{
				return "(missing parameter: <" + key + ">)";
			}

			object value = _Parameters[key].Value;

			if (value == null)
			{
				return "(null)";
			}
			// Exceptions ignore any format string; EnableDetailedExceptions is read at format
			// time, and the result is then cached for this entry.
			if (value is Exception)
			{
				if (EnableDetailedExceptions)
				{
					return value.ToString();
				}

				return ((Exception)value).Message;
			}

			var formattable = value as IFormattable;

			if (formattable == null)
			{
				return value.ToString();
			}

			// A template without ":format" passes an empty format string, which IFormattable types
			// treat as their general format.
			return formattable.ToString(match.Groups["formatting"].Value, null);
		}
	}
}
