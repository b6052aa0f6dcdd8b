using System.Collections.Generic;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents a collection of log entries.
	/// </summary>
	public class LogEntryCollection : Dictionary<int, LogEntryTemplate>
	{
		/// <summary>
		/// Every template created through Add gets this same category.
		/// </summary>
		private readonly Category _Category;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntryCollection" /> class.
		/// </summary>
		/// <param name="category">The category.</param>
		public LogEntryCollection(Category category)
		{
			_Category = category;
		}

		/// <summary>
		/// Adds the specified id.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="messageTempate">The message tempate.</param>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public LogEntryTemplate Add(int id, string messageTempate, LogEntryType type)
		{
			// Adding an id that is already present throws from the base dictionary, so ids must be
			// unique within a category.
			LogEntryTemplate item = new LogEntryTemplate(id, messageTempate, type, _Category);
			Add(id, item);

			return item;
		}
	}
}
