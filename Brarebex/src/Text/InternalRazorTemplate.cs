/*
 * Base class for compiled Razor templates. The host calls Initialize and then Execute, and the
 * generated code emits text through Write, WriteLiteral and WriteAttribute. Write(object) and
 * attribute values are HTML-encoded when escaping is on, while TextResult values write themselves
 * unencoded. EmbedImage either registers an image in the shared MailProperties mapping and refers
 * to it by a cid: URL, or inlines it as a base64 data URI.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;

using Brarebex.IO;

namespace Brarebex.Text
{
  public abstract class InternalRazorTemplate<T>
  {
    #region Private Fields

    /// <summary>
    /// A static field in a generic class exists once per closed type T and is shared by all
    /// templates of that model type; Interlocked keeps increments unique across threads.
    /// </summary>
    private static long _GlobalImageCounter;
    private TextWriter _Output;
    private bool _EscapeHtml;

    #endregion

    #region Public Properties

    public T Model { get; private set; }
    public string Layout { get; protected set; }
    public object View { get; private set; }
    public MailProperties Mail { get; private set; }

    /// <summary>
    /// Gets or sets the type of the content.
    /// </summary>
    /// <value>
    /// The type of the content.
    /// </value>
    public TemplateContentType ContentType { get; set; }

    private Func<string> _RenderBodyMethod { get; set; }
    protected IThemeConfiguration Theme { get; private set; }
    protected string TemplatePath { get; private set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Must run before Execute, because every write goes to _Output, which may not be null. A null
    /// renderBodyMethod becomes one that returns an empty string, so RenderBody then writes
    /// nothing.
    /// </summary>
    public void Initialize(T model, TextWriter output, Func<string> renderBodyMethod, object view, MailProperties mailProperties, TemplateContentType contentType, IThemeConfiguration theme, bool escapeHtml, string templatePath)
    {
      Model = model;
      _EscapeHtml = escapeHtml;
      _Output = output ?? throw new ArgumentNullException(nameof(output));
      _RenderBodyMethod = renderBodyMethod ?? (() => string.Empty);
      View = view;
      Mail = mailProperties;
      ContentType = contentType;
      Theme = theme;
      TemplatePath = templatePath;
    }

    public abstract void Execute();

    #endregion

    #region Protected RazorTemplate Methods

    /// <summary>
    /// The body delegate is not called here, only when the returned TextResult is written.
    /// </summary>
    protected TextResult RenderBody()
    {
      return new TextResult(w => w.Write(_RenderBodyMethod()));
    }

    public TextResult EmbedImage(string relativeSource, string title, object additionalProperties = null, ImageRenderMode renderMode = ImageRenderMode.EmailImage)
    {
      string imageSrc;

      if (string.IsNullOrEmpty(relativeSource))
      {
        throw new ArgumentNullException(nameof(relativeSource), $"The source path for the image titled '{title}' must be specified.");
      }

      switch (renderMode)
      {
        case ImageRenderMode.EmailImage:
          // A repeated relativeSource reuses its earlier entry, so an image embedded twice gets
          // one content id and one attachment. Mail must be set for this mode.
          if (!Mail.ImageToContentIdMapping.TryGetValue(relativeSource, out var idTuple))
          {
            // The counter is padded to eight digits, so the 12th image becomes "__Image_00000012".
            var contentId = $"__Image_{Interlocked.Increment(ref _GlobalImageCounter):00000000}";

            // The stream factory runs later: it receives a path resolver, and only then maps
            // relativeSource to a real file and opens it.
            idTuple = (contentId: contentId, stream: pathResolver =>
            {
              string imagePath = pathResolver(relativeSource);
              // Avoid attachment name of "direct path/file title"
              return new NamedStream(Path.GetFileName(imagePath.CleanseFilename()), File.OpenRead(imagePath));
            });

            Mail.ImageToContentIdMapping[relativeSource] = idTuple;
          }

          imageSrc = $"cid:{idTuple.contentId}";
          break;
        case ImageRenderMode.DataUri:
          string mime = string.Empty, allBase64 = string.Empty;
          // Unlike the email mode, this path is taken relative to TemplatePath. A missing file
          // leaves mime and data empty, which gives "data:;base64,".
          string realImagePath = Path.Combine(TemplatePath, relativeSource);
          FileInfo file = new FileInfo(realImagePath);

          if (file.Exists)
          {
            using (var fs = file.OpenRead())
            {
              // The type comes from a separate full read of the file, and the base64 text from the
              // open stream. ImageMimeType throws if the file is not a loadable image.
              mime = ImageMimeDetection.ImageMimeType(File.ReadAllBytes(realImagePath));
              fs.Seek(0, SeekOrigin.Begin);
              allBase64 = Convert.ToBase64String(fs.GetAllBytes());
            }
          }

          imageSrc = $"data:{mime};base64,{allBase64}";
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(renderMode), renderMode, null);
      }

      return new TextResult(w =>
      {
        w.Write("<img src=\"");
        w.Write(imageSrc);

        w.Write("\" alt=\"");
        w.Write(title);

        w.Write("\" title=\"");
        w.Write(title);
        w.Write("\"");

        if (additionalProperties != null)
        {
          WriteAdditionalProperties(additionalProperties, w);
        }

        w.Write(" >");
      });
    }

    public TextResult EmbedImage(byte[] imageContent, string title, object additionalProperties = null, ImageRenderMode renderMode = ImageRenderMode.EmailImage)
    {
      string imageSrc;

      if (imageContent == null)
      {
        throw new ArgumentNullException(nameof(imageContent));
      }

      if (imageContent.Length == 0)
      {
        throw new ArgumentException("Value cannot be an empty collection.", nameof(imageContent));
      }

      switch (renderMode)
      {
        case ImageRenderMode.EmailImage:
          // Each call draws a fresh content id and stores its entry under a new GUID key, so byte
          // images are never merged the way path images are. Each stream request wraps the same
          // array in a new MemoryStream.
          var contentId = $"__Image_{Interlocked.Increment(ref _GlobalImageCounter):00000000}";

          // Hacky key to move the image to Parts right before mail is built.
          // Thus the image is bound after the (template/inline-)image and won't clash
          // in rendering. Required for Forcepoint
          Mail.ImageToContentIdMapping[Guid.NewGuid().ToString()] = (contentId: contentId, stream: pathResolver =>
          {
            // Don't care about name and resolver for an memory based stream
            return new NamedStream(title, new MemoryStream(imageContent));
          });
          imageSrc = $"cid:{contentId}";
          break;
        case ImageRenderMode.DataUri:
          string base64 = Convert.ToBase64String(imageContent);
          // Throws when the bytes are not a loadable image; a loadable format that is not in the
          // list gives null, which leaves the data URI without a type.
          string mime = ImageMimeDetection.ImageMimeType(imageContent);
          imageSrc = $"data:{mime};base64,{base64}";
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(renderMode), renderMode, null);
      }

      return new TextResult(w =>
      {
        w.Write("<img src=\"");
        w.Write(imageSrc);

        w.Write("\" alt=\"");
        w.Write(title);

        w.Write("\" title=\"");
        w.Write(title);
        w.Write("\"");

        if (additionalProperties != null)
        {
          WriteAdditionalProperties(additionalProperties, w);
        }

        w.Write(" >");
      });
    }

    /// <summary>
    /// Writes every public property of an anonymous object as name="value" after a space, for
    /// example new { width = 10 } gives width="10"; the values are not HTML-encoded.
    /// </summary>
    private static void WriteAdditionalProperties(object additionalProperties, TextWriter textWriter)
    {
      var properties = additionalProperties.GetType().GetProperties();

      foreach (var prop in properties)
      {
        textWriter.Write(" {0}=\"{1}\"", prop.Name, prop.GetValue(additionalProperties, null));
      }
    }

    protected void Write(TextResult value)
    {
      if (value == null)
      {
        return;
      }

      value.Write(_Output);
    }

    protected void Write()
    {
    }

    /// <summary>
    /// Writes the prefix, the value's leading text, the value and the suffix; the name itself is
    /// not written. The value is encoded only when escaping is on and value.Item3 is false.
    /// </summary>
    protected void WriteAttribute(string name, Tuple<string, int> value1, Tuple<string, int> value2, Tuple<Tuple<string, int>, Tuple<object, int>, bool> value)
    {
      _Output.Write(value1.Item1);
      _Output.Write(value.Item1.Item1);
      _Output.Write(_EscapeHtml && !value.Item3 ? WebUtility.HtmlEncode(value.Item2.Item1?.ToString()) : value.Item2.Item1);
      _Output.Write(value2.Item1);
    }

    protected TextResult MetaRefresh(int seconds, string url)
    {
      // For seconds 5 and url "/next", this writes <meta http-equiv="refresh"
      // content="5;url=/next"/> and a line break.
      return new TextResult(w => w.WriteLine($"<meta http-equiv=\"refresh\" content=\"{seconds};url={url}\"/>"));
    }

    /// <summary>
    /// A null token3 or token4 counts as empty. token4's flag is not checked, so its value is
    /// encoded whenever escaping is on.
    /// </summary>
    protected void WriteAttribute(string name, Tuple<string, int> token1, Tuple<string, int> token2, Tuple<Tuple<string, int>, Tuple<string, int>, bool> token3, Tuple<Tuple<string, int>, Tuple<object, int>, bool> token4)
    {
      string prefixValue = token3 != null ? token3.Item2.Item1 : string.Empty;
      object attributeValue = token4 != null ? token4.Item2.Item1 : string.Empty;
      string attribute = token1.Item1 + prefixValue + (_EscapeHtml ? WebUtility.HtmlEncode(attributeValue?.ToString()) : attributeValue?.ToString()) + token2.Item1;
      _Output.Write(attribute);
    }

    /// <summary>
    /// When escaping is on, the value is HTML-encoded via ToString. An argument typed as TextResult
    /// at compile time binds to the TextResult overload instead and is not encoded.
    /// </summary>
    protected void Write(object value)
    {
      if (value != null)
      {
        if (_EscapeHtml)
        {
          value = WebUtility.HtmlEncode(value?.ToString());
          if (value == null)
          {
            return;
          }
        }
        WriteLiteral(value?.ToString());
      }
    }

    public void WriteLiteral(object value)
    {
      _Output.Write(value);
    }

    /// <summary>
    /// Wrapping the value in a TextResult sends it to Write(TextResult), which skips HTML encoding.
    /// </summary>
    public TextResult Raw(object value)
    {
      return new TextResult(w => w.Write(value));
    }

    public string NewLine => "\r\n";

    #endregion
  }
}
