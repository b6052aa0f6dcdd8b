using System;

using Brarebex.Text;

namespace Brarebex.EvdaDor.Theme
{
	/// <summary>
	///		Represents the theme configuration as a simple data transfer object.
	/// </summary>
	[Serializable]
	[Obsolete("Obsoleted in 14.0", true)]
	public sealed class TemplateThemeConfiguration
	{
		/// <summary>
		/// Gets or sets the font family used in mails.
		/// </summary>
		public string FontFamily { get; set; }

		/// <summary>
		/// Gets or sets the font size used in mails.
		/// </summary>
		public string FontSize { get; set; }

		/// <summary>
		/// Gets or sets the color for text.
		/// </summary>
		public string TextColor { get; set; }

		/// <summary>
		/// Gets or sets the color for important text.
		/// </summary>
		public string SpotColor { get; set; }

		/// <summary>
		/// Gets or sets the border color.
		/// </summary>
		public string BorderColor { get; set; }

		/// <summary>
		/// Gets or sets the color for the content background.
		/// </summary>
		public string ContentBackgroundColor { get; set; }
		
		/// <summary>
		/// Gets or sets the color the logo is rendered with.
		/// </summary>
		public string LogoBackgroundColor { get; set; }


		/// <summary>
		/// Gets or sets how the logo is aligned.
		/// </summary>
		public LogoAlignment LogoAlignment { get; set; }

		/// <summary>
		/// Gets or sets a <see cref="Image"/> that will be displayed in the email.
		/// The maximum resolution is 600 x 200 pixel.
		/// </summary>
		public byte[] Logo { get; set; }
	}
}
