/*
 * Converts raw image bytes into a frozen WPF image and scales images to a given width, re-encoding
 * them as PNG.
 */
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Presentation.Utilities
{
    public static class ImageUtility
    {
        public static ImageSource ByteToImage(byte[] data)
        {
            BitmapImage immagine = new BitmapImage();
            immagine.BeginInit();
            // OnLoad decodes the whole stream during EndInit, so the image no longer depends on
            // the MemoryStream afterwards.
            immagine.CacheOption = BitmapCacheOption.OnLoad;
            immagine.StreamSource = new MemoryStream(data);
            immagine.EndInit();
            // Freezing makes the bitmap read-only, so it can be used from threads other than the
            // one that created it.
            immagine.Freeze();
            return immagine;
        }

        /// <summary>
        /// Scales the image to the given width, keeping its proportions, and returns it as PNG.
        /// </summary>
        public static byte[] ResizeImage(byte[] data, int width)
        {
            BitmapFrame originale = BitmapFrame.Create(new MemoryStream(data), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            // The same factor is used on both axes. For example, width 200 on an 800-pixel-wide
            // image gives 0.25, so a 600-pixel height becomes 150.
            double scala = (double)width / originale.PixelWidth;
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(new TransformedBitmap(originale, new ScaleTransform(scala, scala))));
            using MemoryStream risultato = new MemoryStream();
            encoder.Save(risultato);
            return risultato.ToArray();
        }
    }
}
