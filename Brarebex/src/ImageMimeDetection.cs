/*
 * Maps raw image bytes to a MIME type string by loading them as a GDI+ Bitmap and comparing its
 * RawFormat with the known ImageFormat values, after a header-byte check for WMF. A format that
 * loads but is not in the list gives null.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Brarebex
{
  public static class ImageMimeDetection
  {
    public static string ImageMimeType(byte[] buffer)
    {
      using (var ms = new MemoryStream(buffer))
      {
        // The Bitmap constructor throws ArgumentException when the bytes are not an image GDI+ can
        // load, so such input raises an exception instead of returning null.
        using (var img = new Bitmap(ms))
        {
          // The original WMF headers
          if (buffer[0] == 0xD7 && buffer[1] == 0xCD && buffer[2] == 0xC6 && buffer[3] == 0x9A)
          {
            return "image/x-wmf";
          }

          if (img.RawFormat.Equals(ImageFormat.Jpeg))
          {
            return "image/jpeg";
          }

          if (img.RawFormat.Equals(ImageFormat.Bmp))
          {
            return "image/bmp";
          }

          if (img.RawFormat.Equals(ImageFormat.Emf))
          {
            return "image/emf";
          }

          if (img.RawFormat.Equals(ImageFormat.Exif))
          {
            return "image/exif";
          }

          if (img.RawFormat.Equals(ImageFormat.Gif))
          {
            return "image/gif";
          }

          if (img.RawFormat.Equals(ImageFormat.Icon))
          {
            return "image/icon";
          }

          if (img.RawFormat.Equals(ImageFormat.Png))
          {
            return "image/png";
          }

          if (img.RawFormat.Equals(ImageFormat.Tiff))
          {
            return "image/tiff";
          }
        }
      }
      return null;
    }
  }
}
