namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Which part of an email an archive profile archives.
	/// </summary>
	public enum ArchiveEmails
	{
		None,
		Complete
	}
}
