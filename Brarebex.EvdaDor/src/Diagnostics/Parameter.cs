namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// A named value for a placeholder of a <see cref="LogEntryTemplate"/>.
	/// </summary>
	public struct Parameter
	{
		/// <summary>
		/// The parameter without name and value.
		/// </summary>
		public static readonly Parameter Zero = new Parameter();

		public Parameter(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }

		public object Value { get; }
	}
}
