using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents a specific exception stating that the log entry could not be found in the log.
	/// </summary>
	public class LogEntryNotFoundException : ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotFoundException" /> class.
		/// </summary>
		public LogEntryNotFoundException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotFoundException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public LogEntryNotFoundException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryNotFoundException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public LogEntryNotFoundException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
