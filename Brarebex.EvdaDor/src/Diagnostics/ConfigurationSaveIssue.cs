using System;

using Brarebex.EvdaDor.Properties;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	///   Issue to inform the user whether the configuration could be saved.
	/// </summary>
	public sealed class ConfigurationSaveIssue : IIssue
	{
		private readonly bool _WasSavingSuccessful;

		/// <summary>
		///   Constructor.
		/// </summary>
		public ConfigurationSaveIssue(bool wasSavingSuccessful)
		{
			// The issue's severity is always Error; this flag only chooses between the resolved
			// text and the new text.
			_WasSavingSuccessful = wasSavingSuccessful;
		}

		/// <inheritdoc />
		public Severity Severity => Severity.Error;

		/// <inheritdoc />
		public string Id => "SaveConfiguration";

		/// <inheritdoc />
		public string ClaimResource => "configuration";

		/// <inheritdoc />
		public void Format(FormatAction formatAction)
		{
			// A null format action throws before any text is chosen.
			if (formatAction == null) throw new ArgumentNullException(nameof(formatAction));

			formatAction(_WasSavingSuccessful ? Resources.ConfigurationSaveIssue_Resolved : Resources.ConfigurationSaveIssue_New);
		}
	}
}
