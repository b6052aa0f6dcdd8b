using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Item to be diplayed in the UI.
	/// </summary>
	public sealed class Visual
	{
		/// <summary>
		/// Gets the content to be displayed.
		/// </summary>
		public string Text { get; private set; }

		/// <summary>
		/// Gets the type of breakline.
		/// </summary>
		public VisualType Type { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="Visual"/> type.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="type">The type.</param>
		public Visual(string text, VisualType type)
		{
			// Null text becomes an empty string, so UI code never has to check Text for null.
			Text = text ?? String.Empty;
			Type = type;
		}
	}
}
