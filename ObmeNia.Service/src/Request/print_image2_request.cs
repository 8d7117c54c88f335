/*
 * Builds a printer command set for a goods label image and returns it as JSON. Execute either
 * generates the label picture from item, branch and tag data when no image name is given, or loads
 * a stored picture by that name. Both paths copy serial_no, printer_mode and uuid into a helper
 * request. The bitmap then goes to a fresh print_image_request, and its PrintPic output is wrapped
 * in a TigerResult. A missing generated label returns a failed result instead of a command set.
 */
using Globals;
using Globals.Result;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Request;
using System.Drawing;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Tiger.Utility;
using Tiger.Report.Design;
namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 获取商品标签图片
    /// </summary>
    public class print_image2_request : base_request, IRequest
    {


        string _item_no = null;
        /// <summary>
        /// 长 9
        /// </summary>
        public string item_no { get { return _item_no; } set { _item_no = value; } }


        string _branch_no = null;
        /// <summary>
        /// 长 3
        /// </summary>
        public string branch_no { get { return _branch_no; } set { _branch_no = value; } }


        /// <summary>
        /// Used only on the generation path, where it is passed to the tag creator; it is ignored
        /// when img_name is set.
        /// </summary>
        string _page_width = null;
        public string page_width { get { return _page_width; } set { _page_width = value; } }

        string _tag_name = null;
        /// <summary>
        /// 短码的标签名
        /// </summary>
        public string tag_name { get { return _tag_name; } set { _tag_name = value; } }


        string _img_name = null;
        /// <summary>
        /// 标签图片名
        /// </summary>
        public string img_name { get { return _img_name; } set { _img_name = value; } }

        /// <summary>
        /// Copied into every helper request Execute builds, both for getting the picture and for
        /// printing it.
        /// </summary>
        string _printer_mode = null;
        public string printer_mode { get { return _printer_mode; } set { _printer_mode = value; } }


        public string Execute()
        {
           
            Bitmap bm = null;
            // A null or empty name selects the generation path; any other value is taken as the
            // name of a stored image to load.
            if(string.IsNullOrEmpty(img_name))
            {
                imge_tag_create_request imge_tag_create_request = new imge_tag_create_request()
                {
                    serial_no = serial_no,
                    branch_no = branch_no,
                    item_no = item_no,
                    tag_name = tag_name,
                    page_width = page_width,
                    printer_mode = printer_mode,
                    uuid = uuid,

                };
                imge_tag_create_request.SetDbHelper();
                var mResult = imge_tag_create_request.RealizeforTagname(false);
                // A null result and an empty list give the same failed result with ErrKey
                // "rpc_debug", serialised and returned without printing.
                if(mResult==null)
                {
                    TigerResult<string> ts = new TigerResult<string>(false,"--数据库缺少标签--，请转接工程师联系总部处理");
                    ts.ErrKey = "rpc_debug";
                    return JsonConvert.SerializeObject(ts);
                }
                if(mResult.Count==0)
                {
                    TigerResult<string> ts = new TigerResult<string>(false,"--数据库缺少标签--，请转接工程师联系总部处理");
                    ts.ErrKey = "rpc_debug";
                    return JsonConvert.SerializeObject(ts);
                }
                // Only the first entry is used, and img_name is overwritten with its name so the
                // print request below gets the generated file name.
                bm = mResult[0].img;
                img_name = mResult[0].img_name;
            }
        
            else
            {
               
                print_image_request print_image_request = new print_image_request();
                print_image_request.filename = img_name;
                print_image_request.serial_no = serial_no;
                // The fixed key is set only on this fetch request, not on the print request built
                // afterwards.
                print_image_request.key = "windows-app";
                print_image_request.printer_mode = printer_mode;
                print_image_request.uuid = uuid;
                bm = print_image_request.GetImg();
            }

            // A separate instance does the printing; it receives filename, serial_no and
            // printer_mode but not uuid.
            var r = new print_image_request();
            r.printer_mode = printer_mode;
            r.serial_no = serial_no;
            r.filename = img_name;
            var so = r.PrintPic(bm);
            // The bitmap is released only after PrintPic has returned its command set.
            bm.Dispose();
            return JsonConvert.SerializeObject(new TigerResult<print_image_request.image_command>(so));
        }
        /// <summary>
        /// Returns a fixed label naming the request and its purpose, getting the price label print
        /// command set.
        /// </summary>
        public string RequestName()
        {
            return   "print_image_request" + "(获取价格标签打印指令集合)";
        }
    }
}
