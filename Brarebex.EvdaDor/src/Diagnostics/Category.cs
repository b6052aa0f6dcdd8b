namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// A log category.
	/// </summary>
	public class Category
	{
		public Category(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
