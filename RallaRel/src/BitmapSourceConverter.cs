using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace RallaRel
{
    /// <summary>
    /// Turns a System.Drawing bitmap into the BitmapSource that WPF windows and the ribbon take.
    /// </summary>
    public static class BitmapSourceConverter
    {
        public static BitmapSource ConvertFromImage(System.Drawing.Bitmap image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                // OnLoad reads the whole stream now, so it can be closed on return.
                var decoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                return decoder.Frames[0];
            }
        }
    }
}
