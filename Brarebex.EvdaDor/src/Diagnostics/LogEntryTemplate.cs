namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// A log message with named placeholders such as "{count:N0}", its id, type and category.
	/// </summary>
	public class LogEntryTemplate
	{
		public LogEntryTemplate(int id, string messageTemplate, LogEntryType type, Category category)
		{
			Id = id;
			MessageTemplate = messageTemplate;
			Type = type;
			Category = category;
		}

		public int Id { get; }

		public string MessageTemplate { get; }

		public LogEntryType Type { get; }

		public Category Category { get; }
	}
}
