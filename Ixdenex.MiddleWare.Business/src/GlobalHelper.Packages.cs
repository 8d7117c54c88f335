/*
 * Stores, lists and removes installer packages kept as rows in the V50_W81_Sys_Package table, and
 * shrinks large images. Every package method builds a SQL text with named parameters, runs it
 * through the helper returned by GetDBHelper, and maps each DataRow into a PackageInfo the same
 * way. Results come back as a W82RetMsg, where State is set to true only on success and Msg
 * carries a warning with the exception text on failure. Listing and lookup fill a ref argument,
 * while GetPackageContent returns the stored bytes separately so listings never load package
 * content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;
using QRCoder;
using Ixdenex.MiddleWare.Business.LogService;
using Tiger.Utility;
using Tiger.Utility.Product;
using System.ServiceProcess;
using Ixdenex.TOBPService;

namespace Ixdenex.MiddleWare.Business
{
    public partial class GlobalHelper
    {
        #region 获取安装包列表 -- GetPackageList(int type, string time, ref List<PackageInfo> packages)
        /// <summary>
        /// 获取安装包列表
        /// </summary>
        /// <param name="type">包类型</param>
        /// <param name="time">包时间</param>
        /// <param name="packages">应答列表</param>
        public W82RetMsg GetPackageList(int type, string time, ref List<PackageInfo> packages)
        {
            try
            {
                // The list is replaced before querying, so callers receive an empty list, not
                // their old one, when no rows match or the query fails.
                packages = new List<PackageInfo>();
                string sql = @"select PackageGuid,Name,Type,TimeString,Version,Title,[Description],[Size] as Size from [V50_W81_Sys_Package] where 1 = 1";

                // A type of zero or below adds no filter, so packages of all types are listed.
                if (type > 0)
                {
                    sql = sql + @" and [Type] = @Type";
                }
                // The time filter keeps only packages whose TimeString is strictly less than the
                // given value. The list query has no ORDER BY, so row order is whatever the
                // database returns.
                if (!string.IsNullOrEmpty(time))
                {
                    sql = sql + @" and [TimeString] < @Time";
                }

                // Both parameters are always passed even when the SQL does not reference them; an
                // empty time becomes "" rather than null.
                DataSet ds = GetDBHelper().RunProcRetDataSet(sql, new SqlParameter("Type", type),new SqlParameter("Time", string.IsNullOrEmpty(time) ? "" : time));

                if (ds == null || ds.Tables[0] == null)
                {
                    return new W82RetMsg { Msg = "警告：没有更新" };
                }

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Type is parsed as an integer and cast with Enum.ToObject, which accepts
                    // numbers that have no named PackageType member. Size becomes 0 when the
                    // column is DBNull or an empty string, and is otherwise converted with
                    // Convert.ToInt64.
                    packages.Add(new PackageInfo
                    {
                        PackageGuid = dr["PackageGuid"].ToString(),
                        Type = (PackageType)Enum.ToObject(typeof(PackageType), int.Parse(dr["Type"].ToString())),
                        Name = dr["Name"].ToString(),
                        TimeString = dr["TimeString"].ToString(),
                        Version = dr["Version"].ToString(),
                        Title = dr["Title"].ToString(),
                        Description = dr["Description"].ToString(),
                        Size = dr["Size"] is DBNull || string.Equals(dr["Size"].ToString(), "") ? 0 : Convert.ToInt64(dr["Size"].ToString())
                    });
                }

                return new W82RetMsg { State = true, Msg = "" };
            }
            catch (Exception ex)
            {
                // Concatenating the exception includes its full ToString text, with the stack
                // trace, in Msg.
                return new W82RetMsg { Msg = "警告 ： " + ex };
            }
        }
        #endregion

        #region 根据类型和安装包时间获取最新安装包信息 -- W82RetMsg GetPackageInfo(string type, string time, ref PackageInfo package)
        /// <summary>
        /// 根据类型和安装包时间获取最新安装包信息
        /// </summary>
        /// <param name="type">安装包类型</param>
        /// <param name="time">安装包时间</param>
        /// <param name="package">安装包信息</param>
        /// <returns>安装包信息</returns>
        public W82RetMsg GetPackageInfo(string type, string time, ref PackageInfo package)
        {
            try
            {
                string sql = @"select PackageGuid,Name,Type,TimeString,Version,Title,[Description],[Size] as Size from [V50_W81_Sys_Package] where 1 = 1";

                // Unlike GetPackageList, the type filter is always applied here, so a lookup is
                // limited to one type.
                sql = sql + @" and [Type] = @Type";

                if (!string.IsNullOrEmpty(time))
                {
                    sql = sql + @" and [TimeString] < @Time";
                }

                // Sorting by TimeString descending puts the latest package under the time limit
                // first. The loop below reads only that row. For example, with times "A1", "A3"
                // and "A5" and a limit of "A4", it returns "A3".
                sql = sql + @" order by [TimeString] desc";

                DataSet ds = GetDBHelper().RunProcRetDataSet(sql, new SqlParameter("Type", type), new SqlParameter("Time", string.IsNullOrEmpty(time) ? "" : time));

                if (ds == null || ds.Tables[0] == null)
                {
                    return new W82RetMsg { Msg = "警告：没有更新" };
                }

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    package = new PackageInfo
                    {
                        PackageGuid = dr["PackageGuid"].ToString(),
                        Type = (PackageType)Enum.ToObject(typeof(PackageType), int.Parse(dr["Type"].ToString())),
                        Name = dr["Name"].ToString(),
                        TimeString = dr["TimeString"].ToString(),
                        Version = dr["Version"].ToString(),
                        Title = dr["Title"].ToString(),
                        Description = dr["Description"].ToString(),
                        Size = dr["Size"] is DBNull || string.Equals(dr["Size"].ToString(), "") ? 0 : Convert.ToInt64(dr["Size"].ToString())
                    };

                    // The return inside the loop means only the first row is used.
                    return new W82RetMsg { State = true, Msg = "" };
                }

                // No matching row gives a message with State left unset and an empty Msg, and
                // package keeps the value the caller passed in.
                return new W82RetMsg { Msg = "" };
            }
            catch (Exception ex)
            {
                return new W82RetMsg { Msg = "警告 ： " + ex };
            }
        }
        #endregion

        #region 根据安装包标识获取安装包文件流 -- byte[] GetPackageContent(string guid)
        /// <summary>
        /// 根据安装包标识获取安装包文件流
        /// </summary>
        /// <param name="guid">安装包标识</param>
        /// <returns>安装包文件流</returns>
        public byte[] GetPackageContent(string guid)
        {
            try
            {
                string sql = @"select [Content] from [V50_W81_Sys_Package] where 1 = 1  and [PackageGuid] = @PackageGuid";

                DataSet ds = GetDBHelper().RunProcRetDataSet(sql, new SqlParameter("PackageGuid", guid));

                // No matching GUID yields null, the same result as a failed query, so callers
                // cannot tell the two cases apart.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                // The as cast yields null instead of throwing when the Content column is DBNull.
                return ds.Tables[0].Rows[0][0] as byte[];
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        #endregion

        #region 添加更新包信息 -- W82RetMsg AddPackageInfo(PackageInfo package, byte[] content)
        /// <summary>
        /// 添加更新包信息
        /// </summary>
        /// <param name="package">更新包信息</param>
        /// <param name="content">更新包</param>
        /// <returns>操作状态</returns>
        public W82RetMsg AddPackageInfo(PackageInfo package, byte[] content)
        {
            W82RetMsg ret = new W82RetMsg();

            try
            {
                string sql = @"INSERT INTO [dbo].[V50_W81_Sys_Package] ([PackageGuid],[Type],[Name],[TimeString],[Version],[Title],[Description],[Content],[Size]) VALUES (@PackageGuid,@Type,@Name,@TimeString,@Version,@Title,@Description,@Content,@Size)";

                // Type is stored as its integer value, which matches how readers convert it back.
                // Size is stored as given in package and is not derived from the length of
                // content.
                GetDBHelper().RunProcNoReturn(sql,
                    new SqlParameter("PackageGuid", package.PackageGuid),
                    new SqlParameter("Type", (int)package.Type),
                    new SqlParameter("Name", package.Name),
                    new SqlParameter("TimeString", package.TimeString),
                    new SqlParameter("Version", package.Version),
                    new SqlParameter("Title", package.Title),
                    new SqlParameter("Description", package.Description),
                    new SqlParameter("Content", content),
                    new SqlParameter("Size", package.Size));

                // Success is reported whenever the insert throws nothing.
                ret = new W82RetMsg { State = true, Msg = "" };
            }
            catch (Exception ex)
            {
                ret = new W82RetMsg { Msg = "警告 ： " + ex };
            }

            return ret;
        }
        #endregion

        #region 删除安装包信息 -- W82RetMsg DelPackageInfo(string packageGuid)
        public W82RetMsg DelPackageInfo(string packageGuid)
        {
            try
            {
                // No affected-row count is checked, so deleting a GUID that does not exist still
                // reports success.
                GetDBHelper().RunProcNoReturn(@"delete from [V50_W81_Sys_Package] where PackageGuid = @PackageGuid", new SqlParameter("PackageGuid", packageGuid));

                return new W82RetMsg { State = true, Msg = "" };
            }
            catch (Exception ex)
            {
                return new W82RetMsg { Msg = "警告 ： " + ex };
            }
        }
        #endregion

        #region 图片处理 -- ImageEdit(byte[] image_data, int size)
        /// <summary>
        /// 图片处理
        /// </summary>
        /// <param name="image_data">图片</param>
        /// <param name="size">处理后文件大小</param>
        public byte[] ImageEdit(byte[] image_data, int size)
        {
            try
            {
                Guid guid = Guid.NewGuid();
                guid.ToString("N");
                // The stream must stay open while img1 is in use, because GDI+ may read from it
                // until drawing finishes. It is closed only after DrawImage.
                MemoryStream upStream = new MemoryStream(image_data);
                Image img1 = Image.FromStream(upStream);
                // Only images with both sides under 600 pixels are returned unchanged. A 500x600
                // image still goes through resizing, with scale 1, and is re-encoded.
                if ((img1.Width < 600) && (img1.Height < 600))
                {
                    return image_data;
                }
                // The smaller of 600/height and 600/width is kept, so the longer side ends at 600
                // and the aspect ratio is preserved. For 1200x800, the candidates are 0.75 and
                // 0.5, so 0.5 gives 600x400.
                decimal scale = 600m / (decimal)img1.Height;
                if (scale > (600m / ((decimal)img1.Width)))
                {
                    scale = 600m / ((decimal)img1.Width);
                }
                // The casts truncate the scaled sizes, so a fractional result rounds down. For
                // example, 1000x333 at scale 0.6 gives 600x199.
                Image image = new Bitmap((int)(img1.Width * scale), (int)(img1.Height * scale));
                Graphics graphics = Graphics.FromImage(image);
                try
                {
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(img1, new Rectangle(0, 0, image.Width, image.Height), new Rectangle(0, 0, img1.Width, img1.Height), GraphicsUnit.Pixel);
                    upStream.Close();
                    MemoryStream resizedStream = new MemoryStream();
                    // The output is encoded in the format returned by GetImageFormat, which can
                    // differ from the input's format.
                    image.Save(resizedStream, GetImageFormat());
                    image.Dispose();
                    img1.Dispose();
                    // image_data is replaced only after a successful save. On the error path
                    // below, the caller gets the original bytes.
                    image_data = resizedStream.ToArray();
                    resizedStream.Close();
                }
                finally
                {
                    if (graphics != null)
                    {
                        ((IDisposable)graphics).Dispose();
                    }
                }
                return image_data;
            }
            catch (Exception ex)
            {
                // Failures are logged to the database and not thrown, so callers always receive a
                // byte array.
                WriterErrorLogToDataBase("Image处理", ex.ToString());
            }
            return image_data;
        }
        #endregion
    }
}
