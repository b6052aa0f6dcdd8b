/*
 * Replication artifact that carries one tenant's theme settings to the gateway and web portal
 * targets. It holds the same members and null checks as ReplicatedTheme, but receives the tenant
 * id through the TenantBound base constructor instead of storing its own property. Newtonsoft.Json
 * creates it with the [JsonConstructor] constructor, and the IThemeConfiguration constructor
 * routes an existing theme through that same constructor.
 */
using System;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;
using Brarebex.Text;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Theme
{
	/// <summary>
	/// The serializable <see cref="IThemeConfiguration"/>.
	/// </summary>
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)]
	public class ReplicatedThemeArtifact : TenantBound, IThemeConfiguration
	{
		/// <summary>
		/// All values are get-only and are set once in the constructor.
		/// </summary>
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
		public ReplicatedThemeArtifact(int tenantId, int id, string fontFamily, string fontSize, string textColor, string spotColor, string borderColor, string contentBackgroundColor, string logoBackgroundColor, LogoAlignment logoAlignment, string logoMimeType, byte[] logo) :
			base(tenantId)
		{
			Id = id;
			// Each of these seven strings throws ArgumentNullException on null, while LogoMimeType
			// and Logo below are accepted as null.
			FontFamily = fontFamily ?? throw new ArgumentNullException(nameof(fontFamily));
			FontSize = fontSize ?? throw new ArgumentNullException(nameof(fontSize));
			TextColor = textColor ?? throw new ArgumentNullException(nameof(textColor));
			SpotColor = spotColor ?? throw new ArgumentNullException(nameof(spotColor));
			BorderColor = borderColor ?? throw new ArgumentNullException(nameof(borderColor));
			ContentBackgroundColor = contentBackgroundColor ?? throw new ArgumentNullException(nameof(contentBackgroundColor));
			LogoBackgroundColor = logoBackgroundColor ?? throw new ArgumentNullException(nameof(logoBackgroundColor));
			LogoAlignment = logoAlignment;
			LogoMimeType = logoMimeType;
			// The byte array is shared with the caller, not copied.
			Logo = logo;
		}

		/// <nodoc/>
		public ReplicatedThemeArtifact(IThemeConfiguration theme) :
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
