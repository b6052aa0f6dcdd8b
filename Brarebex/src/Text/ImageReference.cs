/*
 * Immutable record of an image attachment's name, content id and file path. GetContent and
 * GetMimetype each read the whole file again on every call, so both throw if the file is gone.
 */
using System.IO;


namespace Brarebex.Text
{
  public sealed class ImageReference
  {
    public ImageReference(string name, string contentId, string filename)
    {
      Name = name;
      ContentId = contentId;
      Filename = filename;
    }

    public string ContentId { get; }
    public string Name { get; }
    public string Filename { get; }

    public byte[] GetContent()
    {
      return File.ReadAllBytes(Filename);
    }

    public string GetMimetype()
    {
      return ImageMimeDetection.ImageMimeType(File.ReadAllBytes(Filename));
    }
  }
}
