/*
 * Converts GDI+ icons and bitmaps, and URIs, into WPF image sources, and loads an application
 * resource as a GDI+ bitmap. Bitmaps go through a PNG-encoded memory stream that BitmapFrame
 * decodes, while URIs are loaded through BitmapImage's BeginInit/EndInit pair.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;

namespace Brarebex.EvdaDor.UI
{
    public static class ImageExtension
    {
        public static ImageSource ToImageSource(this Icon icon)
        {
            // The temporary bitmap is disposed after conversion; the PNG bytes in the stream carry
            // the pixels.
            using (Bitmap bitmap = icon.ToBitmap())
            {
                return ToImageSource(bitmap);
            }
        }

        public static ImageSource ToImageSource(this Bitmap image)
        {
            if (image == null)
            {
                throw new ArgumentNullException(nameof(image));
            }

            MemoryStream stream = new MemoryStream();

            image.Save(stream, ImageFormat.Png);

            // Save leaves the position at the end of the written data, so the stream is rewound
            // for BitmapFrame to read the PNG from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            return BitmapFrame.Create(stream);
        }

        public static ImageSource ToImageSource(this Uri iconUri)
        {
            BitmapImage bitmapImage = new BitmapImage();

            bitmapImage.BeginInit();
            bitmapImage.UriSource = iconUri;
            bitmapImage.EndInit();

            return bitmapImage;
        }

        public static Image ToImage(this Uri imageUri)
        {
            // A null result from GetResourceStream becomes an InvalidOperationException naming the
            // URI.
            StreamResourceInfo sri = Application.GetResourceStream(imageUri);

            if (sri == null)
            {
                throw new InvalidOperationException($"Image '{imageUri}' is missing.");
            }

            using (Stream stream = sri.Stream)
            {
                // The bitmap reads from its stream for its whole life, so it gets an in-memory
                // copy that stays open.
                MemoryStream copy = new MemoryStream();
                stream.CopyTo(copy);
                copy.Seek(0, SeekOrigin.Begin);
                return new Bitmap(copy);
            }
        }
    }
}
