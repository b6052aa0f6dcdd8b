namespace Brarebex;

/// <summary>
/// Provides features to log installer information.
/// </summary>
public interface IInstallerLogger
{
	/// <summary>
	/// Starts an action with a description.
	/// </summary>
	/// <param name="action">The action.</param>
	/// <param name="description">The description.</param>
	/// <param name="actionDataFormat">The format string for the progress bar.</param>
	void StartAction(string action, string description, string actionDataFormat);
	
	/// <summary>
	/// Logs a message to the file and if needed to the actual installer.
	/// </summary>
	/// <param name="message">The message.</param>
	/// <param name="args">The arguments.</param>
	void LogMessage(string message, params object[] args);
	
	/// <summary>
	/// Report data to the progress bar.
	/// </summary>
	/// <param name="progressBarTicks">The progress bar ticks.</param>
	/// <param name="values">The values.</param>
	void ReportDetails(int progressBarTicks, params string[] values);
}
