using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents a specific exception stating that the parameter could not be found in the log.
	/// </summary>
	[Serializable]
	public sealed class ParameterNotFoundException : Exception
	{
		private readonly string _ParameterName;

		/// <summary>
		/// The name of the parameter.
		/// </summary>
		public string ParameterName => _ParameterName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterNotFoundException" /> class.
		/// </summary>
		public ParameterNotFoundException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterNotFoundException" /> class.
		/// </summary>
		/// <param name="parameterName">The name of the parameter.</param>
		/// <param name="message">The message.</param>
		public ParameterNotFoundException(string parameterName, string message) : base(message)
		{
			// The two constructors with a name reject a null or empty name; only the parameterless
			// one leaves ParameterName null.
			if (string.IsNullOrEmpty(parameterName))
			{
				throw new ArgumentNullException("parameterName");
			}

			_ParameterName = parameterName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterNotFoundException" /> class.
		/// </summary>
		/// <param name="parameterName">The name of the parameter.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public ParameterNotFoundException(string parameterName, string message, Exception innerException) : base(message, innerException)
		{
			if (string.IsNullOrEmpty(parameterName))
			{
				throw new ArgumentNullException("parameterName");
			}

			// The name is stored only in this field and is not added to the message text.
			_ParameterName = parameterName;
		}
	}
}
