/*
 * Runs database maintenance batches and saves uploaded images to disk. update_data_base sends
 * fixed SQL text through DataService.ExecuteNonQuery on the DbHelper it is given, and its Execute
 * runs three of those steps in a set order. imge_64_request decodes a base64 image and builds a
 * target folder from the serial number, the optional cdir and the oper_id. It checks that each
 * resolved path stays under the camera folder, then writes the file. For cdir "C1" it also passes
 * the bytes to user_clock_request.SaveImg, and every outcome comes back as a JSON TigerResult
 * built by sys_error.
 */
using System;
using System.Linq;
using Ixdenex.DataAccessEx;
using System.IO;

using System.Data.SqlClient;
using System.Drawing;
using Globals.Result;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using System.Collections.Concurrent;
using System.Linq.Expressions;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// The Obsolete attribute makes the compiler warn at every use of this class.
    /// </summary>
    [Obsolete("过时的类库")]
    public class update_data_base
    {
        /// <summary>
        /// No method here checks this helper for null, so it must be set before Execute.
        /// </summary>
        private DbHelper _dbHelper;
        private string _serial_no;
        internal DbHelper dbHelper
        {
            get
            {
                return this._dbHelper;
            }
            set
            {
                this._dbHelper = value;
            }
        }
        internal string serial_no
        {
            get
            {
                return this._serial_no;
            }
            set
            {
                this._serial_no = value;
            }
        }

        /// <summary>
        /// Runs updateData, then the create procedure, then the in procedure, one after another.
        /// The return values of ExecuteNonQuery are not inspected, so each step runs no matter what
        /// the previous one returned.
        /// </summary>
        internal void Execute()
        {
            this.updateData();
            this.updateProcedure_purOrder_create();
            this.updateProcedure_purOrder_in();
        }
        //补充数据
        protected void updateData()
        {
            string SQL = "";
            ObmeNia.Service.Utility.DataService.ExecuteNonQuery(this.dbHelper, SQL);

        }
        protected void updateProcedure_purOrder_create()
        {
            string SQL = "";
            // The batch starts with "use logo_tiger_db" so the procedure resolves in that database
            // whatever the connection's default is.
            SQL += @" use logo_tiger_db
 EXEC [proc_set_gya_2810_details_data] ";
            ObmeNia.Service.Utility.DataService.ExecuteNonQuery(this.dbHelper, SQL);
        }
        protected void updateProcedure_purOrder_in()
        {
            string SQL = "";
            SQL += @" use logo_tiger_db 
 
 EXEC [proc_set_gya_2820_details_data] ";
            ObmeNia.Service.Utility.DataService.ExecuteNonQuery(this.dbHelper, SQL);
        }
        /**
        * 资料导入
        */
        protected void updateProcedure_import_data()
        {
            string SQL = "";
            // There is no "use" here, so the procedure runs in whatever database the connection
            // currently targets.
            SQL += @"
exec proc_import_3100_data
            ";
            ObmeNia.Service.Utility.DataService.ExecuteNonQuery(this.dbHelper, SQL);
        }
        //补充单据号码
        protected void update_uf_auto_gen_item_no()
        {
            string SQL;
            // The LIKE pattern ends in %, so it matches every form_type that begins with that
            // prefix.
            SQL = "select max(id) from uf_auto_gen_item_no where form_type like 'proc_auto_generate_item_no_gen_bd9201%'";
            Globals.Result.TigerResult<object> max_id = ObmeNia.Service.Utility.DataService.ExecuteScalar(this.dbHelper, SQL, new SqlParameter[0]);
            if (max_id.Result == false)
            {
                return;
            }
            // A positive max id means seeding has already happened, so the method stops. For
            // example, 5 returns, while 0 falls through to the insert. The cast assumes the scalar
            // is an int.
            if ((int)max_id.Data > 0)
            {
                return;
            }
            // Inserts one row per uf_branch row, with form_type set to the branch id, form_dtime
            // to the current server time, max_ref_no to 0 and serial_no to the branch's
            // max_serial_no.
            SQL = @"
                    insert into uf_auto_gen_item_no(form_type,form_dtime,max_ref_no,serial_no)
                    select id ,getdate(),0,max_serial_no from uf_branch
                ";
            ObmeNia.Service.Utility.DataService.ExecuteNonQuery(this.dbHelper, SQL);
        }
    }
    /// <summary>
    /// uuid, serial_no and oper_id are inherited members, not declared here.
    /// </summary>
    public class imge_64_request : base_request, ObmeNia.Service.InterFace.IRequest
    {
        /// <summary>Answer of the photo upload: success for code "00000", else the error.</summary>
        private static string sys_error(string code, string message)
        {
            var result = new Globals.Result.TigerResult<string>(code == "00000", message) { ErrKey = code };
            return Newtonsoft.Json.JsonConvert.SerializeObject(result);
        }
        private string _cdir;
        private string _filename;
        private string _img64;
        private string _id;
        private string _branch_no;
        public string cdir
        {
            get
            {
                return this._cdir;
            }
            set
            {
                this._cdir = value;
            }
        }
        public string filename
        {
            get
            {
                return this._filename;
            }
            set
            {
                this._filename = value;
            }
        }
        public string img64
        {
            get
            {
                return this._img64;
            }
            set
            {
                this._img64 = value;
            }
        }
        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        public string branch_no
        {
            get
            {
                return this._branch_no;
            }
            set
            {
                this._branch_no = value;
            }
        }

        public string Execute()
        {
            string fileurl = "";
            string name = "";
            Image image1;
            DateTime now;
            if (string.IsNullOrEmpty(this.img64))
            {
                return sys_error("4001", "文件名非法");
            }
            fileurl = PathCombine();
            if (fileurl == null)
            {
                return sys_error("4001", "文件名非法");
            }
            now = DateTime.Now;
            // The pattern holds the date and the time down to the second, so only saves within
            // the same second share a name.
            name = now.ToString("yyyyMMddHHmmss") + ".png";
            if (!string.IsNullOrEmpty(this.filename))
            {
                now = DateTime.Now;
                // The timestamp goes before the last dot, so "a.jpg" becomes "a20240105103015.jpg"; a
                // filename with no dot makes LastIndexOf return -1 and Substring throw.
                name = this.filename.Substring(0, this.filename.LastIndexOf('.')) + now.ToString("yyyyMMddHHmmss") + this.filename.Substring(this.filename.LastIndexOf('.'));
            }
            // In C1 mode the caller's filename is used as given. An existing file with that name
            // is deleted so the save replaces it, and the timestamped name is dropped.
            if (this.cdir == "C1")
            {
                if (!IsInsideFolder(fileurl, Path.Combine(fileurl, this.filename)))
                {
                    return sys_error("4001", "文件名非法");
                }
                if (File.Exists(Path.Combine(fileurl, this.filename)))
                {
                    File.Delete(Path.Combine(fileurl, this.filename));
                }
                name = this.filename;
            }
            // This last containment check covers every name choice, so a filename such as
            // "..\x.png" is rejected with "4001".
            if (!IsInsideFolder(fileurl, Path.Combine(fileurl, name)))
            {
                return sys_error("4001", "文件名非法");
            }
            // Only the PNG data-URL prefix is removed. A data URL with another media type keeps
            // its prefix in the string passed to the decoder.
            image1 = (Image)Globals.TigerConver.Base64StringToImage(this.img64.Replace("data:image/png;base64,", ""));
            // The saved format comes from the decoded image, not from the extension in name.
            image1.Save(Path.Combine(fileurl, name));
            if (this.cdir == "C1")
            {
                // The clock request gets this request's uuid, serial_no and oper_id, plus the
                // image bytes keyed by id.
                user_clock_request user_clock_request = new user_clock_request();
                user_clock_request.uuid = this.uuid;
                user_clock_request.serial_no = this.serial_no;
                user_clock_request.oper_id = this.oper_id;
                user_clock_request.SaveImg(this.id, (byte[])Globals.TigerConver.ImageToBytes(image1));
            }
            return sys_error("00000", "保存照片成功");
        }

        public string RequestName()
        {
            return "imge_64_request";
        }
        //签到时使用到的名称
        private string PathCombine()
        {
            string fileUrl = "";
            fileUrl = ObmeNia.Service.Utility.Utility.getCurrentPath(this.serial_no, "\\camera\\");
            string baseUrl = fileUrl;
            if (!Directory.Exists(fileUrl))
            {
                Directory.CreateDirectory(fileUrl);
            }
            if (!string.IsNullOrEmpty(this.cdir))
            {
                fileUrl = fileUrl + "\\" + this.cdir;
                if (!IsInsideFolder(baseUrl, fileUrl))
                {
                    return null;
                }
                if (!Directory.Exists(fileUrl))
                {
                    Directory.CreateDirectory(fileUrl);
                }
            }
            // With no oper_id, the cdir folder (or the base folder if cdir is empty) is the
            // target.
            if (string.IsNullOrEmpty(this.oper_id))
            {
                return fileUrl;
            }
            fileUrl = fileUrl + "\\" + this.oper_id;
            if (!IsInsideFolder(baseUrl, fileUrl))
            {
                return null;
            }
            if (!Directory.Exists(fileUrl))
            {
                Directory.CreateDirectory(fileUrl);
            }
            return fileUrl;
        }

        /// <summary>
        /// GetFullPath collapses ".." segments, so "D:\a\camera\..\x.png" becomes "D:\a\x.png" and
        /// fails the "D:\a\camera\" prefix. The root gets exactly one trailing separator, so a
        /// sibling such as "camera2" does not match. The folder itself also returns false, because
        /// its full path lacks that separator.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            // The comparison ignores case, as Windows path lookups do.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
