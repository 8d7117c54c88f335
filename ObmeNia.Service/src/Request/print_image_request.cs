/*
 * Turns a stored report image into printer data returned as JSON. Execute finds the image through
 * GetImg, which builds a folder from serial_no, key and oper_id under the report directory. It
 * then passes the bitmap to PrintPic and serializes the resulting image_command, or a failure
 * result carrying the exception message. For ESC, EPL, TSPL and CPCL modes the generators return
 * only a serial_no/filename reference; otherwise PrintPic renders the image as ESC/POS 24-dot
 * bit-image bands written as comma-separated decimal byte strings. The other generators build
 * whole byte streams as Base64 in image_command.base64 instead, and GetImg may set oper_id and
 * filename, which PrintPic later reads.
 */
#region 打印图片类型
using Globals;
using Globals.Result;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using ObmeNia.Service.Utility;
using Tiger.Print;
using Tiger.Print.Converter;
using Tiger.Report.Design;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 打印图片
    /// </summary>
    public class print_image_request : base_request, ObmeNia.Service.InterFace.IRequest
    {

        /// <summary>
        /// 请求KEY
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 机构号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        public string filename { get; set; }


        /// <summary>
        /// 打印机 指令模式
        /// </summary>
        public string printer_mode { get; set; }

        /// <summary>
        /// 执行Controller
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            // Any failure in locating, loading or converting the image, including the not-found
            // exceptions thrown by GetImg, becomes a failed result carrying the exception message
            // instead of propagating.
            try
            {
                Bitmap bmp = GetImg();
                var command = PrintPic(bmp);
                // The bitmap is released only after PrintPic has read every pixel it needs; the
                // image_command keeps just the dimensions and strings.
                bmp.Dispose();
                return Newtonsoft.Json.JsonConvert.SerializeObject(new TigerResult<image_command>(command));
            }
            catch (Exception ex)
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(new TigerResult<String>(false, ex.Message));
            }
        }

        /// <summary>
        /// 获取获取图片
        /// </summary>
        /// <returns></returns>
        public Bitmap GetImg()
        {
            // An empty oper_id is written back as "printer", so the property reads "printer" after
            // this call and no operator subfolder is added.
            if (string.IsNullOrEmpty(oper_id))
            {
                oper_id = "printer";
            }

            // root is the full report directory with one trailing backslash and is the prefix
            // every resolved image path must share; the trailing separator stops a sibling folder
            // whose name merely begins with the same text from passing.
            string path = Utility.Utility.getCurrentPath(serial_no, "报表");
            string root = Path.GetFullPath(path).TrimEnd('\\') + @"\";
            path = path + @"\" + key;

            // With oper_id "op1" and key "k" the folder becomes <report>\k\op1; with the default
            // "printer" it stays <report>\k.
            if (oper_id != "printer")
            {
                path = path + @"\" + oper_id;
            }

            if (!Directory.Exists(path))
            {
                throw new Exception("没找到对应的图片");
            }

            // When no filename is given, the first file in directory order whose name ends with
            // one of the listed suffixes is chosen and stored in filename. The suffix test is
            // case-sensitive, so a name ending in .JPG or .jpeg is not picked.
            if (string.IsNullOrEmpty(filename))
            {
                string[] folders = Directory.GetFiles(path);
                foreach (var item in folders)
                {
                    if (item.EndsWith(".Jpeg") || item.EndsWith(".Png") || item.EndsWith(".bmp") || item.EndsWith(".jpg") || item.EndsWith(".png"))
                    {
                        filename = item.Substring(item.LastIndexOf(@"\") + 1);
                        break;
                    }
                }

                // If files exist but none match, filename stays empty, so the combined path names
                // the folder itself, File.Exists is false and the final exception is thrown.
                if (folders.Length == 0)
                {
                    throw new Exception("没找到对应的图片");
                }
            }

            // Rejects any key, oper_id or filename whose combined full path resolves outside root,
            // for example by climbing out through "..", with the same message as a missing file.
            if (!Path.GetFullPath(path + @"\" + filename).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("没找到对应的图片");
            }

            if (File.Exists(path + @"\" + filename))
            {
                // A GDI+ Bitmap loaded from a file keeps that file open until it is disposed,
                // which Execute does after conversion.
                return new Bitmap(path + @"\" + filename);
            }

            throw new Exception("没找到对应的图片");
        }

        //生成打印数据
        public image_command PrintPic2(Bitmap bmp)
        {
            List<string> strList = new List<string>();

            // In these modes no raster data is built; the caller gets only the serial_no/filename
            // reference and the image size.
            if (printer_mode == "ESC" || printer_mode == "EPL" || printer_mode == "TSPL" || printer_mode == "CPCL")
            {
                strList.Add(string.Format("{0}/{1}", serial_no, filename));
                return new image_command
                {
                    image_width = bmp.Width,
                    image_height = bmp.Height,
                    commands = strList
                };
            }

            // The bytes copied from this string are zeroed at once, so imgBit serves only as a
            // three-byte accumulator for one 24-dot column.
            String initCommand = "\x1b\x33\x00";
            byte[] imgBit = new byte[initCommand.Length];
            for (int i = 0; i < initCommand.Length; i++)
            {
                imgBit[i] = (byte)initCommand[i];
            }
            imgBit[0] = 0;
            imgBit[1] = 0;
            imgBit[2] = 0;

            // ESC * header with mode 33 (24-dot double density in ESC/POS) and the width split low
            // byte first: width 384 gives nL = 128, nH = 1. Convert.ToByte throws for widths of
            // 65536 or more.
            byte[] imgHigh = { 0x1b, 0x2a, 0x00, 0x00, 0x00 };
            imgHigh[2] = 33;
            imgHigh[3] = Convert.ToByte(bmp.Width % 256);
            imgHigh[4] = Convert.ToByte(bmp.Width / 256);

            // Height / 24 + 1 bands are produced. Height 50 gives three bands, the third holding
            // rows 48 and 49. Height 48 also gives three, but every row of the third is skipped,
            // so each of its columns adds three zero bytes.
            for (int i4 = 0; i4 < bmp.Height / 24 + 1; i4++)
            {
                List<Byte> bimList = new List<byte>();
                for (int i1 = 0; i1 < bmp.Width; i1++)
                {
                    for (int i2 = 0; i2 < 24; i2++)
                    {
                        if (i4 * 24 + i2 >= bmp.Height) // 如果高度小于24点，在处理数据时  
                        {             // 会出现数组越界异常，所以必须作此判断  
                            break;
                        }

                        Color pixel = bmp.GetPixel(i1, i4 * 24 + i2);
                        // Only a red channel of exactly 0 counts as a dot here, unlike the gray
                        // threshold used by PrintPic.
                        if (pixel.R == 0)
                        {
                            // Row i2 of the band maps to byte i2 / 8 and bit 0x80 >> (i2 % 8),
                            // with the top row in the high bit: i2 = 10 sets 0x20 in the second
                            // byte.
                            imgBit[i2 / 8] += (Byte)(0x80 >> (i2 % 8));
                        }
                    }

                    bimList.Add(imgBit[0]);
                    bimList.Add(imgBit[1]);
                    bimList.Add(imgBit[2]);
                    // The reset gives each column an empty start; the += above depends on it,
                    // because adding onto stale bits would carry into neighbouring bits.
                    imgBit[0] = 0;
                    imgBit[1] = 0;
                    imgBit[2] = 0;
                }

                // The header and column bytes are joined with a comma, so the band reads as one
                // comma-separated list of decimal bytes.
                string strResult = bytes2string(imgHigh) + "," + bytes2string(bimList.ToArray());
                strList.Add(strResult);
            }

            // Encodes the three accumulator bytes as they stand after the last column's reset,
            // then replaces each '/' in the Base64 text with "a1a".
            string strResult2 = Convert.ToBase64String(imgBit);
            strResult2 = strResult2.Replace("/", "a1a");

            image_command image_command = new image_command
            {
                image_width = bmp.Width,
                image_height = bmp.Height,
                commands =  strList
            };
            image_command.base64 = strResult2;
            return image_command;
        }

        public image_command PrintPic(Bitmap bmp)
        {
            var commands = new List<string>();

            if (printer_mode == "ESC" || printer_mode == "EPL" || printer_mode == "TSPL" || printer_mode == "CPCL")
            {
                String declaration = string.Format("{0}/{1}", serial_no, filename);
                commands.Add(declaration);
                return new image_command
                {
                    image_width = bmp.Width,
                    image_height = bmp.Height,
                    commands = commands
                };
            }

            // The stream opens with ESC @ to initialize the printer and ESC 3 0 to set zero line
            // spacing, so consecutive 24-dot bands print without gaps between them.
            commands.Add(bytes2string(new byte[]{ 0x1b , 0x40 }));

            byte[] imgBit = { 0x1b, 0x33, 0x00 };
            commands.Add(bytes2string(imgBit));
            // bytes2string has already copied ESC 3 0 into a string, so the same array can be
            // cleared and reused as the column accumulator.
            imgBit[0] = 0;
            imgBit[1] = 0;
            imgBit[2] = 0;

            var imgHigh = new byte[] { 0x1b, 0x2a, 0x00, 0x00, 0x00 };
            imgHigh[2] = 33;
            imgHigh[3] = Convert.ToByte(bmp.Width % 256);
            imgHigh[4] = Convert.ToByte(bmp.Width / 256);

            int width = bmp.Width;
            for (int i4 = 0; i4 < bmp.Height / 24 + 1; i4++)
            {
                List<Byte> bimList = new List<byte>();
                for (int i1 = 0; i1 < width; i1++)
                {
                    for (int i2 = 0; i2 < 24; i2++)
                    {
                        if (i4 * 24 + i2 >= bmp.Height) // 如果高度小于24点，在处理数据时  
                        {             // 会出现数组越界异常，所以必须作此判断  
                            break;
                        }
                        // px2Byte returns 1 for pixels whose gray value is below 128, so colored
                        // pixels are judged by brightness rather than by red alone.
                        if (px2Byte(i1, i4 * 24 + i2, bmp) == 1)
                        {
                            imgBit[i2 / 8] += (Byte)(0x80 >> (i2 % 8));
                        }
                    }

                    bimList.Add(imgBit[0]);
                    bimList.Add(imgBit[1]);
                    bimList.Add(imgBit[2]);
                    imgBit[0] = 0;
                    imgBit[1] = 0;
                    imgBit[2] = 0;
                }

                // A line feed (10) after each band's column data prints that band and advances the
                // paper.
                bimList.Add(Convert.ToByte(10));

                string strResult = bytes2string(imgHigh) + "," + bytes2string(bimList.ToArray());
                commands.Add(strResult);
            }
            // The trailer is LF, ESC @, the UTF-8 bytes of "\x1b\x40" (the same 27,64) and LF,
            // each as its own entry; base64 is left unset.
            commands.Add(bytes2string(new byte[] { 10 }));
            commands.Add(bytes2string(new byte[] { 0x1b, 0x40 }));
            commands.Add(bytes2string(Encoding.GetEncoding("utf-8").GetBytes("\x1b\x40")));
            commands.Add(bytes2string(new byte[] { 10 }));
            image_command img_cmd = new image_command
            {
                image_width = bmp.Width,
                image_height = bmp.Height,
                commands = commands
            };
            return img_cmd;
        }

        /// <summary>
        /// UTF-8 encodes TSPL command text so it can be appended byte by byte to the raw stream.
        /// </summary>
        private byte[] ConverByteByString(string data)
        {
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
            return encoding.GetBytes(data);
        }

        public image_command ESCPrintPic(Bitmap bitmap)
        {
            // Uses the same packing as PrintPic2 but writes one byte list: ESC 3 0, then per band
            // the ESC * header, three bytes per column and LF, ending with ESC @. Unlike PrintPic,
            // there is no leading ESC @.
            var byteList = new System.Collections.ArrayList();

            string initCommand = "\x1b\x33\x00";
            byte[] imgBit = new byte[initCommand.Length];
            for (int i = 0; i < initCommand.Length; i++)
            {
                imgBit[i] = (byte)initCommand[i];
            }
            byteList.AddRange(imgBit);
            imgBit[0] = 0;
            imgBit[1] = 0;
            imgBit[2] = 0;

            byte[] imgHigh = { 27, 42, 0, 0, 0 };
            imgHigh[2] = 33;
            imgHigh[3] = (byte)(bitmap.Width % 256);
            imgHigh[4] = Convert.ToByte(bitmap.Width / 256);

            for (int i4 = 0; i4 < bitmap.Height / 24 + 1; i4++)
            {
                byteList.AddRange(imgHigh);
                for (int i1 = 0; i1 < bitmap.Width; i1++)
                {
                    for (int i2 = 0; i2 < 24; i2++)
                    {
                        if (i4 * 24 + i2 >= bitmap.Height)
                            break;
                        if (bitmap.GetPixel(i1, i4 * 24 + i2).R == 0)
                        {
                            imgBit[i2 / 8] += (byte)(128 >> i2 % 8);
                        }
                    }

                    byteList.AddRange(imgBit);
                    imgBit[0] = 0;
                    imgBit[1] = 0;
                    imgBit[2] = 0;
                }
                byteList.AddRange(new byte[] { 10 });
            }

            byteList.AddRange(new byte[] { 0x1b, 0x40 });

            // ToArray(typeof(byte)) needs every boxed element to be a byte, which holds because
            // only byte arrays are added; '/' in the Base64 text becomes "a1a" and commands stays
            // empty.
            string strResult2 = Convert.ToBase64String((byte[])byteList.ToArray(typeof(byte)));
            strResult2 = strResult2.Replace("/", "a1a");

            image_command img_cmd = new image_command
            {
                image_width = bitmap.Width,
                image_height = bitmap.Height,
                commands = new List<string>()
            };
            img_cmd.base64 = strResult2;
            return img_cmd;
        }

        public image_command TSPLPrintPic(Bitmap bitmap, string tag_name)
        {
            // The label size in millimetres comes from the template size map for serial_no and
            // tag_name and fills the SIZE command.
            SizeMap sizeMap = PrintTemplateSizeMap.GetSizeMap(serial_no, tag_name);

            List<string> list = new List<string>();

            var list2 = new System.Collections.ArrayList();

            int height = 0;
            int width = 0;
            // Draw2PxPoint2 returns the bitmap data and sets width and height through ref; those
            // values, not bitmap.Width and bitmap.Height, go into the BITMAP command.
            byte[] buffer = BitmapExtensions.Draw2PxPoint2(bitmap, ref width, ref height);
            // The command order is SIZE, GAP 3 mm, CLS, a BITMAP header at 0,0 directly followed
            // by the raw buffer, then PRINT 1,1. The header ends with a comma because the data
            // follows it with no separator.
            list2.AddRange(ConverByteByString(string.Format("SIZE {0} mm,{1} mm\r\n", sizeMap.Width, sizeMap.Height)));
            list2.AddRange(ConverByteByString("GAP 3 mm,0 mm\r\n"));
            list2.AddRange(ConverByteByString("CLS\r\n"));
            list2.AddRange(ConverByteByString("BITMAP 0,0," + width + "," + height + ",128,"));
            list2.AddRange(buffer);
            list2.AddRange(ConverByteByString("PRINT 1,1\r\n"));

            string strResult2 = Convert.ToBase64String((byte[])list2.ToArray(typeof(byte)));

            strResult2 = strResult2.Replace("/", "a1a");

            image_command img_cmd = new image_command
            {
                image_width = bitmap.Width,
                image_height = bitmap.Height,
                commands = list
            };
            img_cmd.base64 = strResult2;
            return img_cmd;
        }

        public image_command CPCLPrintPic(Bitmap bitmap)
        {
            // CpclBuilder places the image at 0,0, adds the form print step and returns the bytes,
            // which get Base64 encoded with the same '/' replacement.
            string strResult2 = Convert.ToBase64String(new CpclBuilder().imageCG(bitmap, 0, 0).formPrint().build());

            strResult2 = strResult2.Replace("/", "a1a");

            image_command img_cmd = new image_command
            {
                image_width = bitmap.Width,
                image_height = bitmap.Height,
                commands = new List<string>()
            };
            img_cmd.base64 = strResult2;
            return img_cmd;
        }

        /// <summary>
        /// 字节转字符串
        /// </summary>
        /// <param name="bc"></param>
        /// <returns></returns>
        private string bytes2string(byte[] bc)
        {
            // Joins bytes as comma-separated decimal text: {27, 64} gives "27,64" and an empty
            // array gives an empty string. The emptiness check acts as a first-element test
            // because every appended byte adds at least one digit.
            String strret = String.Empty;

            foreach (byte b in bc)
            {
                if (!string.IsNullOrEmpty(strret))
                {
                    strret += ",";
                }

                strret += b;
            }

            return strret;
        }

        /// <summary>
        /// "print_image" is the name this request answers to.
        /// </summary>
        public string RequestName()
        {
            return "print_image";
        }

        /// <summary>
        /// 取像素
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bit"></param>
        /// <returns></returns>
        private Byte px2Byte(int x, int y, Bitmap bit)
        {

            // Coordinates at or past the right or bottom edge yield 0, a blank dot.
            if (x < bit.Width)
            {
                if (y < bit.Height)
                {

                    byte re;
                    System.Drawing.Color pixel = bit.GetPixel(x, y);
                    // Dark means gray below 128. (100,100,100) gives 100 and prints; (200,200,200)
                    // gives 200 and stays blank. (0,255,255) gives about 178, so it stays blank
                    // here even though the R == 0 test in the other generators would print it.
                    if (RGB2Gray(pixel.R, pixel.G, pixel.B) < 128)
                    {
                        re = 1;
                    }
                    else
                        re = 0;
                    return re;
                }
            }
            return 0x00;
        }

        /// <summary>  
        /// RGB 颜色转灰度值（n = r*0.299 + g*0.587 + b*0.114）  
        /// </summary>  
        private int RGB2Gray(int r, int g, int b)
        {
            // The weights sum to 1, so the result stays within 0 to 255; the cast drops the
            // fraction.
            return (int)(0.299 * r + 0.587 * g + 0.114 * b);
        }

        /// <summary>
        /// 图片参数
        /// </summary>
        public class image_command
        {
            public int image_width { get; set; }
            public int image_height { get; set; }
            public List<string> commands { get; set; }

            /// <summary>
            /// PrintPic2, ESCPrintPic, TSPLPrintPic and CPCLPrintPic fill this; PrintPic and the
            /// reference-only branches leave it null.
            /// </summary>
            public string base64 { get; set; }
        }

        /// <summary>
        /// 图片参数
        /// </summary>
        public class image_command_byte
        {
            public int image_width { get; set; }
            public int image_height { get; set; }
            /// <summary>
            /// Same shape as image_command, but it holds the command stream as raw bytes.
            /// </summary>
            public byte[] commands { get; set; }
        }
    }
}
#endregion
