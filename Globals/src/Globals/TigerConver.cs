using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Globals
{
    /// <summary>
    /// Conversions of the maker's libraries (IxdenexConver is its second name; callers point
    /// here): images to and from bytes and Base64 text, and the binary and JSON forms in which
    /// data travels to and from a branch agent (AgentSqlHelper).
    /// </summary>
    public static class TigerConver
    {
        public static Image Base64StringToImage(string base64)
        {
            return BytesToImage(Convert.FromBase64String(base64));
        }

        public static string ImageToBase64String(Image image)
        {
            return Convert.ToBase64String(ImageToBytes(image));
        }

        /// <summary>PNG bytes of the image.</summary>
        public static byte[] ImageToBytes(Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static Image BytesToImage(byte[] bytes)
        {
            // The stream must stay open for the bitmap's lifetime, so the image is copied out.
            using (var ms = new MemoryStream(bytes))
            using (var img = Image.FromStream(ms))
            {
                return new Bitmap(img);
            }
        }

        /// <summary>Binary form of a table (DataConvert.Table2List).</summary>
        public static object TableToByte(System.Data.DataTable table)
        {
            return ObjectToBytes(table, false);
        }

        /// <summary>
        /// The object in the bytes of an agent answer (binary serialization, GZip-compressed
        /// when compressed is true).
        /// </summary>
        public static T MidBytesToData<T>(byte[] bytes, bool compressed)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return default(T);
            }
            using (var ms = new MemoryStream(bytes))
            using (Stream source = compressed ? (Stream)new GZipStream(ms, CompressionMode.Decompress) : ms)
            {
                return (T)new BinaryFormatter().Deserialize(source);
            }
        }

        /// <summary>Bytes of an object in the form MidBytesToData reads.</summary>
        public static byte[] ObjectToBytes(object obj, bool compressed)
        {
            using (var ms = new MemoryStream())
            {
                if (compressed)
                {
                    using (var zip = new GZipStream(ms, CompressionMode.Compress, true))
                    {
                        new BinaryFormatter().Serialize(zip, obj);
                    }
                }
                else
                {
                    new BinaryFormatter().Serialize(ms, obj);
                }
                return ms.ToArray();
            }
        }

        /// <summary>JSON text of an object (its public members).</summary>
        public static string JavaObjectToJson(object obj)
        {
            using (var ms = new MemoryStream())
            {
                new DataContractJsonSerializer(obj.GetType()).WriteObject(ms, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static string stringToBase64String(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }
    }
}
