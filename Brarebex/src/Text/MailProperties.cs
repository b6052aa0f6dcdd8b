using System;
using System.Collections.Generic;

using Brarebex.IO;
using Brarebex.Net;

namespace Brarebex.Text
{
  /// <summary>
  /// Per-mail state shared by all templates that render one mail, including the images they
  /// collect.
  /// </summary>
  public class MailProperties
  {
    #region Public Properties

    public string Subject { get; set; }
    public EmailAddressWithDisplayName Author { get; set; }
    public Uri RedirectUrl { get; set; }
    public bool TemplateIsAttachment { get; set; }

    /// <summary>
    /// Gets the content identifier and the stream for all images from all templates used in generating in this mail
    /// </summary>
    /// <returns>The Content Ids and the Stream for all images that are stored in all templates used for generating this mail.</returns>
    public IReadOnlyDictionary<string, (string contentId, Func<Func<string, string>, INamedStream> stream)> GetContentIdMappings()
    {
      return ImageToContentIdMapping;
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// Filled by InternalRazorTemplate.EmbedImage during rendering and read when the mail is
    /// assembled.
    /// </summary>
    internal Dictionary<string, (string contentId, Func<Func<string, string>, INamedStream> stream)> ImageToContentIdMapping { get; } =
      new Dictionary<string, (string contentId, Func<Func<string, string>, INamedStream> stream)>();

    #endregion
  }
}
