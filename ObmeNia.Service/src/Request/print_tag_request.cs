/*
 * Turns a base64-encoded label image into a base64 printer command and returns it as JSON along
 * with the item number. Execute decodes the image and wraps it in a TicketObject sized in
 * millimetres. It then picks the printer dialect and command encoding from the request fields and
 * converts the image through TicketDesignerHelper. Every run that does not throw returns a
 * serialized TigerResult.
 */
using Globals;

using System;
using System.Data;

using Newtonsoft.Json;

using ObmeNia.Service.InterFace;


using Tiger.Print.Converter;
using System.Drawing;
using System.Drawing.Imaging;
using BarcodeLib;
using System.IO;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 簡易標籤列印
    /// </summary>
    public class print_tag_request : base_request, IRequest  
    {
        /// <summary>
        /// 圖片轉成的 Base64
        /// </summary>
        public string base64 { get; set; }
        /// <summary>
        /// 品號
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 列印機型號
        /// fudo 複興 gprinter 芝柯/高品
        /// พิมพ์ จิ๋ว -> fudo
        ///พิมพ์ใหญ่ -> gprinter
        /// </summary>
        public string printer_mode { get; set; }
        /// <summary>
        /// 標籤類型 1:一般16進位   2:壓縮模式
        /// </summary>
        public int print_type { get; set; }

        /// <summary>
        /// 標籤寬度
        /// </summary>
        public float width { get; set; }

        /// <summary>
        /// 標籤高度
        /// </summary>
        public float height { get; set; }


        public string Execute()
        {
            Globals.Result.TigerResult<string> Result = new Globals.Result.TigerResult<string>();
            Result.Result = false;
            // A null or empty image returns at once with Result false and an error key, before any
            // decoding.
            if (string.IsNullOrEmpty(base64))
            {
                Result.ErrKey = "base_64 not exists";
                Result.ErrMessage = "base64 參數不能是 null";
                return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
            }
            // Malformed base64 throws FormatException here, outside the try, so no JSON error
            // result is produced.
            byte[] arr = Convert.FromBase64String(base64);
            MemoryStream memoryStream = new MemoryStream(arr, 0, arr.Length);
            try
            {
                // Image.FromStream needs its stream to stay open while the bitmap is in use, so
                // the stream is disposed only in the finally block.
                Bitmap bm = (Bitmap)Image.FromStream(memoryStream);
                TicketObject backGroundImageArr = new TicketObject();
                backGroundImageArr.Image = bm;
                backGroundImageArr.PageHeightMM = height;
                backGroundImageArr.PageWidthMM = width;

                TicketObject ticketObject = backGroundImageArr;


                // Only the exact, case-sensitive string "fudo" selects fudo; null, "Fudo" or any
                // other value falls back to gprinter.
                ticketObject.PrinterMode = printer_mode == "fudo"
                                                ? PrinterMode.fudo
                                                : PrinterMode.gprinter;
                // print_type 1 gives Normal; 0, 2 or any other number gives Compressed.
                ticketObject.CommandType = this.print_type == 1
                                               ? BuildCommandType.Normal
                                               : BuildCommandType.Compressed;
                string PrintCommand = Convert.ToBase64String(TicketDesignerHelper.BitmapConvertToPrintCommand(ticketObject, 128));


                print_image_request.image_command image_command = new print_image_request.image_command();
                image_command.base64 = PrintCommand;


                // The bitmap is released once the command bytes exist, because only the base64
                // command is returned.
                if (backGroundImageArr.Image != null)
                {
                    backGroundImageArr.Image.Dispose();
                    backGroundImageArr.Image = null;
                }



                dsctbar_result res = new dsctbar_result();
                res.image_command = image_command;
                res.item_no = item_no;

                // The single-argument TigerResult constructor wraps res as the payload of the
                // serialized response.
                return Newtonsoft.Json.JsonConvert.SerializeObject(new Globals.Result.TigerResult<dsctbar_result>(res));
            }
            finally
            {
                memoryStream.Dispose();
            }
        }

        public string RequestName() { return "print_tag_request"; }
    }
}
