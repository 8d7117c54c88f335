/*
 * Holds service members that forward the ZBL payment calls to helpers, turn an image request into
 * raw bytes, and record once which delivery platforms are configured. TigerActionBackByte branches
 * on type and par1: "txt" is passed to InvokeTigerActionBackByte, "unitestao" builds a barcode
 * locally, and an http address goes to a remote QR service whose base64 reply is decoded. Failures
 * and unmatched inputs in the last two branches yield an empty array. EnsureTOBPPlatforms fills
 * static flags from system options on its first run, guarded by tobpInitFlag.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.ServiceModel;
using Ixdenex.TOBPService.Client;
using RalriTix.Client.Model;
using Ixdenex.Global;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;

namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareBase : IMiddleWare
    {
        #region 支付
        public virtual W82ZBLSavOrderInfo ZBLSaveOrderInfo(string branch_no, string flow_no)
        {
            return BLL.ZBLHelper.SaveOrder(branch_no, flow_no);
        }

        public virtual W82RetMsg ZBLPay(string branch_no, string flow_no, string shop_id, string mobile_no, decimal sale_amt, string details,
            string other1, string other2, string other3)
        {
            return BLL.ZBLHelper.ZBLPay(branch_no, flow_no, shop_id, mobile_no, sale_amt, details, other1, other2, other3);
        }

        public virtual Ixdenex.Alipay.Trade.W82QueryResult ZBLPayQuery(string branch_no, string flow_no, string shop_id, string other1, string other2, string other3)
        {
            return ZblPayQuery(branch_no, flow_no, shop_id, other1, other2, other3);
        }
        #endregion

        /// <summary>
        /// 云超市自动识别图纸url、图片地址、图片文件路径、图片base64数据，返回图片二进制数组
        /// </summary>
        /// <param name="type">
        /// 类型：url、base64、txt</param>
        /// <param name="par1">url返回url地址，类型为url的时候其他参数为空，type为base64的时候参数为base64编码的随机图片数据，为txt的时候为文件路径</param>
        public virtual byte[] TigerActionBackByte(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8,
            byte[] par9)
        {
            string picFileName = "";
            byte[] bMatrix = null;
            try
            {
                // The comparisons are case-sensitive. A null type or par1 throws, and the catch
                // below turns that into an empty array.
                if (type.Equals("txt"))
                {
                    return (byte[])InvokeTigerActionBackByte(type, par1, par2, par3, par4, par5, par6, par7, par8, par9);
                }
                else if (type.Equals("unitestao"))
                {
                    // Only the bytes filled into bMatrix through the ref argument are returned;
                    // picFileName is not used afterwards.
                    Ixdenex.Global.BarCodeHelper.Create2BarCode1(par1, ref picFileName, ref bMatrix);
                    return bMatrix;
                }
                else if (par1.ToLower().Contains("http") || par1.ToLower().Contains("https"))
                {
                    // This is the query without its leading '?'. For "…?pro_barcode" it is
                    // "pro_barcode", which selects the first endpoint, and any other value selects
                    // the _ct endpoint. A URL with no query gives an empty Query, so Substring(1)
                    // throws and the call ends in the catch.
                    string picType = new Uri(par1).Query.Substring(1);
                    string domainName = CheckRegister._MainSerialNo;
                    // Posts the registered serial number and the full par1 URL as form fields,
                    // with a timeout of 3*60*1000 = 180000 ms.
                    SheetQRBase64Info data = JsonTools.JavaJsonToObject<SheetQRBase64Info>(
                        HttpRequstHelper.PostWebRequest(picType.Equals("pro_barcode") ?
                        "https://qr.partner.example/qr_base64" : "https://qr.partner.example/qr_base64_ct", "domain_name=" + domainName + "&url_type=" + par1, 3 * 60 * 1000)
                      );
                    // On success, everything up to the first comma (a data-URI prefix) is dropped.
                    // With no comma, IndexOf returns -1, so the start index becomes 0 and the
                    // whole string is decoded.
                    if (data.code != 200 || String.IsNullOrEmpty(data.data))
                    { 
                        Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(".Net 云超市条码ERROR", "云超市条码ERROR " + (String.IsNullOrEmpty(data.msg) ? "" : data.msg));
                        return new byte[0];
                    }
                    else
                        return Convert.FromBase64String(data.data.Substring(data.data.IndexOf(",") + 1));
                }
                else
                {
                    return new byte[0];
                }
            }
            catch (Exception msg)
            {
                // The full exception text is logged and not rethrown.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(".Net 云超市条码ERROR", string.Format("{0}", msg));
                return new byte[0];
            }
        }
        /// <summary>
        /// 获取平台服务情况
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void EnsureTOBPPlatforms()
        {
            if (!tobpInitFlag)
            {
                hasHiboos = !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("Ixdenex_ShareServerEndPoint", ""));
                hasEle = !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("Ixdenex_EleAccountName", ""));
                hasMeituan = !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("Ixdenex_MeiTuanAppKey", ""));

                // For example, with the Hiboos and Meituan options set, the sum is 2, so the
                // result is false.
                hasSingleTOBPPlatform = (hasHiboos ? 1 : 0) + (hasEle ? 1 : 0) + (hasMeituan ? 1 : 0) == 1;

                // Set last, so later calls skip the option reads and do not see option changes
                // made after the first call.
                tobpInitFlag = true;
            }
        }
    }
}
