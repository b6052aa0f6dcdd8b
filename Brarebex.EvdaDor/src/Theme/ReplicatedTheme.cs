/*
 * Immutable, JSON-serializable copy of one tenant's theme settings, used as replication data.
 * Newtonsoft.Json builds it through the [JsonConstructor] constructor, because the properties have
 * no setters. The second constructor copies each member of an existing IThemeConfiguration through
 * that same constructor, so both paths apply the same null checks.
 */
using System;

using Brarebex.EvdaDor.Replication;
using Brarebex.Text;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Theme
{
	/// <summary>
	/// The serializable <see cref="IThemeConfiguration"/>.
	/// </summary>
	public class ReplicatedTheme : IThemeConfiguration, ITenantBoundReplicationData
	{
		/// <summary>
		/// Stored as given; no range check is made on tenantId or id.
		/// </summary>
		public int TenantId { get; }
		public int Id { get; }
		public string FontFamily { get; }
		public string FontSize { get; }
		public string TextColor { get; }
		public string SpotColor { get; }
		public string BorderColor { get; }
		public string ContentBackgroundColor { get; }
		public string LogoBackgroundColor { get; }
		public LogoAlignment LogoAlignment { get; }
		public string LogoMimeType { get; }
		public byte[] Logo { get; }

		/// <inheritdoc />
		[JsonConstructor]
		public ReplicatedTheme(int tenantId, int id, string fontFamily, string fontSize, string textColor, string spotColor, string borderColor, string contentBackgroundColor, string logoBackgroundColor, LogoAlignment logoAlignment, string logoMimeType, byte[] logo)
		{
			TenantId = tenantId;
			Id = id;
			// The seven font and color strings are required: a null one throws
			// ArgumentNullException naming its parameter, so a JSON payload missing one fails to
			// deserialize.
			FontFamily = fontFamily ?? throw new ArgumentNullException(nameof(fontFamily));
			FontSize = fontSize ?? throw new ArgumentNullException(nameof(fontSize));
			TextColor = textColor ?? throw new ArgumentNullException(nameof(textColor));
			SpotColor = spotColor ?? throw new ArgumentNullException(nameof(spotColor));
			BorderColor = borderColor ?? throw new ArgumentNullException(nameof(borderColor));
			ContentBackgroundColor = contentBackgroundColor ?? throw new ArgumentNullException(nameof(contentBackgroundColor));
			LogoBackgroundColor = logoBackgroundColor ?? throw new ArgumentNullException(nameof(logoBackgroundColor));
			LogoAlignment = logoAlignment;
			// LogoMimeType and Logo may be null; the logo array is kept by reference, not copied.
			LogoMimeType = logoMimeType;
			Logo = logo;
		}

		/// <nodoc/>
		public ReplicatedTheme(IThemeConfiguration theme) :
			this(
				theme.TenantId,
				theme.Id,
				theme.FontFamily,
				theme.FontSize,
				theme.TextColor,
				theme.SpotColor,
				theme.BorderColor,
				theme.ContentBackgroundColor,
				theme.LogoBackgroundColor,
				theme.LogoAlignment,
				theme.LogoMimeType,
				theme.Logo)
		{
		}
	}
}
