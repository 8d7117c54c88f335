/*
 * Builds printer commands for one image and returns them as a serialized IxdenexResult. The bitmap
 * comes either from a named image loaded through print_image_request, or from a price tag rendered
 * by imge_tag_create_request for the item, branch and tag name. The request's serial_no, uuid and
 * printer_mode are copied onto each helper request it creates. The bitmap is then encoded as ESC,
 * TSPL or CPCL commands, depending on command_type.
 */
using Globals.Result;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;
using tmp_item_price_tag = ObmeNia.Service.Request.imge_tag_create_request.tmp_item_price_tag;
using System.Drawing;
using Tiger.Utility;

namespace ObmeNia.Service.Request
{
    public class print_image3_request : base_request, InterFace.IRequest
    {
        public string item_no { get; set; }

        public string branch_no { get; set; }

        public string page_width { get; set; }

        public string tag_name { get; set; }

        public string img_name { get; set; }

        public string printer_mode { get; set; }

        public string command_type { get; set; }

        public string Execute()
        {
            print_image_request.image_command image_command = null;
            Bitmap bitmap = null;

            // A non-empty img_name takes priority, and the tag fields are not used to load the
            // image.
            if (!string.IsNullOrEmpty(img_name))
            {
                var request = new print_image_request();
                request.filename = img_name;
                request.serial_no = serial_no;
                request.key = "";//尽量不要用Key这种
                request.printer_mode = printer_mode;
                request.uuid = uuid;
                bitmap = (Bitmap)request.GetImg();
            }
            else
            {
                var req = new imge_tag_create_request();
                req.serial_no = serial_no;
                req.branch_no = branch_no;
                req.item_no = item_no;
                req.tag_name = tag_name;
                req.page_width = page_width;
                req.printer_mode = printer_mode;
                req.uuid = uuid;
                req.SetDbHelper();//必须要先设置，工具里面要用数据库，不然会出错
                // Only the first rendered tag is used; a null or empty list returns an error
                // result before anything is printed.
                var realize = req.RealizeforTagname(false);
                if (realize == null)
                {
                    return JsonConvert.SerializeObject(new IxdenexResult<string>(false, "生成图片出错") { ErrKey = "生成图片出错" });
                }
                else
                {
                    if (realize.Count == 0)
                    {
                        return JsonConvert.SerializeObject(new IxdenexResult<string>(false, "生成图片出错") { ErrKey = "生成图片出错" });
                    }
                    else
                    {
                        bitmap = (Bitmap)realize[0].img;
                        // img_name is replaced with the generated image's name so the print
                        // request below receives that filename.
                        img_name = (string)realize[0].img_name;
                    }
                }
            }

            string bm = command_type;

            var print_request = new print_image_request();
            print_request.printer_mode = printer_mode;
            print_request.serial_no = serial_no;
            print_request.filename = img_name;
            // command_type picks the encoding: "SETBITMAP" gives ESC, an empty string gives TSPL
            // sized by tag_name, and "0" gives CPCL. Any other value, including null since null
            // does not equal "", gives an empty image_command.
            if (bm == "SETBITMAP")
                image_command = print_request.ESCPrintPic(bitmap);
            else if (bm == "")
            {
                image_command = print_request.TSPLPrintPic(bitmap, tag_name);
            }
            else if (bm == "0")//cpcl
            {
                image_command = print_request.CPCLPrintPic(bitmap);
            }
            else
            {
                image_command = new print_image_request.image_command();
            }

            // The bitmap is disposed only after the chosen encoder has turned it into commands.
            bitmap.Dispose();

            return JsonConvert.SerializeObject(new IxdenexResult<print_image_request.image_command>(image_command));
        }

        public string RequestName()
        {
            return "print_image3_request";
        }
    }
}
