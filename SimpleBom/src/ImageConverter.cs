/*
 * Encodes images as PNG bytes and decodes such bytes back, so pictures can sit in byte columns of
 * the BOM data set.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;


namespace SimpleBom
{
    public class ImageConverter
    {
        public static byte[] imageToByteArray(Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return  ms.ToArray();
        }

        public static Image byteArrayToImage(byte[] byteArrayIn)
        {
            try
            {
                MemoryStream ms = new MemoryStream(byteArrayIn);
                return Image.FromStream(ms);
                
            }
            catch (Exception)
            {
                // Any decode failure returns null instead of throwing, including null input or
                // bytes that are not an image.
                return null;

            }
        }

    }
}
