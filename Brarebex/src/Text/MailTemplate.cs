using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.RegularExpressions;


namespace Brarebex.Text
{
  /// <summary>
  /// This class is used in as the body of an Email sent by management via a <see cref="IBrarebexService"/>.
  /// It is used to extract images from the body, since the image itself can't be a part of the body of the email
  /// in the conventional way. Two replacements take place:
  /// <list type="number">
  /// <item><description>
  /// Instead of using a local path to refer to the image, the src-attribute is replaced by a <see href="http://en.wikipedia.org/wiki/MIME#Inline_embedded_content"> Content-Id</see>
  /// </description></item>
  /// <item><description>
  /// The Content-Id acts as a reference between the src-attribute and the itself.
  /// </description></item>
  /// <item><description>
  /// In order to carry the source of the image, the image is treated as an attachment, since attachments can have a Content-Id
  /// </description></item>
  /// </list>
  /// Sample implementation:
  /// <example>
  /// &lt;img src="C:\I\Am\An\Image.png" class="someClass" /&gt;
  /// is transformed to:
  /// &lt;img src="cid:SomeContentId" class="someClass" /&gt;
  /// and:
  /// the file system object attachment with the path "C:\Am\An\Image.png" gets the ContentID SomeContentID
  /// </example>
  /// </summary>
  [Serializable]
  public sealed class MailTemplate
  {
    /// <summary>
    /// Matches only src values made of word characters and a few symbols and ending in png, gif,
    /// bmp, jpg or jpeg, so paths with separators or spaces are left unchanged.
    /// </summary>
    public static readonly Regex ImageFinder = new Regex("(?<=\\<img[^>]*)src=\\\"?(?<url>(\\w|[\\-_!§$%&()=\\{\\}\\[\\]])+(\\.png|\\.gif|\\.bmp|\\.jpg|\\.jpeg))\\\"?(?=.*?\\>)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

    #region Public Properties

    public string SubjectTemplate { get; set; }
    public string Sender { get; set; }
    public string BodyTemplate { get; set; }
    public TemplateContentType? ContentType { get; set; }
    public string IetfLanguageTag { get; set; }
    public TemplateEngine? TemplateEngine { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Runs the replacements first so image paths produced by them are also turned into
    /// attachments.
    /// </summary>
    public string CreateHtmlBody(ReplacementCollection replacements, Action<ImageReference> attachmentProcessor, Func<string, string> pathResolver)
    {
      string processedBody = TemplateManager.ProcessTemplate(BodyTemplate, replacements, true);
      return ConvertImageReferencesToAttachments(processedBody, attachmentProcessor, pathResolver);
    }

    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    public static string ConvertImageReferencesToAttachments(string body, Action<ImageReference> attachmentProcessor, Func<string, string> pathResolver)
    {
      var existingReferences = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      // The dictionary lives for one body only, so a file referenced twice in that body becomes
      // one attachment.
      return ImageFinder.Replace(body, match => EmbedImage(match, attachmentProcessor, existingReferences, pathResolver));
    }

    /// <summary>
    /// Replaces one matched src attribute with a cid reference and reports a new attachment to the
    /// processor.
    /// </summary>
    private static string EmbedImage(Match match, Action<ImageReference> attachmentProcessor, IDictionary<string, string> existingReferences, Func<string, string> pathResolver)
    {
      string uri = match.Groups["url"].Value;
      string absolutePath = pathResolver(uri);
      // A referenced file that cannot be found stops the whole conversion instead of leaving a
      // broken image.
      if (!File.Exists(absolutePath))
      {
        throw new FileNotFoundException("The file " + absolutePath + " was not found. Unable to embed it in the template.", absolutePath);
      }

      string value;
      // Keys are resolved absolute paths, compared ignoring case, so different spellings of the
      // same file share one content ID.
      if (existingReferences.TryGetValue(absolutePath, out value))
      {
        return value;
      }

      string contentId = Guid.NewGuid().ToString();

      // The attachment name is the GUID plus the original extension, for example "<guid>.png".
      string name = contentId + Path.GetExtension(absolutePath);
      attachmentProcessor(new ImageReference(name, contentId, absolutePath));
      value = "src=\"cid:" + contentId + "\"";
      existingReferences[absolutePath] = value;
      return value;
    }

    public string CreateTextBody(ReplacementCollection replacements)
    {
      return TemplateManager.ProcessTemplate(BodyTemplate, replacements, false);
    }

    #endregion
  }
}
