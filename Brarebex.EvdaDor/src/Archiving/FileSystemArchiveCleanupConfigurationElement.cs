using Brarebex.EvdaDor.TimerSystem.Extensibility;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// When the timer removes the files of file system archives whose retention period has passed.
	/// </summary>
	public sealed class FileSystemArchiveCleanupConfigurationElement : TimerReference
	{
		/// <inheritdoc />
		public override string ConfigurationElementName => "fileSystemArchiveCleanup";
	}
}
