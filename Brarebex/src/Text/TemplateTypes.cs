namespace Brarebex.Text
{
    /// <summary>
    /// How InternalRazorTemplate.EmbedImage refers to an image.
    /// </summary>
    public enum ImageRenderMode
    {
        /// <summary>
        /// A "cid:" reference to the image attached to the mail.
        /// </summary>
        EmailImage,

        /// <summary>
        /// The image itself inside the src attribute as a "data:" URI.
        /// </summary>
        DataUri,
    }

    public enum TemplateContentType
    {
        Text,
        Html,
    }

    /// <summary>
    /// What renders a mail template: TemplateManager's placeholders or a Razor template.
    /// </summary>
    public enum TemplateEngine
    {
        TemplateManager,
        Razor,
    }

    public enum LineEndingType
    {
        Windows,
        NonWindows,
    }

    public enum LogoAlignment
    {
        Left,
        Center,
        Right,
    }

    /// <summary>
    /// An object XsltTemplate.Transform hands to the stylesheet, whose methods it calls in the
    /// namespace Namespace.
    /// </summary>
    public interface IXmlTransformExtension
    {
        string Namespace { get; }
    }

    /// <summary>
    /// The look of a tenant's mails, read by the templates.
    /// </summary>
    public interface IThemeConfiguration
    {
        int TenantId { get; }
        int Id { get; }
        string FontFamily { get; }
        string FontSize { get; }
        string TextColor { get; }
        string SpotColor { get; }
        string BorderColor { get; }
        string ContentBackgroundColor { get; }
        string LogoBackgroundColor { get; }
        LogoAlignment LogoAlignment { get; }
        string LogoMimeType { get; }
        byte[] Logo { get; }
    }
}
