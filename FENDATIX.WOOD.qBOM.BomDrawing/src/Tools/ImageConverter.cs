/*
 * Converts images to PNG bytes and back through in-memory streams, so images can be stored as byte
 * arrays.
 */
using System.Drawing;
using System.IO;

namespace FENDATIX.WOOD.qBOM.BomDrawing.Tools
{
    public class ImageConverter
    {
        public static byte[] imageToByteArray(Image imageIn)
        {
            var ms = new MemoryStream();
            // Re-encodes as PNG whatever the source format, so round-tripped images come back as
            // PNG.
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return ms.ToArray();
        }

        public static Image byteArrayToImage(byte[] byteArrayIn)
        {
            var ms = new MemoryStream(byteArrayIn);
            var returnImage = Image.FromStream(ms);
            return returnImage;
        }
    }
}
