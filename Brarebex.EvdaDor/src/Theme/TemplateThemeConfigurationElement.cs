using System;
using System.Configuration;

using Brarebex.Configuration;
using Brarebex.Text;

namespace Brarebex.EvdaDor.Theme
{
	/// <summary>
	///		Represents the theme configuration <see cref="IThemeConfiguration" />.
	/// </summary>
	[Obsolete("Obsoleted in 14.0")]
	public sealed class TemplateThemeConfigurationElement : ExportableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the font family used in mails.
		/// </summary>
		[ConfigurationProperty(name: "fontFamily", DefaultValue = "Calibri,Verdana,Arial")]
		public string FontFamily
		{
			// Defaults to "Calibri,Verdana,Arial" when the attribute is absent.
			get => (string)this[name: "fontFamily"];
			set => this[name: "fontFamily"] = value;
		}

		/// <summary>
		/// Gets or sets the font size used in mails.
		/// </summary>
		[ConfigurationProperty(name: "fontSize", DefaultValue = "16px")]
		public string FontSize
		{
			// Defaults to "16px" when the attribute is absent.
			get => (string)this[name: "fontSize"];
			set => this[name: "fontSize"] = value;
		}

		/// <summary>
		/// Gets or sets the color for text.
		/// </summary>
		[ConfigurationProperty(name: "textColor", DefaultValue = "#000000")]
		public string TextColor
		{
			// Defaults to "#000000" when the attribute is absent.
			get => (string)this[name: "textColor"];
			set => this[name: "textColor"] = value;
		}

		/// <summary>
		/// Gets or sets the color for important text.
		/// </summary>
		[ConfigurationProperty(name: "spotColor", DefaultValue = "#C01B1B")]
		public string SpotColor
		{
			// Defaults to "#C01B1B" when the attribute is absent.
			get => (string)this[name: "spotColor"];
			set => this[name: "spotColor"] = value;
		}

		/// <summary>
		/// Gets or sets the border color.
		/// </summary>
		[ConfigurationProperty(name: "borderColor", DefaultValue = "#d2d6d9")]
		public string BorderColor
		{
			// Defaults to "#d2d6d9" when the attribute is absent.
			get => (string)this[name: "borderColor"];
			set => this[name: "borderColor"] = value;
		}

		/// <summary>
		/// Gets or sets the color for the content background.
		/// </summary>
		[ConfigurationProperty(name: "contentBackground", DefaultValue = "#F8F8F8")]
		public string ContentBackgroundColor
		{
			// The configuration key is "contentBackground", not "contentBackgroundColor", so
			// stored files must keep using that name.
			get => (string)this[name: "contentBackground"];
			set => this[name: "contentBackground"] = value;
		}

		/// <summary>
		/// Gets or sets the color the logo is rendered with.
		/// </summary>
		[ConfigurationProperty(name: "logoBackground", DefaultValue = "#ffffff")]
		public string LogoBackgroundColor
		{
			// The configuration key is "logoBackground", not "logoBackgroundColor".
			get => (string) this[name: "logoBackground"];
			set => this[name: "logoBackground"] = value;
		}

		/// <summary>
		/// Gets or sets where the logo is aligned.
		/// </summary>
		[ConfigurationProperty(name: "logoAlignment", DefaultValue = LogoAlignment.Center)]
		public LogoAlignment LogoAlignment
		{
			// Defaults to LogoAlignment.Center.
			get => (LogoAlignment) this[name: "logoAlignment"];
			set => this[name: "logoAlignment"] = value;
		}

		/// <summary>
		/// Gets or sets the path to the <see cref="Brarebex.Text.Image"/> that shall be displayed in the email.
		/// The maximum resolution is 600 x 200 pixel.
		/// </summary>
		[ConfigurationProperty(name: "logoPath")]
		public string LogoPath
		{
			// Holds a path to the logo, unlike the replicated themes, which carry the logo bytes.
			get => (string) this[name: "logoPath"];
			set => this[name: "logoPath"] = value;
		}

		/// <summary>
		///		Gets or sets a value indicatong whether an existing template configuration has been migrated to use default theme configuration.
		/// </summary>
		[ConfigurationProperty(name: "isConfigurationMigrated", DefaultValue = false)]
		public bool IsConfigurationMigrated
		{
			// Defaults to false, so elements that lack the attribute are treated as not yet
			// migrated.
			get => (bool) this[name: "isConfigurationMigrated"];
			set => this[name: "isConfigurationMigrated"] = value;
		}
	}
}
