/*
 * Turns a text value into a QR code image with QRCoder, using the same settings in every overload:
 * low error correction, automatic version, 5 pixels per module, black on white, no icon and no
 * quiet zone. The overloads differ only in what they hand back: an Image, BMP bytes plus the
 * Bitmap, BMP bytes, JPEG bytes, or a returned Bitmap. The ref overloads report failure by
 * returning false and setting msg from GetMessage, while the Bitmap-returning overload throws
 * instead.
 */
#define TRACE
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using QRCoder;

namespace Ixdenex.Global
{
    /// <summary>
    /// 二维码生成
    /// </summary>
    public class BarCodeHelper
    {
        /// <summary>
        /// 生成二维码.
        /// </summary>
        public static bool Create2BarCode(string val, ref string msg, ref System.Drawing.Image img)
        {
            // Only an exactly empty string is rejected; a null value is not caught here and goes
            // on to the generator.
            if (val == string.Empty)
            {
                msg = GetMessage(0);
                return false;
            }
            // Version -1 lets QRCoder pick the smallest version that fits; for example, a
            // 21-module code at 5 pixels per module gives a 105 by 105 image, since the quiet zone
            // is not drawn.
            QRCode qrCode = new QRCode(new QRCodeGenerator().CreateQrCode(val, QRCodeGenerator.ECCLevel.L, false, false, QRCodeGenerator.EciMode.Default, -1));
            // This overload has no try block, so any generator or drawing error reaches the caller
            // instead of msg.
            img = qrCode.GetGraphic(5, Color.Black, Color.White, (Bitmap)null, 15, 6, false, default(Color?));
            return true;
        }

        /// <summary>
        /// 生成二维码.
        /// </summary>
        public static bool Create2BarCode(string val, ref string msg, ref byte[] byt, ref Bitmap bmp)
        {
            try
            {
                if (val == string.Empty)
                {
                    msg = GetMessage(50);
                    return false;
                }
                QRCode qrCode = new QRCode(new QRCodeGenerator().CreateQrCode(val, QRCodeGenerator.ECCLevel.L, false, false, QRCodeGenerator.EciMode.Default, -1));
                Bitmap graphic = qrCode.GetGraphic(5, Color.Black, Color.White, (Bitmap)null, 15, 6, false, default(Color?));
                MemoryStream memoryStream = new MemoryStream();
                // byt and bmp end up holding the same picture; the Bitmap is not disposed here, so
                // the caller owns it.
                graphic.Save((Stream)memoryStream, ImageFormat.Bmp);
                byt = memoryStream.ToArray();
                memoryStream.Close();
                bmp = graphic;
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is appended to the looked-up
                // message.
                msg = GetMessage(80) + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 生成二维码.
        /// </summary>
        public static bool Create2BarCode(string val, ref string msg, ref byte[] byt)
        {
            try
            {
                if (val == string.Empty)
                {
                    msg = GetMessage(50);
                    return false;
                }
                QRCode qrCode = new QRCode(new QRCodeGenerator().CreateQrCode(val, QRCodeGenerator.ECCLevel.L, false, false, QRCodeGenerator.EciMode.Default, -1));
                Bitmap graphic = qrCode.GetGraphic(5, Color.Black, Color.White, (Bitmap)null, 15, 6, false, default(Color?));
                MemoryStream memoryStream = new MemoryStream();
                graphic.Save((Stream)memoryStream, ImageFormat.Bmp);
                byt = memoryStream.ToArray();
                memoryStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                msg = GetMessage(80) + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 生成二维码.
        /// </summary>
        public static bool Create2BarCode1(string val, ref string msg, ref byte[] byt)
        {
            try
            {
                if (val == string.Empty)
                {
                    msg = GetMessage(50);
                    return false;
                }
                QRCode qrCode = new QRCode(new QRCodeGenerator().CreateQrCode(val, QRCodeGenerator.ECCLevel.L, false, false, QRCodeGenerator.EciMode.Default, -1));
                Bitmap graphic = qrCode.GetGraphic(5, Color.Black, Color.White, (Bitmap)null, 15, 6, false, default(Color?));
                MemoryStream memoryStream = new MemoryStream();
                // JPEG encoding is the only difference from the BMP byte overload above.
                graphic.Save((Stream)memoryStream, ImageFormat.Jpeg);
                byt = memoryStream.ToArray();
                memoryStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                msg = GetMessage(80) + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 生成二维码.
        /// </summary>
        public static Bitmap Create2BarCode(string val)
        {
            try
            {
                if (val == string.Empty)
                {
                    throw new Exception(GetMessage(50));
                }
                // The generator, data and QRCode objects are disposed on exit, but the returned
                // Bitmap is separate and stays with the caller.
                using (QRCodeGenerator qRCodeGenerator = new QRCodeGenerator())
                using (QRCodeData qrCodeData = qRCodeGenerator.CreateQrCode(val, QRCodeGenerator.ECCLevel.L, false, false, QRCodeGenerator.EciMode.Default, -1))
                using (QRCode qrCode = new QRCode(qrCodeData))
                {
                    return qrCode.GetGraphic(5, Color.Black, Color.White, (Bitmap)null, 15, 6, false, default(Color?));
                }
            }
            catch (Exception ex)
            {
                // The empty-value exception is also caught here, so an empty input yields message
                // 80 followed by the text of an exception that carries message 50.
                throw new Exception(GetMessage(80) + ex.ToString());
            }
        }
        #region CodeGenerator

        /// <summary>
        /// Looks up a message by numeric index and casts the result to string.
        /// </summary>
        internal static string GetMessage(int index) { return (string)Resources2.ResourceLookup.Get(index); }
        #endregion
    }
}
